namespace Prisarix.Acad;

/// <summary>
/// Kind of a connection point, passed where a point is added as its link limit (the most links the point
/// takes; -1 for no limit).
/// </summary>
public enum ConnectionPointType
{
    /// <summary>
    /// An outer point of the object: any number of links.
    /// </summary>
    CPT_GENERIC = -1,

    /// <summary>
    /// A point inside the object (e.g. the joint of a twin stand pipe): one link only.
    /// </summary>
    CPT_INTERNAL = 1
}
