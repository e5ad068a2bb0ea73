/*
 * Computes one face normal per index triple, in face order, as the cross product of the triangle's
 * first two edge vectors.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.TriangulatedMesh;

public static class TriangulatedMeshNormals
{
    public static IReadOnlyList<Point3d> Normals(IReadOnlyList<Point3d> vertices, IReadOnlyList<int> faces)
    {
        var normals = new List<Point3d>(faces.Count / 3)
        {
            Capacity = faces.Count / 3
        };

        for (var i = 0; i < faces.Count; i += 3)
        {
            var v1 = vertices[faces[i]];
            var v2 = vertices[faces[i + 1]];
            var v3 = vertices[faces[i + 2]];

            var v12 = v2 - v1;
            var v23 = v3 - v2;

            // No normalization is applied, so the length varies with triangle size, and a reversed
            // corner order flips the direction.
            var cross = v12.CrossProduct(v23);

            normals.Add(cross);
        }

        return normals;
    }
}
