namespace Evos.Api.CollaborationRepository;

/// <summary>
/// The value of a successful publish.
/// </summary>
public sealed class PublishResult
{
    /// <summary>
    /// Whether a new revision was made.
    /// </summary>
    public PublishState State { get; set; }

    /// <summary>
    /// The branch's revision after the publish (the unchanged one for <see cref="PublishState.NoChanges"/>).
    /// </summary>
    public long Revision { get; set; }
}
