/*
 * Geometry element that can be transformed into another geometry element and bounded by a 3D box.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// GeometryElement
    /// </summary>
    public interface IRevitGeometryElement : IGeometryObject
    {
        IRevitGeometryElement Transform(ITransform transform);

        BoundingBox3D GetBoundingBox();
    }
}
