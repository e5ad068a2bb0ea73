/*
 * Holds one encoded image with its pixel size and a thumbnail, and estimates its token cost from
 * that size. It also derives a file name from its content, and it round-trips through JSON with
 * both byte arrays written as base64.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace Prisarix.AgentChat.Conversations;

using Guard;
using Json;

internal sealed record ChatImage
{
    private const int TokenEdge = 28;

    public ChatImage(string mediaType, ImmutableArray<byte> data, int width, int height, ImmutableArray<byte> thumbnail)
    {
        ThrowIf.Argument.IsNullOrEmpty(mediaType);
        ThrowIf.Argument.IsStructNotInitialized(!data.IsDefault, nameof(data));
        ThrowIf.Argument.NegativeOrZero(width);
        ThrowIf.Argument.NegativeOrZero(height);
        ThrowIf.Argument.IsStructNotInitialized(!thumbnail.IsDefault, nameof(thumbnail));

        MediaType = mediaType;
        Data = data;
        Width = width;
        Height = height;
        Thumbnail = thumbnail;
    }

    public string MediaType { get; }

    public ImmutableArray<byte> Data { get; }

    public int Width { get; }

    public int Height { get; }

    public ImmutableArray<byte> Thumbnail { get; }

    /// <summary>
    /// Counts 28-pixel tiles per side, rounding up, and multiplies the two counts: a 100 by 60
    /// image gives 4 by 3 tiles, so 12 tokens.
    /// </summary>
    internal int Tokens => Tiles(Width) * Tiles(Height);

    public string GetFileName()
    {
        // The name is the first 16 hex digits of the SHA-256 of Data, lowercased, so identical
        // bytes always get the same name. A media type outside the four listed throws
        // NotSupportedException.
        string hash = Convert.ToHexString(SHA256.HashData(Data.AsSpan()))[..16].ToLowerInvariant();
        string extension = MediaType switch
        {
            "image/png" => ".png",
            "image/jpeg" => ".jpg",
            "image/gif" => ".gif",
            "image/webp" => ".webp",
            _ => throw new NotSupportedException($"The image type '{MediaType}' has no file extension.")
        };
        return hash + extension;
    }

    public bool Equals(ChatImage? other) =>
        other is not null
        && string.Equals(MediaType, other.MediaType, StringComparison.Ordinal)
        && Width == other.Width
        && Height == other.Height
        && Data.SequenceEqual(other.Data)
        && Thumbnail.SequenceEqual(other.Thumbnail);

    /// <summary>
    /// Hashes the data length rather than the bytes. Equal images still hash alike, because Equals
    /// compares Data in full.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(MediaType, Width, Height, Data.Length);

    internal void WriteTo(Utf8JsonWriter writer)
    {
        ThrowIf.Argument.IsNull(writer, nameof(writer));

        writer.WriteStartObject();
        writer.WriteString("mediaType", MediaType);
        writer.WriteNumber("width", Width);
        writer.WriteNumber("height", Height);
        writer.WriteBase64String("data", Data.AsSpan());
        writer.WriteBase64String("thumbnail", Thumbnail.AsSpan());
        writer.WriteEndObject();
    }

    /// <summary>
    /// Values read back go through the constructor, so a non-positive width or height or an empty
    /// media type in the JSON is rejected.
    /// </summary>
    internal static ChatImage ReadFrom(JsonElement element) => new(element.GetRequiredString("mediaType"),
            ImmutableArray.Create(element.GetProperty("data").GetBytesFromBase64()),
            element.GetProperty("width").GetInt32(), element.GetProperty("height").GetInt32(),
            ImmutableArray.Create(element.GetProperty("thumbnail").GetBytesFromBase64()));

    static int Tiles(int length) => (length + TokenEdge - 1) / TokenEdge;
}
