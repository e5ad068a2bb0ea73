/*
 * Computes the geometry result for a space; that result gives its solid and each face's boundary
 * type.
 */
using Prisarix.RBim.RPlatform.Types.Mechanical;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// SpatialElementGeometryCalculator
    /// </summary>
    public interface ISpatialElementGeometryCalculator
    {
        ISpatialElementGeometryResult GetSpatialElementGeometryResult(ISpace space);
    }
}
