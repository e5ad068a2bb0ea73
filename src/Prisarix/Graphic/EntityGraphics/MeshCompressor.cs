/*
 * Adapts meshes of this type to the geometry compression library. Compress turns count-prefixed
 * polygon faces into a flat triangle index list, checks that list, converts the vertex coordinates
 * from double to float, and encodes them with EdgeBreaker and fixed options. The output bytes are
 * captured through a callback. Decompress reverses the process: it returns an empty mesh for an
 * empty blob, and otherwise rebuilds the vertices and writes each triangle back as a face prefixed
 * with 3. Because positions pass through float, vertices that are read back have float precision
 * rather than the original doubles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Geometry.Compression;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public class MeshCompressor
{
    private const int ComponentsForPoint3d = 3;
    
    private const EncodingOptions.EncodingMethod DefaultEncodingMethod = EncodingOptions.EncodingMethod.EdgeBreaker;
    private const int NoQuantization = 0;
    private const int DefaultCompressionSpeed = 0;

    public static byte[] Compress(IMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        return Compress(mesh.Verticies, mesh.Faces);
    }

    public static Mesh Decompress(byte[] compressedMesh)
    {
        Guard.ThrowIf.Argument.IsNull(compressedMesh);

        Mesh mesh;

        // A zero-length blob yields an empty mesh without calling the library.
        if (compressedMesh.Length == 0)
        {
            mesh = new Mesh(Array.Empty<Point3d>(), Array.Empty<int>());
            Guard.ThrowIf.Postcondition.Failed(mesh != null);
            return mesh;
        }

        mesh = Prisarix.Geometry.Compression.MeshCompressor.Decompress(compressedMesh, wrapper => ToMeshData(wrapper));

        Guard.ThrowIf.Postcondition.Failed(mesh != null);
        return mesh;
    }

    private static byte[] Compress(IReadOnlyList<Point3d> vertices, IReadOnlyList<int> faces)
    {
        Guard.ThrowIf.Variable.IsNull(vertices);
        Guard.ThrowIf.Variable.IsNull(faces);

        // For example, faces [4,0,1,2,3] become the triangles [1,2,0,2,3,0].
        var triangulatedFaces = ShellEntityFacesToTriangulatedFaces.CreateIndices(faces);
        // The result of IsValidTriangleMesh is handed to the precondition guard before any
        // encoding starts.
        Guard.ThrowIf.Precondition.Failed(IsValidTriangleMesh(vertices, triangulatedFaces));

        var options = new EncodingOptions
        {
            EncodeSpeed = DefaultCompressionSpeed,
            DecodeSpeed = DefaultCompressionSpeed,
            CurrentEncodingMethod = DefaultEncodingMethod,
            PositionQuantization = NoQuantization,
            NormalQuantization = NoQuantization,
            TextureCoordinateQuantization = NoQuantization
        };

        // The callback receives a span, so it copies the span into an array held by this box,
        // which is passed in as the state argument and read once the call returns.
        var reference = new Reference<byte[]>();

        Prisarix.Geometry.Compression.MeshCompressor.Compress(
            ToMeshWrapper(vertices, triangulatedFaces), options, (span, state) =>
            {
                state!.Value = span.ToArray();
            }, reference);

        Guard.ThrowIf.Field.IsNull(reference.Value);

        return reference.Value;
    }

    private sealed class Reference<T>
    {
        public T? Value { get; set; }
    }

    /// <summary>
    /// Returns true only when both collections are non-empty and the index count is a multiple of
    /// 3; it does not check whether the indices are within range.
    /// </summary>
    private static bool IsValidTriangleMesh(IReadOnlyCollection<Point3d> vertices, IReadOnlyCollection<int> faces)
    {
        if (vertices.Count == 0 || faces.Count == 0)
        {
            return false;
        }

        if (faces.Count % 3 != 0)
        {
            return false;
        }

        return true;
    }

    private static MeshWrapper ToMeshWrapper(IReadOnlyCollection<Point3d> vertices, IReadOnlyList<int> faces)
    {
        // Coordinates are interleaved x, y, z per vertex, so 2 vertices fill 6 floats.
        float[] positions = new float[vertices.Count * ComponentsForPoint3d];
        int[] triangles = faces.ToArray();

        int i = 0;
        foreach (var point in vertices)
        {
            positions[i++] = Convert.ToSingle(point.X);
            positions[i++] = Convert.ToSingle(point.Y);
            positions[i++] = Convert.ToSingle(point.Z);
        }

        return new MeshWrapper(positions.AsSpan(), triangles.AsSpan(), ReadOnlySpan<float>.Empty,
            ReadOnlySpan<float>.Empty);
    }   
    
    private static Mesh ToMeshData(MeshWrapper mesh)
    {
        var vertices = new List<Point3d>(mesh.VertexCount);
        for (var i = 0; i < mesh.Positions.Length; i += ComponentsForPoint3d)
        {
            var x = mesh.Positions[i];
            var y = mesh.Positions[i + 1];
            var z = mesh.Positions[i + 2];
            vertices.Add(new Point3d(x, y, z));
        }

        // The capacity is 4 ints per triangle: the prefix 3 plus three indices.
        var faces = new List<int>(mesh.TriangleCount * ComponentsForPoint3d + mesh.TriangleCount);
        for (var i = 0; i < mesh.Triangles.Length; i += ComponentsForPoint3d)
        {
            // The prefix 3 keeps the faces in the count-prefixed form that Mesh and the
            // triangulator use.
            faces.Add(ComponentsForPoint3d);
            faces.Add(mesh.Triangles[i]);
            faces.Add(mesh.Triangles[i + 1]);
            faces.Add(mesh.Triangles[i + 2]);
        }

        return new Mesh(vertices, faces);
    }
}
