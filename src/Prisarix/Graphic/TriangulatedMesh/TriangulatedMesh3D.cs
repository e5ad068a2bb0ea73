/*
 * Holds a triangle mesh as a vertex list, a flat list of index triples and one normal per
 * triangle. The public constructor derives the normals through TriangulatedMeshNormals.Normals,
 * and all three lists are stored by reference.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.TriangulatedMesh;

/// <summary>
/// Normals holds one entry per face triple, in face order, so normal i belongs to Faces[3i..3i+2].
/// </summary>
public sealed class TriangulatedMesh3D
{
    /// <summary>
    /// The normals are computed before the guards run, so a null vertex or face list fails inside
    /// the normal computation.
    /// </summary>
    public TriangulatedMesh3D(
        IReadOnlyList<Point3d> vertices,
        IReadOnlyList<int> faces)
        : this(vertices, faces, TriangulatedMeshNormals.Normals(vertices, faces))
    {
    }

    private TriangulatedMesh3D(
        IReadOnlyList<Point3d> vertices,
        IReadOnlyList<int> faces,
        IReadOnlyList<Point3d> normals)
    {
        Guard.ThrowIf.Argument.IsNull(normals);
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(faces);

        Vertices = vertices;
        Faces = faces;
        Normals = normals;
    }

    public IReadOnlyList<Point3d> Vertices { get; }

    public IReadOnlyList<int> Faces { get; }

    public IReadOnlyList<Point3d> Normals { get; }
}
