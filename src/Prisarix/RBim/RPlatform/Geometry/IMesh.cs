using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit mesh
    /// </summary>
    public interface IMesh : IGeometryObject, IComposedOfTriangles
    {
        /// <summary>
        /// number of triangles
        /// </summary>
        /// <value>
        /// number of triangles
        /// </value>
        int TrianglesCount { get; }
        /// <summary>
        /// Get triangle
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>
        /// triangle
        /// </returns>
        Position3D[] GetTriangle(int index);
    }
}
