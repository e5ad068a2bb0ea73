namespace Evos.Api.CollaborationRepository;

/// <summary>
/// What a publish did to the branch.
/// </summary>
public enum PublishState
{
    /// <summary>
    /// The model differed from the branch's and became its new revision.
    /// </summary>
    Published,

    /// <summary>
    /// The branch already held the same model; nothing was sent.
    /// </summary>
    NoChanges,
}
