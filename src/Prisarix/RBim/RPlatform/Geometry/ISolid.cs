using System.Collections.Generic;
using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit solid
    /// </summary>
    public interface ISolid : IGeometryObject, IComposedOfTriangles
    {
        /// <summary>
        /// Get collection of faces
        /// </summary>
        /// <returns>
        /// Collection of faces
        /// </returns>
        IEnumerable<IFace> GetFaces();

        /// <summary>
        /// Intersect with curve
        /// </summary>
        /// <param name="curve">Curve</param>
        /// <returns>
        /// Intersection result
        /// </returns>
        ISolidCurveIntersection IntersectWithCurve(ICurve curve);

        /// <summary>
        /// Get bounding box
        /// </summary>
        /// <returns>
        /// Bounding box
        /// </returns>
        BoundingBox3D GetBoundingBox();

        /// <summary>
        /// Triangles covering all faces of the solid at the default level of detail.
        /// </summary>
        IEnumerable<MeshTriangle> Triangulate();

        /// <summary>
        /// Same as Triangulate(), with a chosen level of detail; higher values give more, smaller
        /// triangles.
        /// </summary>
        IEnumerable<MeshTriangle> Triangulate(double levelOfDetail);

        /// <summary>
        /// Total area of all faces of the solid, as a plain double with no unit type.
        /// </summary>
        double SurfaceArea { get; }
    }
}
