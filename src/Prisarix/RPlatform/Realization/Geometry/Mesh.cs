/*
 * Wraps a host mesh and exposes its triangles as this library's value types. GetTriangle converts
 * one triangle's three vertices, and GetTriangles calls it lazily for each index. The material
 * dictionary holds one entry because a mesh has one material id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using MeshTriangle = Prisarix.Geometry.Objects.Mesh.MeshTriangle;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class Mesh : GeometryObject, IMesh
    {
        public Autodesk.Revit.DB.Mesh RevitMesh { get; }

        public Mesh(Autodesk.Revit.DB.Mesh revitMesh) : base(revitMesh)
        {
            Guard.ThrowIf.Argument.IsNull(revitMesh, nameof(revitMesh));
            RevitMesh = revitMesh;
        }

        /// <summary>
        /// Read live from the host on each access.
        /// </summary>
        public int TrianglesCount => RevitMesh.NumTriangles;

        /// <summary>
        /// Valid indices run from 0 to TrianglesCount − 1; the three vertices are returned in host
        /// order.
        /// </summary>
        public Position3D[] GetTriangle(int index)
        {
            var triangle = RevitMesh.get_Triangle(index);
            return new[]
            {
                triangle.get_Vertex(0).ToPosition3D(),
                triangle.get_Vertex(1).ToPosition3D(),
                triangle.get_Vertex(2).ToPosition3D(),
            };
        }

        /// <summary>
        /// Lazy: triangles are converted only as the sequence is enumerated, and each enumeration
        /// converts them again.
        /// </summary>
        public IEnumerable<MeshTriangle> GetTriangles()
        {
            for (var i = 0; i < TrianglesCount; i++)
            {
                var vertices = GetTriangle(i);
                yield return new MeshTriangle(vertices[0].ToVector(), vertices[1].ToVector(), vertices[2].ToVector());
            }
        }

        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId()
        {
            var dictionary = new Dictionary<int, ReadOnlyCollection<MeshTriangle>>();
            // The key is the mesh's material id as an integer, and every triangle goes under that
            // one key.
            var key = RevitMesh.MaterialElementId.IntegerValue;
            var value = GetTriangles().ToList().AsReadOnly();
            dictionary.Add(key, value);
            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(dictionary);
        }
    }
}
