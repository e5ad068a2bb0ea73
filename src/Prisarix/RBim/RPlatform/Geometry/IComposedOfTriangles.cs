using Prisarix.Geometry.Objects.Mesh;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Shape represent by triangles
    /// </summary>
    public interface IComposedOfTriangles
    {
        /// <summary>
        /// Get triangles
        /// </summary>
        /// <returns>
        /// collection of triangles
        /// </returns>
        IEnumerable<MeshTriangle> GetTriangles();
        /// <summary>
        /// Get triangles grouped by material
        /// </summary>
        /// <returns>
        /// collection of triangles by material 
        /// </returns>
        IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId();
    }

}
