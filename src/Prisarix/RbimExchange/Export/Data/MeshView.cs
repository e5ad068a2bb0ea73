/*
 * Collects triangles for one material: a view is created with its material id, AddTriangles
 * appends batches in call order, and a Graphic later takes both.
 */
using System.Collections.Generic;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Guard;

namespace Prisarix.RbimExchange.Export.Data
{
    public sealed class MeshView
    {
        public List<MeshTriangle> Triangles { get; } = new List<MeshTriangle>();

        public MeshView(int materialId)
        {
            MaterialId = materialId;
        }

        public void AddTriangles(IEnumerable<MeshTriangle> triangles)
        {
            ThrowIf.Argument.IsNull(triangles, nameof(triangles));
            Triangles.AddRange(triangles);
        }
        public int MaterialId { get; }
    }
}
