namespace Prisarix.SCS;

/// <summary>
/// Shape of a grooming space. EMPTY is last, so it is not the default.
/// </summary>
public enum GroomingSpaceTypeEnum
{
    RECT,
    CIRCLE,
    LINEAR,
    EMPTY,

    // Members the callers name beyond the ones above.
    CANAL_MULTIVOLUME,
    /// <summary>An empty space that holds no cables.</summary>
    Vacuum = EMPTY
}
