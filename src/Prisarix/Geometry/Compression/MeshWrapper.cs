using System;

namespace Prisarix.Geometry.Compression;

/// <summary>
/// Triangle mesh as flat arrays: three floats a vertex position (and normal), two a texture
/// coordinate, three vertex indices a triangle. The arrays given are copied.
/// </summary>
public sealed class MeshWrapper
{
    private const int ComponentsForPosition = 3;
    private const int ComponentsForTextureCoordinate = 2;

    private readonly float[] _positions;
    private readonly int[] _triangles;
    private readonly float[] _normals;
    private readonly float[] _textureCoordinates;

    public MeshWrapper(ReadOnlySpan<float> positions, ReadOnlySpan<int> triangles,
        ReadOnlySpan<float> normals, ReadOnlySpan<float> textureCoordinates)
    {
        if (positions.Length % ComponentsForPosition != 0)
            throw new ArgumentException("Positions must hold three coordinates a vertex.", nameof(positions));
        if (triangles.Length % 3 != 0)
            throw new ArgumentException("Triangles must hold three indices a triangle.", nameof(triangles));
        if (normals.Length != 0 && normals.Length != positions.Length)
            throw new ArgumentException("Normals must be empty or one a vertex.", nameof(normals));
        if (textureCoordinates.Length != 0
            && textureCoordinates.Length / ComponentsForTextureCoordinate != positions.Length / ComponentsForPosition)
            throw new ArgumentException("Texture coordinates must be empty or one a vertex.", nameof(textureCoordinates));

        var vertexCount = positions.Length / ComponentsForPosition;
        foreach (var index in triangles)
        {
            if (index < 0 || index >= vertexCount)
                throw new ArgumentException("A triangle names a vertex the mesh does not have.", nameof(triangles));
        }

        _positions = positions.ToArray();
        _triangles = triangles.ToArray();
        _normals = normals.ToArray();
        _textureCoordinates = textureCoordinates.ToArray();
    }

    public ReadOnlySpan<float> Positions => _positions;

    public ReadOnlySpan<int> Triangles => _triangles;

    public ReadOnlySpan<float> Normals => _normals;

    public ReadOnlySpan<float> TextureCoordinates => _textureCoordinates;

    public int VertexCount => _positions.Length / ComponentsForPosition;

    public int TriangleCount => _triangles.Length / 3;
}
