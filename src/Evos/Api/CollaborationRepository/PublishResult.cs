namespace Evos.Api.CollaborationRepository;

/// <summary>
/// What a publish to the collaboration repository did.
/// </summary>
public sealed class PublishResult
{
    /// <summary> How the publish ended. </summary>
    public PublishState State { get; set; }

    /// <summary> The number of changes committed and pushed. </summary>
    public int ChangeCount { get; set; }

    /// <inheritdoc/>
    public override string ToString() => $"{State} ({ChangeCount})";
}

/// <summary>
/// How a publish to the collaboration repository ended.
/// </summary>
public enum PublishState
{
    /// <summary> The changes were committed and pushed. </summary>
    Published,

    /// <summary> The model held nothing the repository lacked; nothing was pushed. </summary>
    NoChanges,
}
