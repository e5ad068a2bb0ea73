// Stand-in for Meshellator, written from its callers: the importer of Autodesk 3D Studio (.3ds) files. It reads the
// chunks of the file: the triangle meshes of its objects (vertices, faces, the faces' materials) and the materials'
// names and diffuse colours. Lights, cameras, textures, smoothing groups and the keyframer are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Nexus;
using Nexus.Graphics.Colors;

namespace Meshellator.Importers.Autodesk3ds
{
    public sealed class Autodesk3dsImporter : IAssetImporter
    {
        // chunk ids of the 3DS format
        private const ushort MainChunk = 0x4D4D;
        private const ushort EditorChunk = 0x3D3D;
        private const ushort ObjectChunk = 0x4000;
        private const ushort TriangleMeshChunk = 0x4100;
        private const ushort VertexListChunk = 0x4110;
        private const ushort FaceListChunk = 0x4120;
        private const ushort FaceMaterialChunk = 0x4130;
        private const ushort MaterialChunk = 0xAFFF;
        private const ushort MaterialNameChunk = 0xA000;
        private const ushort DiffuseColorChunk = 0xA020;
        private const ushort ColorFloatChunk = 0x0010;
        private const ushort Color24Chunk = 0x0011;
        private const ushort LinearColor24Chunk = 0x0012;
        private const ushort LinearColorFloatChunk = 0x0013;

        private const int ChunkHeaderSize = 6;

        /// <summary>
        /// One mesh per material of each object's faces (the faces that no material names get the default material),
        /// each with the object's vertices. A file that is not a 3DS file throws <see cref="InvalidDataException"/>.
        /// </summary>
        public Scene ImportFile(Stream stream, string fileName)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            var reader = new BinaryReader(stream, Encoding.Default);
            var file = new FileContent();
            var (id, end) = ReadHeader(reader, stream.Length);
            if (id != MainChunk)
                throw new InvalidDataException($"{fileName} is not a 3DS file (chunk 0x{id:X4} at its start).");
            ReadChunks(reader, end, file, null);

            var scene = new Scene();
            foreach (var triangleMesh in file.Meshes)
                AddMeshes(scene, triangleMesh, file.Materials);

            return scene;
        }

        private static (ushort Id, long End) ReadHeader(BinaryReader reader, long parentEnd)
        {
            long start = reader.BaseStream.Position;
            ushort id = reader.ReadUInt16();
            uint length = reader.ReadUInt32();
            if (length < ChunkHeaderSize || start + length > parentEnd)
                throw new InvalidDataException($"The chunk 0x{id:X4} at {start} runs past its end.");

            return (id, start + length);
        }

        /// <summary>
        /// Reads the chunks up to <paramref name="end"/>: those that hold others are entered, the rest are skipped.
        /// </summary>
        private static void ReadChunks(BinaryReader reader, long end, FileContent file, object owner)
        {
            var stream = reader.BaseStream;
            while (stream.Position + ChunkHeaderSize <= end)
            {
                var (id, chunkEnd) = ReadHeader(reader, end);
                switch (id)
                {
                    case EditorChunk:
                        ReadChunks(reader, chunkEnd, file, null);
                        break;
                    case ObjectChunk:
                        ReadString(reader);
                        ReadChunks(reader, chunkEnd, file, null);
                        break;
                    case TriangleMeshChunk:
                        var triangleMesh = new TriangleMesh();
                        file.Meshes.Add(triangleMesh);
                        ReadChunks(reader, chunkEnd, file, triangleMesh);
                        break;
                    case VertexListChunk when owner is TriangleMesh mesh:
                        int vertexCount = reader.ReadUInt16();
                        for (var i = 0; i < vertexCount; i++)
                            mesh.Positions.Add(new Point3D(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
                        break;
                    case FaceListChunk when owner is TriangleMesh mesh:
                        int faceCount = reader.ReadUInt16();
                        for (var i = 0; i < faceCount; i++)
                        {
                            mesh.Faces.Add(new int[] { reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt16() });
                            reader.ReadUInt16(); // the edge visibility flags
                        }

                        ReadChunks(reader, chunkEnd, file, mesh);
                        break;
                    case FaceMaterialChunk when owner is TriangleMesh mesh:
                        string materialName = ReadString(reader);
                        int groupCount = reader.ReadUInt16();
                        var faces = new List<int>(groupCount);
                        for (var i = 0; i < groupCount; i++)
                            faces.Add(reader.ReadUInt16());
                        mesh.MaterialFaces.Add((materialName, faces));
                        break;
                    case MaterialChunk:
                        var material = new Material();
                        ReadChunks(reader, chunkEnd, file, material);
                        if (material.Name != null)
                            file.Materials[material.Name] = material;
                        break;
                    case MaterialNameChunk when owner is Material named:
                        named.Name = ReadString(reader);
                        break;
                    case DiffuseColorChunk when owner is Material diffuse:
                        diffuse.DiffuseColor = ReadColor(reader, chunkEnd) ?? diffuse.DiffuseColor;
                        break;
                }

                stream.Position = chunkEnd;
            }
        }

        /// <summary>
        /// The first colour chunk of a colour: three floats, or three bytes for 0 to 255.
        /// </summary>
        private static ColorRgbF? ReadColor(BinaryReader reader, long end)
        {
            while (reader.BaseStream.Position + ChunkHeaderSize <= end)
            {
                var (id, chunkEnd) = ReadHeader(reader, end);
                switch (id)
                {
                    case ColorFloatChunk:
                    case LinearColorFloatChunk:
                        return new ColorRgbF(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                    case Color24Chunk:
                    case LinearColor24Chunk:
                        return new ColorRgbF(reader.ReadByte() / 255f, reader.ReadByte() / 255f, reader.ReadByte() / 255f);
                }

                reader.BaseStream.Position = chunkEnd;
            }

            return null;
        }

        private static string ReadString(BinaryReader reader)
        {
            var bytes = new List<byte>();
            for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                bytes.Add(b);

            return Encoding.Default.GetString(bytes.ToArray());
        }

        private static void AddMeshes(Scene scene, TriangleMesh triangleMesh, IReadOnlyDictionary<string, Material> materials)
        {
            var grouped = new HashSet<int>();
            foreach (var (materialName, faces) in triangleMesh.MaterialFaces)
            {
                materials.TryGetValue(materialName, out var material);
                scene.Meshes.Add(new Mesh(triangleMesh.Positions, Indices(triangleMesh, faces), material ?? new Material { Name = materialName }));
                grouped.UnionWith(faces);
            }

            var rest = Enumerable.Range(0, triangleMesh.Faces.Count).Where(f => !grouped.Contains(f)).ToList();
            if (rest.Count > 0)
                scene.Meshes.Add(new Mesh(triangleMesh.Positions, Indices(triangleMesh, rest), new Material()));
        }

        private static List<int> Indices(TriangleMesh triangleMesh, IEnumerable<int> faces) =>
            faces.Where(f => f < triangleMesh.Faces.Count).SelectMany(f => triangleMesh.Faces[f]).ToList();

        private sealed class FileContent
        {
            public List<TriangleMesh> Meshes { get; } = new List<TriangleMesh>();

            public Dictionary<string, Material> Materials { get; } = new Dictionary<string, Material>();
        }

        private sealed class TriangleMesh
        {
            public List<Point3D> Positions { get; } = new List<Point3D>();

            public List<int[]> Faces { get; } = new List<int[]>();

            public List<(string Material, List<int> Faces)> MaterialFaces { get; } = new List<(string, List<int>)>();
        }
    }
}
