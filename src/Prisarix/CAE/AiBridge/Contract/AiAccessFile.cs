using System;
using System.IO;
using System.Text.Json;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// Reads and writes <c>access.json</c> — and decides what a missing or broken file means.
/// </summary>
/// <remarks>
/// Missing keys take the defaults; a broken file reads as null rather than being replaced.
/// </remarks>
public static class AiAccessFile {
    /// <summary>
    /// A missing file means the defaults; a broken one, or one whose root is no object,
    /// reads as null.
    /// </summary>
    public static AiAccess Read(string path) {
        ThrowIf.Argument.IsNull(path, nameof(path));
        try {
            using FileStream stream = new(
                path, FileMode.Open, FileAccess.Read,
                FileShare.Read | FileShare.Write | FileShare.Delete);
            using JsonDocument document = JsonDocument.Parse(stream, Options);
            return document.RootElement.ValueKind == JsonValueKind.Object
                ? Read(document.RootElement)
                : null;
        } catch (Exception exception) when (
            exception is FileNotFoundException or DirectoryNotFoundException) {
            // No file yet means the defaults, not the cautious preset.
            return AiAccess.Default;
        } catch (Exception exception) when (
            exception is IOException or UnauthorizedAccessException or JsonException) {
            // A locked, unreadable or malformed file reads as null so the caller picks its own
            // fallback instead of overwriting what the user wrote.
            return null;
        }
    }

    public static void Write(string path, AiAccess access) {
        ThrowIf.Argument.IsNull(path, nameof(path));
        ThrowIf.Argument.IsNull(access, nameof(access));
        // A bare file name has no directory part; the empty string then makes CreateDirectory fail
        // instead of silently writing elsewhere.
        Directory.CreateDirectory(Path.GetDirectoryName(path) ?? string.Empty);
        // Writing to a sibling and moving it over the target means a reader sees either the old
        // file or the whole new one, never half of it.
        string temp = path + ".tmp";
        File.WriteAllBytes(temp, Serialize(access));
        File.Move(temp, path, overwrite: true);
    }

    // Unknown keys are skipped; a value outside the fixed modes makes the whole file unreadable.
    private static AiAccess Read(JsonElement root) {
        AiAccess access = AiAccess.Default;
        foreach (ToolKind kind in ToolKind.Changeable) {
            if (!root.TryGetProperty(kind.Id, out JsonElement value)) continue;
            // One unknown mode, e.g. "maybe", discards every key, even ones that were valid.
            if (ModeOf(value) is not AccessMode mode) return null;
            access = kind.With(access, mode);
        }

        // Only a JSON true grants outside search; "true" as a string or 1 leaves it off.
        if (!root.TryGetProperty(ExternalKey, out JsonElement external) ||
            external.ValueKind != JsonValueKind.True)
            return access;

        return access with { External = true };
    }

    private static AccessMode? ModeOf(JsonElement value) {
        if (value.ValueKind != JsonValueKind.String) return null;
        string text = value.GetString();
        foreach (AccessMode mode in Enum.GetValues<AccessMode>()) {
            // Compared without case, so "Allow" and "allow" both match the lowercase form
            // Serialize writes.
            if (string.Equals(TextOf(mode), text, StringComparison.OrdinalIgnoreCase))
                return mode;
        }

        return null;
    }

    private static string TextOf(AccessMode mode) => mode.ToString().ToLowerInvariant();

    private static byte[] Serialize(AiAccess access) {
        using MemoryStream stream = new();
        using Utf8JsonWriter writer = new(stream, new JsonWriterOptions { Indented = true });
        writer.WriteStartObject();
        foreach (ToolKind kind in ToolKind.Changeable)
            writer.WriteString(kind.Id, TextOf(kind.ModeIn(access)));
        writer.WriteBoolean(ExternalKey, access.External);
        writer.WriteEndObject();
        writer.Flush();
        return stream.ToArray();
    }

    private static readonly JsonDocumentOptions Options = new() {
        CommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };
    private const string ExternalKey = "external";
}
