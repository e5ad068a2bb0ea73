using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.ValueObjects.Common;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit Face
    /// </summary>
    public interface IFace : IGeometryObject, IComposedOfTriangles
    {
        /// <summary>
        /// Is planar face
        /// </summary>
        /// <value>
        /// If true then this is Planar face
        /// </value>
        bool IsPlanarFace { get; }
        
        /// <value>
        /// Planar face if this is planar face and null otherwise
        /// </value>
        IPlanarFace PlanarFace { get; }
        
        /// <summary>
        /// Get curves
        /// </summary>
        /// <returns>
        /// Curves
        /// </returns>
        IEnumerable<ICurve> GetCurves();
        /// <summary>
        /// Is projection possible
        /// </summary>
        /// <param name="point">Point</param>
        /// <returns>
        /// True if projection possible
        /// </returns>
        bool HaveProjection(Position3D point);
        /// <summary>
        /// Compute normal
        /// </summary>
        /// <param name="point">Uv point</param>
        /// <returns>
        /// Normal at point
        /// </returns>
        Vector3D ComputeNormal(IUvPoint point);
        /// <summary>
        /// Triangulate
        /// </summary>
        /// <returns>
        /// Mesh
        /// </returns>
        IMesh Triangulate();
        /// <summary>
        /// Triangulate
        /// </summary>
        /// <param name="levelOfDetail">Level detail</param>
        /// <returns>
        /// Mesh
        /// </returns>
        IMesh Triangulate(double levelOfDetail);
        /// <summary>
        /// Project
        /// </summary>
        /// <param name="point">Point</param>
        /// <returns>
        /// Intersection result
        /// </returns>
        IIntersectionResult Project(Position3D point);
        /// <summary>
        /// Bounding box
        /// </summary>
        /// <returns>
        /// Bounding box
        /// </returns>
        BoundingBox3D BoundingBox();
    }
}
