/*
 * Holds what Project on curves and faces returns: distance, UV point and 3D position.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// IntersectionResult
    /// </summary>
    public interface IIntersectionResult
    {
        Distance Distance { get; }
        IUvPoint UvPoint { get; }
        Point3D Position { get; }
    }

}
