namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// What adding a value at a position that already holds one does.
/// </summary>
public enum AddDuplicateBehavior
{
    /// <summary>
    /// The tree is left as it is and Add returns false.
    /// </summary>
    Skip,

    /// <summary>
    /// Add throws <see cref="DuplicateNodeException"/>.
    /// </summary>
    Error,

    /// <summary>
    /// The value at the position is replaced.
    /// </summary>
    Update,
}
