using System.Collections.Generic;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.TriangulatedMesh;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

/// <summary>
/// Output is a flat list of index triples of faces whose normal points the same way as the plane
/// normal.
/// </summary>
public sealed class VisibleFacesInTriangulatedMesh
{
    public VisibleFacesInTriangulatedMesh(
        TriangulatedMesh3D mesh3D,
        Plane3D plane)
    {
        Guard.ThrowIf.Argument.IsNull(mesh3D);
        _mesh3D = mesh3D;
        _plane = plane;
    }

    public IReadOnlyList<int> VisibleFaces
    {
        get
        {
            var normals = _mesh3D.Normals;
            var faces = _mesh3D.Faces;

            var visibleFaces = new List<int>();

            for (var i = 0; i < normals.Count; i++)
            {
                // Код вычисляет, насколько нормаль треугольника сонаправлена с нормалью плоскости, чтобы выяснить, "видит" ли треугольник эту плоскость(т.е.обращен ли он к ней)
                if (_plane.Normal.AngleToCos(normals[i]) <= 0.00001)
                {
                    // Если треугольник не обращен к плоскости, пропускаем
                    continue;
                }

                visibleFaces.Add(faces[3 * i]);
                visibleFaces.Add(faces[3 * i + 1]);
                visibleFaces.Add(faces[3 * i + 2]);
            }

            return visibleFaces;
        }
    }

    private readonly TriangulatedMesh3D _mesh3D;
    private readonly Plane3D _plane;
}
