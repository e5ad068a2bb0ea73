using System;
using System.IO;
using System.IO.Compression;

namespace Prisarix.Geometry.Compression;

/// <summary>
/// Receives the encoded bytes of a mesh; the span lives only during the call.
/// </summary>
public delegate void EncodedMeshHandler<in TState>(ReadOnlySpan<byte> encoded, TState state);

/// <summary>
/// Lossless mesh codec: positions, triangles and the optional normals and texture coordinates are
/// written exactly, then deflated. Both encoding methods keep the triangles in the order given,
/// so a decoded mesh equals the encoded one.
/// </summary>
public static class MeshCompressor
{
    /// <summary> "PGMC" read as a little-endian int. </summary>
    private const int Magic = 0x434D4750;
    private const byte FormatVersion = 1;
    private const int FastestSpeed = 10;

    /// <summary>
    /// Encodes the mesh and hands the bytes to <paramref name="onEncoded"/> with
    /// <paramref name="state"/>. Rounded attributes (non-zero quantization) are not supported.
    /// </summary>
    public static void Compress<TState>(MeshWrapper mesh, EncodingOptions options,
        EncodedMeshHandler<TState> onEncoded, TState state)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);
        Guard.ThrowIf.Argument.IsNull(options);
        Guard.ThrowIf.Argument.IsNull(onEncoded);

        if (options.PositionQuantization != 0 || options.NormalQuantization != 0
            || options.TextureCoordinateQuantization != 0)
        {
            throw new NotSupportedException("Only exact (unquantized) mesh attributes are encoded.");
        }

        var level = Math.Min(options.EncodeSpeed, options.DecodeSpeed) >= FastestSpeed
            ? CompressionLevel.Fastest
            : CompressionLevel.Optimal;

        using var output = new MemoryStream();
        using (var header = new BinaryWriter(output, System.Text.Encoding.UTF8, leaveOpen: true))
        {
            header.Write(Magic);
            header.Write(FormatVersion);
        }

        using (var deflate = new DeflateStream(output, level, leaveOpen: true))
        using (var writer = new BinaryWriter(deflate))
        {
            writer.Write(mesh.VertexCount);
            writer.Write(mesh.TriangleCount);
            writer.Write(mesh.Normals.Length != 0);
            writer.Write(mesh.TextureCoordinates.Length != 0);
            Write(writer, mesh.Positions);
            foreach (var index in mesh.Triangles)
                writer.Write(index);
            Write(writer, mesh.Normals);
            Write(writer, mesh.TextureCoordinates);
        }

        onEncoded(new ReadOnlySpan<byte>(output.GetBuffer(), 0, (int)output.Length), state);
    }

    /// <summary>
    /// Decodes bytes made by <see cref="Compress{TState}"/> and returns what
    /// <paramref name="read"/> makes of the mesh. Bytes of another form throw
    /// <see cref="InvalidDataException"/>.
    /// </summary>
    public static TResult Decompress<TResult>(byte[] encoded, Func<MeshWrapper, TResult> read)
    {
        Guard.ThrowIf.Argument.IsNull(encoded);
        Guard.ThrowIf.Argument.IsNull(read);

        using var input = new MemoryStream(encoded, writable: false);
        using (var header = new BinaryReader(input, System.Text.Encoding.UTF8, leaveOpen: true))
        {
            if (input.Length < sizeof(int) + 1 || header.ReadInt32() != Magic)
                throw new InvalidDataException("The bytes are not an encoded mesh.");
            var version = header.ReadByte();
            if (version != FormatVersion)
                throw new InvalidDataException($"Encoded mesh version {version} is not known.");
        }

        MeshWrapper mesh;
        try
        {
            using var deflate = new DeflateStream(input, CompressionMode.Decompress);
            using var reader = new BinaryReader(deflate);
            var vertexCount = reader.ReadInt32();
            var triangleCount = reader.ReadInt32();
            if (vertexCount < 0 || triangleCount < 0)
                throw new InvalidDataException("The encoded mesh has a negative size.");
            var hasNormals = reader.ReadBoolean();
            var hasTextureCoordinates = reader.ReadBoolean();

            var positions = ReadFloats(reader, vertexCount * 3);
            var triangles = new int[triangleCount * 3];
            for (var i = 0; i < triangles.Length; i++)
                triangles[i] = reader.ReadInt32();
            var normals = hasNormals ? ReadFloats(reader, vertexCount * 3) : Array.Empty<float>();
            var textureCoordinates = hasTextureCoordinates ? ReadFloats(reader, vertexCount * 2) : Array.Empty<float>();

            mesh = new MeshWrapper(positions, triangles, normals, textureCoordinates);
        }
        catch (EndOfStreamException e)
        {
            throw new InvalidDataException("The encoded mesh is cut short.", e);
        }
        catch (ArgumentException e)
        {
            throw new InvalidDataException("The encoded mesh is not consistent.", e);
        }

        return read(mesh);
    }

    private static void Write(BinaryWriter writer, ReadOnlySpan<float> values)
    {
        foreach (var value in values)
            writer.Write(value);
    }

    private static float[] ReadFloats(BinaryReader reader, int count)
    {
        var values = new float[count];
        for (var i = 0; i < count; i++)
            values[i] = reader.ReadSingle();
        return values;
    }
}
