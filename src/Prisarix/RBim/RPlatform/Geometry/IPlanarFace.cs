using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit PlanarFace
    /// </summary>
    public interface IPlanarFace : IFace, IGeometryObject, IComposedOfTriangles
    {
        /// <summary>
        /// Normal
        /// </summary>
        /// <value>
        /// Normal
        /// </value>
        Vector3D Normal { get; }
    }

}
