/*
 * Identifies PNG, JPEG, GIF and WEBP data by fixed leading bytes and reads the pixel count stored
 * in each format's header, with BMP recognized only for pixel counting. MediaTypeOf and PixelsOf
 * test the signatures in the same order, and PixelsOf hands the span to a per-format reader that
 * checks the length before reading and returns null on short or unexpected data. Nothing is
 * decoded: header dimensions are widened to long and multiplied, so two large dimensions can't
 * overflow.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Immutable;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Recognizes images by their signature bytes.</summary>
internal static class ImageSignature
{
    /// <summary>
    /// PNG data must begin with Png; PngHeaderChunk is then compared at offset 12, after the 8-byte
    /// signature and the 4-byte chunk length.
    /// </summary>
    private static readonly ImmutableArray<byte> Png = ImmutableArray.Create<byte>(0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A);
    private static readonly ImmutableArray<byte> PngHeaderChunk = ImmutableArray.Create<byte>(0x49, 0x48, 0x44, 0x52);
    private static readonly ImmutableArray<byte> Jpeg = ImmutableArray.Create<byte>(0xFF, 0xD8, 0xFF);
    private static readonly ImmutableArray<byte> Gif87 = ImmutableArray.Create<byte>(0x47, 0x49, 0x46, 0x38, 0x37, 0x61);
    private static readonly ImmutableArray<byte> Gif89 = ImmutableArray.Create<byte>(0x47, 0x49, 0x46, 0x38, 0x39, 0x61);
    /// <summary>
    /// WEBP data is a RIFF container: Riff starts the data, Webp sits at offset 8 after the 4-byte
    /// RIFF size, and one of the three Webp chunk tags follows at offset 12.
    /// </summary>
    private static readonly ImmutableArray<byte> Riff = ImmutableArray.Create<byte>(0x52, 0x49, 0x46, 0x46);
    private static readonly ImmutableArray<byte> Webp = ImmutableArray.Create<byte>(0x57, 0x45, 0x42, 0x50);
    private static readonly ImmutableArray<byte> WebpLossy = ImmutableArray.Create<byte>(0x56, 0x50, 0x38, 0x20);
    private static readonly ImmutableArray<byte> WebpLossless = ImmutableArray.Create<byte>(0x56, 0x50, 0x38, 0x4C);
    private static readonly ImmutableArray<byte> WebpExtended = ImmutableArray.Create<byte>(0x56, 0x50, 0x38, 0x58);
    /// <summary>
    /// Expected three bytes into the lossy chunk payload, just before the dimensions.
    /// </summary>
    private static readonly ImmutableArray<byte> WebpLossyStart = ImmutableArray.Create<byte>(0x9D, 0x01, 0x2A);
    private static readonly ImmutableArray<byte> Bitmap = ImmutableArray.Create<byte>(0x42, 0x4D);

    /// <summary>Gets the media type of the image, or <c>null</c> when the bytes aren't a supported image.</summary>
    /// <param name="data">The file content.</param>
    public static string? MediaTypeOf(ReadOnlySpan<byte> data)
    {
        if (data.StartsWith(Png.AsSpan()))
            return "image/png";
        if (data.StartsWith(Jpeg.AsSpan()))
            return "image/jpeg";
        if (IsGif(data))
            return "image/gif";
        if (IsWebp(data))
            return "image/webp";

        // BMP data also returns null here, because only IsBitmap tests for it.
        return null;
    }

    /// <summary>Determines whether the image is a BMP picture.</summary>
    /// <param name="data">The file content.</param>
    public static bool IsBitmap(ReadOnlySpan<byte> data) =>
        data.StartsWith(Bitmap.AsSpan());

    /// <summary>Gets the number of pixels in the image, or <c>null</c> for an unknown format or broken data.</summary>
    /// <param name="data">The file content.</param>
    public static long? PixelsOf(ReadOnlySpan<byte> data)
    {
        if (data.StartsWith(Png.AsSpan()))
            return PngPixels(data);
        if (data.StartsWith(Jpeg.AsSpan()))
            return JpegPixels(data);
        // Width and height are 16-bit little-endian values at offsets 6 and 8, right after the
        // 6-byte signature.
        if (IsGif(data))
            return data.Length >= 10 ?
                (long)BinaryPrimitives.ReadUInt16LittleEndian(data[6..]) * BinaryPrimitives.ReadUInt16LittleEndian(data[8..]) : null;
        if (IsWebp(data))
            return WebpPixels(data);
        if (IsBitmap(data))
            return BitmapPixels(data);

        return null;
    }

    /// <summary>Determines whether the image is a GIF picture.</summary>
    private static bool IsGif(ReadOnlySpan<byte> data) =>
        data.StartsWith(Gif87.AsSpan()) || data.StartsWith(Gif89.AsSpan());

    /// <summary>Determines whether the image is a WEBP picture.</summary>
    private static bool IsWebp(ReadOnlySpan<byte> data) =>
        data.StartsWith(Riff.AsSpan()) && data.Length >= 12 && data.Slice(8, 4).SequenceEqual(Webp.AsSpan());

    /// <summary>Gets the number of pixels in the PNG picture.</summary>
    private static long? PngPixels(ReadOnlySpan<byte> data)
    {
        if (data.Length < 24 || !data.Slice(12, 4).SequenceEqual(PngHeaderChunk.AsSpan()))
            return null;
        // Width and height are 32-bit big-endian values, so bytes for 800 and 600 give 480000.
        int width = BinaryPrimitives.ReadInt32BigEndian(data[16..]);
        int height = BinaryPrimitives.ReadInt32BigEndian(data[20..]);

        // Values with the top bit set read as negative and are rejected rather than multiplied.
        return width < 0 || height < 0 ? null : (long)width * height;
    }

    /// <summary>Gets the number of pixels in the JPEG picture.</summary>
    private static long? JpegPixels(ReadOnlySpan<byte> data)
    {
        // Scanning starts at 2, past the start marker the caller matched; each step needs four
        // readable bytes for a marker and its 16-bit length.
        int offset = 2;

        while (offset + 4 <= data.Length)
        {
            byte marker = data[offset + 1];

            // A byte other than 0xFF, or a 0xFF fill byte, advances by one to find the next
            // marker.
            if (data[offset] != 0xFF || marker == 0xFF)
            {
                offset++;

                continue;
            }
            // These markers have no length field, so only their two bytes are skipped.
            if (marker is >= 0xD0 and <= 0xD8 or 0x00 or 0x01)
            {
                offset += 2;

                continue;
            }
            // Frame markers hold height at offset+5 and width at offset+7 as big-endian 16-bit
            // values; 0xC4, 0xC8 and 0xCC fall in the range but are excluded.
            if (marker is >= 0xC0 and <= 0xCF and not 0xC4 and not 0xC8 and not 0xCC)
                return offset + 9 <= data.Length ?
                    (long)BinaryPrimitives.ReadUInt16BigEndian(data[(offset + 5)..]) * BinaryPrimitives.ReadUInt16BigEndian(data[(offset + 7)..]) : null;
            // Reaching end of image or start of scan before a frame marker leaves no size to read.
            if (marker is 0xD9 or 0xDA)
                return null;

            // The segment length counts its own two bytes, so length 16 at offset 2 moves to
            // offset 20.
            offset += 2 + BinaryPrimitives.ReadUInt16BigEndian(data[(offset + 2)..]);
        }

        return null;
    }

    /// <summary>Gets the number of pixels in the BMP picture.</summary>
    private static long? BitmapPixels(ReadOnlySpan<byte> data)
    {
        if (data.Length < 22)
            return null;
        // The header size at offset 14 selects the layout; 12 means 16-bit width and height at
        // offsets 18 and 20.
        int header = BinaryPrimitives.ReadInt32LittleEndian(data[14..]);

        if (header == 12)
            return (long)BinaryPrimitives.ReadUInt16LittleEndian(data[18..]) * BinaryPrimitives.ReadUInt16LittleEndian(data[20..]);

        // Other layouts store signed 32-bit width and height at 18 and 22; Math.Abs counts a
        // negative height by its size, so 100 by -50 gives 5000.
        return data.Length >= 26 ?
            Math.Abs((long)BinaryPrimitives.ReadInt32LittleEndian(data[18..])) * Math.Abs((long)BinaryPrimitives.ReadInt32LittleEndian(data[22..])) : null;
    }

    /// <summary>Gets the number of pixels in the WEBP picture.</summary>
    private static long? WebpPixels(ReadOnlySpan<byte> data)
    {
        // Twenty bytes cover the RIFF header, the chunk tag at 12 and its 4-byte size; content is
        // the chunk payload.
        if (data.Length < 20)
            return null;
        ReadOnlySpan<byte> chunk = data.Slice(12, 4);
        ReadOnlySpan<byte> content = data[20..];

        // Lossy dimensions are 16-bit little-endian at payload offsets 6 and 8, masked to their
        // low 14 bits.
        if (chunk.SequenceEqual(WebpLossy.AsSpan()))
            return content.Length >= 10 && content.Slice(3, 3).SequenceEqual(WebpLossyStart.AsSpan()) ?
                (long)(BinaryPrimitives.ReadUInt16LittleEndian(content[6..]) & 0x3FFF) * (BinaryPrimitives.ReadUInt16LittleEndian(content[8..]) & 0x3FFF) : null;
        if (chunk.SequenceEqual(WebpLossless.AsSpan()))
        {
            // The payload must start with 0x2F; the next 32 bits pack width minus one in bits 0–13
            // and height minus one in bits 14–27.
            if (content.Length < 5 || content[0] != 0x2F)
                return null;
            uint bits = BinaryPrimitives.ReadUInt32LittleEndian(content[1..]);

            // Stored fields 99 and 49 give 100 × 50 = 5000 pixels.
            return (long)((bits & 0x3FFF) + 1) * ((bits >> 14 & 0x3FFF) + 1);
        }
        if (!chunk.SequenceEqual(WebpExtended.AsSpan()) || content.Length < 10)
            return null;

        // Extended chunks store width minus one and height minus one as 24-bit values at payload
        // offsets 4 and 7.
        return (long)(ReadUInt24(content[4..]) + 1) * (ReadUInt24(content[7..]) + 1);
    }

    /// <summary>Reads the unsigned three-byte value stored in the little-endian order.</summary>
    private static int ReadUInt24(ReadOnlySpan<byte> data) =>
        data[0] | data[1] << 8 | data[2] << 16;
}
