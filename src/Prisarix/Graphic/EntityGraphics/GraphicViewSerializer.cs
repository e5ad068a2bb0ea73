/*
 * Converts a graphic view's entities to and from a byte array. Serialize writes an int marker of
 * -1, an entity count, and then for each entity a by-layer flag, an RGBA int and a length-prefixed
 * mesh blob from MeshCompressor. Deserialize reads the first int to pick a reader. A non-negative
 * value is the entity count of an older layout that stores raw vertex and face arrays, -1 selects
 * the compressed layout, and any other value is rejected. ReadCount checks every count it reads
 * against the bytes still left in the stream.
 */
using System;
using System.IO;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.EntityGraphics;

public static class GraphicViewSerializer
{
    /// <summary>
    /// Negative, so it cannot be confused with the older layout, whose first int is a non-negative
    /// entity count.
    /// </summary>
    private const int DracoMeshCompression = -1;

    /// <summary>
    /// The smallest compressed entity is a 1-byte flag, a 4-byte color and a 4-byte blob length
    /// with an empty blob, which is 9 bytes.
    /// </summary>
    private const int DracoEntityMinSize = sizeof(bool) + sizeof(int) + sizeof(int);
    /// <summary>
    /// The smallest old-layout entity is 13 bytes: the flag, the color, the point count and the
    /// face count, with both arrays empty.
    /// </summary>
    private const int OldEntityMinSize = sizeof(bool) + sizeof(int) + sizeof(int) + sizeof(int);
    /// <summary>
    /// Each stored point is three doubles, 24 bytes.
    /// </summary>
    private const int OldPointSize = 3 * sizeof(double);

    public static byte[] Serialize(IGraphicView value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream);

        var entities = value.Entities;
        writer.Write(DracoMeshCompression);
        writer.Write(entities.Count);
        for (var i = 0; i < entities.Count; i++)
        {
            Guard.ThrowIf.Variable.IsNull(entities[i], nameof(entities));
            var color = entities[i].Color;
            writer.Write(color.IsByLayer);
            writer.Write(color.Rgba);
            var compressedMesh = MeshCompressor.Compress(entities[i].Mesh);
            writer.Write(compressedMesh.Length);
            writer.Write(compressedMesh);
        }
        var byteArray = stream.ToArray();
        // This changes the caller's view so that its tag matches the format just written; it runs
        // only after every entity has been encoded.
        value.CompressionMethod = CompressionMethod.Draco;

        return byteArray;
    }

    public static IGraphicView Deserialize(byte[] graphic)
    {
        Guard.ThrowIf.Argument.IsNull(graphic);

        using var stream = new MemoryStream(graphic);
        using var reader = new BinaryReader(stream);

        var version = reader.ReadInt32();

        if (version >= 0)
        {
            // Rewinds the stream so that DeserializeOld reads this same int again as its entity
            // count.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            return DeserializeOld(reader);
        }

        if (version == DracoMeshCompression)
        {
            return DeserializeDraco(reader);
        }

        // A negative marker other than -1 ends up here.
        throw new InvalidDataException("Unknown compression version");
    }

    /// <summary>
    /// Reads an int count and throws when it is negative or when that many items of at least
    /// minBytesPerItem bytes each cannot fit in the remaining bytes. For example, 100 items of 9
    /// bytes need 900 bytes, so with 500 left it throws. The cast to long keeps the product from
    /// overflowing int.
    /// </summary>
    private static int ReadCount(BinaryReader reader, int minBytesPerItem)
    {
        int count = reader.ReadInt32();
        long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
        if (count < 0 || (long)count * minBytesPerItem > remaining)
        {
            throw new InvalidDataException("Element count exceeds the available data");
        }

        return count;
    }

    private static IGraphicView DeserializeDraco(BinaryReader reader)
    {
        int count = ReadCount(reader, DracoEntityMinSize);
        var entities = new IShellEntity[count];
        for (var i = 0; i < count; i++)
        {
            bool isByLayer = reader.ReadBoolean();
            var color = new EntityColor(reader.ReadInt32(), isByLayer);
            // Bounding the blob length by one byte per item means ReadBytes is never asked for
            // more bytes than remain.
            int length = ReadCount(reader, sizeof(byte));
            var bytes = reader.ReadBytes(length);
            var mesh = MeshCompressor.Decompress(bytes);
            entities[i] = new ShellEntity(mesh, color);
        }

        return new GraphicView(entities, CompressionMethod.Draco);
    }

    /// <summary>
    /// In the old layout each entity is a flag, a color, a point count, x/y/z doubles, a face count
    /// and raw face ints, which go to Mesh unchanged. The returned view is tagged Zip.
    /// </summary>
    private static IGraphicView DeserializeOld(BinaryReader reader)
    {
        int count = ReadCount(reader, OldEntityMinSize);
        var entities = new IShellEntity[count];
        for (var e = 0; e < count; e++)
        {
            bool isByLayer = reader.ReadBoolean();
            var color = new EntityColor(reader.ReadInt32(), isByLayer);

            int pointsCount = ReadCount(reader, OldPointSize);
            var vertices = new Utils.Point3d.Point3d[pointsCount];
            {
                for (var i = 0; i < pointsCount; i++)
                {
                    double x = reader.ReadDouble();
                    double y = reader.ReadDouble();
                    double z = reader.ReadDouble();
                    vertices[i] = new Utils.Point3d.Point3d(x, y, z);
                }
            }

            int facesCount = ReadCount(reader, sizeof(int));
            var faces = new int[facesCount];
            for (var i = 0; i < facesCount; i++)
            {
                faces[i] = reader.ReadInt32();
            }

            var mesh = new Mesh(vertices, faces);
            entities[e] = new ShellEntity(mesh, color);
        }

        return new GraphicView(entities, CompressionMethod.Zip);
    }
}
