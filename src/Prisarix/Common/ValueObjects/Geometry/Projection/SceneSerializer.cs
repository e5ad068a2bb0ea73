using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Serializes a <see cref="Scene"/>, optionally with its <see cref="SceneViewport"/>, to <a href="https://jsonlines.org/">JSON Lines</a> (one JSON value
/// per line). Meshes are stored in a zip archive: one entry of vertex lists and one of triangle index lists, one line per mesh, so each line stays
/// parseable on its own. The viewport is a separate, optional zip entry of its own; older archives written without it remain readable, and yield no viewport.
/// </summary>
[PublicAPI]
public sealed class SceneSerializer : ISceneSerializer
{
    private const string VerticesEntryName = "vertices.json";
    private const string IndicesEntryName = "indices.json";
    private const string ViewportEntryName = "viewport.json";

    /// <inheritdoc />
    public void Serialize(Scene scene, Stream destination)
    {
        Serialize(scene, viewport: null, destination);
    }

    /// <summary>
    /// Serializes the provided <see cref="Scene"/> into the provided <see cref="Stream"/>. When <paramref name="viewport"/> is provided, an additional
    /// zip entry carries it; when <see langword="null"/>, the entry is omitted entirely, symmetric with a missing viewport staying absent rather than
    /// defaulting on the reading side.
    /// </summary>
    /// <param name="scene">Scene to serialize.</param>
    /// <param name="viewport">Viewport to serialize alongside the scene, or <see langword="null"/> to leave that entry out.</param>
    /// <param name="destination">Stream the zip archive is written to.</param>
    public void Serialize(Scene scene, SceneViewport? viewport, Stream destination)
    {
        ArgumentNullException.ThrowIfNull(scene);
        ArgumentNullException.ThrowIfNull(destination);

        using ZipArchive archive = new(destination, ZipArchiveMode.Create, leaveOpen: true);
        // Both entries are written in the same mesh order, so line N of each belongs to the same
        // mesh; reading relies on that pairing. An empty scene yields two empty entries.
        WriteLines(archive, VerticesEntryName, scene.Meshes, static mesh => JsonSerializer.Serialize(mesh.Vertices, VerticesJsonOptions));
        // Indices use default options; only vertices need IncludeFields, because Vector3 exposes
        // X, Y and Z as fields, which the serializer skips by default.
        WriteLines(archive, IndicesEntryName, scene.Meshes, static mesh => JsonSerializer.Serialize(mesh.Indices));

        if (viewport is not null)
        {
            // Written after the mesh entries and only when present, so an archive without it reads
            // back with a null viewport.
            ZipArchiveEntry viewportEntry = archive.CreateEntry(ViewportEntryName);
            using StreamWriter writer = new(viewportEntry.Open());
            writer.Write(JsonSerializer.Serialize(viewport));
        }
    }

    /// <summary>
    /// Deserializes a <see cref="Scene"/> from the provided <see cref="Stream"/>, discarding any viewport the archive carries.
    /// </summary>
    /// <param name="source">Stream the serialized scene is read from.</param>
    /// <returns>Deserialized scene.</returns>
    public Scene Deserialize(Stream source)
    {
        Scene deserialized = Deserialize(source, out _);

        return deserialized;
    }

    /// <summary>
    /// Deserializes a <see cref="Scene"/> and the <see cref="SceneViewport"/> it was exported with from the provided <see cref="Stream"/>. Archives
    /// written before the viewport was stored simply yield <see langword="null"/>, leaving the caller to fall back on its own default.
    /// </summary>
    /// <param name="source">Stream the serialized scene is read from.</param>
    /// <param name="viewport">Viewport recorded alongside the scene, or <see langword="null"/> when the archive carries none.</param>
    /// <returns>Deserialized scene.</returns>
    public Scene Deserialize(Stream source, out SceneViewport? viewport)
    {
        ArgumentNullException.ThrowIfNull(source);

        using ZipArchive archive = new(source, ZipArchiveMode.Read, leaveOpen: true);
        ZipArchiveEntry vertices = FindEntry(archive, VerticesEntryName);
        ZipArchiveEntry indices = FindEntry(archive, IndicesEntryName);

        using StreamReader vertexReader = new(vertices.Open());
        using StreamReader indexReader = new(indices.Open());

        List<Mesh> meshes = [];
        int meshId = 0;

        // Both readers advance one line per pass, keeping the vertex and index lines of one mesh
        // together.
        while (true)
        {
            string? vertexLine = vertexReader.ReadLine();
            string? indexLine = indexReader.ReadLine();

            if (vertexLine is null && indexLine is null)
            {
                break;
            }

            // One entry ending before the other means the meshes no longer pair up, so the read
            // fails rather than dropping the extra lines.
            if (vertexLine is null || indexLine is null)
            {
                throw new InvalidDataException($"Scene archive is inconsistent: '{VerticesEntryName}' and '{IndicesEntryName}' " +
                    $"have different line counts (mismatch at mesh {meshId}).");
            }

            List<System.Numerics.Vector3> vertexList = DeserializeLine<List<System.Numerics.Vector3>>(vertexLine, VerticesJsonOptions, VerticesEntryName, meshId);
            List<int> indexList = DeserializeLine<List<int>>(indexLine, null, IndicesEntryName, meshId);

            // Mesh ids come from line position, starting at 0, so they match the order the meshes
            // were written in.
            meshes.Add(new Mesh(vertexList, indexList, meshId++));
        }

        // Read after the meshes; any viewport problem gives null instead of failing the whole
        // scene.
        viewport = ReadViewport(archive);

        Scene deserialized = new(meshes);

        return deserialized;
    }

    private static SceneViewport? ReadViewport(ZipArchive archive)
    {
        ZipArchiveEntry? viewportEntry = TryFindEntry(archive, ViewportEntryName);

        if (viewportEntry is null)
        {
            return null;
        }

        using StreamReader reader = new(viewportEntry.Open());

        try
        {
            using JsonDocument document = JsonDocument.Parse(reader.ReadToEnd());
            JsonElement root = document.RootElement;

            // Any missing, non-number or out-of-range bound is treated as having no viewport.
            if (root.ValueKind != JsonValueKind.Object
                || !TryGetSingle(root, nameof(SceneViewport.MinX), out float minX)
                || !TryGetSingle(root, nameof(SceneViewport.MinY), out float minY)
                || !TryGetSingle(root, nameof(SceneViewport.MaxX), out float maxX)
                || !TryGetSingle(root, nameof(SceneViewport.MaxY), out float maxY))
            {
                return null;
            }

            SceneViewport viewport = new(minX, minY, maxX, maxY);

            return viewport;
        }
        catch (Exception exception) when (exception is JsonException or ArgumentException)
        {
            return null;
        }
    }

    private static bool TryGetSingle(JsonElement element, string propertyName, out float value)
    {
        value = 0;

        if (!element.TryGetProperty(propertyName, out JsonElement property) || property.ValueKind != JsonValueKind.Number)
        {
            return false;
        }

        return property.TryGetSingle(out value);
    }

    private static readonly JsonSerializerOptions VerticesJsonOptions = new()
    {
        IncludeFields = true
    };

    private static T DeserializeLine<T>(string line, JsonSerializerOptions? options, string entryName, int meshIndex)
        where T : class
    {
        // A line holding JSON null deserializes to null and is rejected below; malformed JSON
        // throws JsonException out of Deserialize.
        T? value = JsonSerializer.Deserialize<T>(line, options);

        if (value is null)
        {
            throw new InvalidDataException($"Scene archive '{entryName}' contains null at mesh {meshIndex}.");
        }

        return value;
    }

    private static void WriteLines(ZipArchive archive, string entryName, IReadOnlyList<Mesh> meshes, Func<Mesh, string> lineSelector)
    {
        ZipArchiveEntry entry = archive.CreateEntry(entryName);
        using StreamWriter writer = new(entry.Open());

        foreach (Mesh mesh in meshes)
        {
            writer.WriteLine(lineSelector(mesh));
        }
    }

    private static ZipArchiveEntry FindEntry(ZipArchive archive, string entryName)
    {
        ZipArchiveEntry result = TryFindEntry(archive, entryName)
            ?? throw new InvalidDataException($"Scene archive does not contain '{entryName}'.");

        return result;
    }

    private static ZipArchiveEntry? TryFindEntry(ZipArchive archive, string entryName)
    {
        foreach (ZipArchiveEntry entry in archive.Entries)
        {
            // Matches on the entry name alone, ignoring any folder part of the full path, and
            // case-sensitively; the first match wins if names repeat.
            if (string.Equals(entry.Name, entryName, StringComparison.Ordinal))
            {
                return entry;
            }
        }

        return null;
    }
}
