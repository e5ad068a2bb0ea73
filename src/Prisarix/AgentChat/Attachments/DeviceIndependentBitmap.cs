/*
 * Turns a bitmap that lacks a file header into a complete bitmap file by prepending the 14-byte
 * file header. ToBmp reads the size of the info header, adds the sizes of any colour masks and the
 * palette to find where the pixels start, checks that this offset and the rows fit inside the
 * data, and then writes the signature, the total length and the pixel offset ahead of an unchanged
 * copy of the input.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Immutable;
using System.IO;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Wraps device-independent bitmap data into a Windows bitmap file container.
/// </summary>
internal static class DeviceIndependentBitmap
{
    private const int FileHeaderSize = 14;
    private const int InfoHeaderSize = 40;
    /// <summary>
    /// Compression codes as read at offset 16 of the info header.
    /// </summary>
    private const int RgbCompression = 0;
    private const int BitfieldsCompression = 3;
    private const int AlphaBitfieldsCompression = 6;

    /// <summary>
    /// Wraps the specified bitmap into a Windows bitmap file container.
    /// </summary>
    /// <param name="dib">The bitmap without a file header.</param>
    public static ImmutableArray<byte> ToBmp(ImmutableArray<byte> dib)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!dib.IsDefault);

        ReadOnlySpan<byte> bitmap = dib.AsSpan();
        // Input shorter than 4 bytes yields 0, which the check below rejects.
        int headerSize = bitmap.Length >= 4 ? BinaryPrimitives.ReadInt32LittleEndian(bitmap) : 0;
        // Each accepted size is at least 40, so the later reads at offsets 4 to 35 stay inside the
        // span.
        if (headerSize is not (InfoHeaderSize or 52 or 56 or 108 or 124) || bitmap.Length < headerSize)
            throw new InvalidDataException($"The bitmap header of {headerSize} bytes in {bitmap.Length} bytes is not supported.");

        // Example: a 40-byte header with code 3 at 32 bits and no colour count gives 14 + 40 + 12
        // + 0 = 66, while an 8-bit RGB one gives 14 + 40 + 0 + 1024 = 1078.
        long pixelsOffset = FileHeaderSize + headerSize + MasksSize(bitmap, headerSize) + PaletteSize(bitmap);
        if (pixelsOffset > FileHeaderSize + bitmap.Length)
            throw new InvalidDataException($"The bitmap pixels at {pixelsOffset} are beyond its {bitmap.Length} bytes.");
        // The bytes after the pixel offset are the space the rows have to fit into.
        if (!RowsFit(bitmap, FileHeaderSize + bitmap.Length - pixelsOffset))
            throw new InvalidDataException($"The bitmap rows do not fit into its {bitmap.Length} bytes.");

        byte[] file = new byte[FileHeaderSize + bitmap.Length];
        file[0] = (byte)'B';
        file[1] = (byte)'M';
        BinaryPrimitives.WriteInt32LittleEndian(file.AsSpan(2), file.Length);
        BinaryPrimitives.WriteInt32LittleEndian(file.AsSpan(10), (int)pixelsOffset);
        bitmap.CopyTo(file.AsSpan(FileHeaderSize));
        return ImmutableArray.Create(file);
    }

    private static int MasksSize(ReadOnlySpan<byte> dib, int headerSize)
    {
        // Only the 40-byte header is followed by separate masks; larger headers hold them inside
        // themselves.
        if (headerSize != InfoHeaderSize)
            return 0;

        return BinaryPrimitives.ReadInt32LittleEndian(dib.Slice(16)) switch
        {
            BitfieldsCompression => 12,
            AlphaBitfieldsCompression => 16,
            _ => 0,
        };
    }

    private static bool RowsFit(ReadOnlySpan<byte> dib, long pixelBytes)
    {
        // Other codes have no fixed row size, so they are not checked.
        if (BinaryPrimitives.ReadInt32LittleEndian(dib.Slice(16)) is not (RgbCompression or BitfieldsCompression or AlphaBitfieldsCompression))
            return true;

        int width = BinaryPrimitives.ReadInt32LittleEndian(dib.Slice(4));
        long height = Math.Abs((long)BinaryPrimitives.ReadInt32LittleEndian(dib.Slice(8)));
        // Rows are padded to a multiple of 4 bytes: a width of 3 at 24 bits gives (72 + 31) / 32 *
        // 4 = 12.
        long rowBytes = ((long)width * BinaryPrimitives.ReadUInt16LittleEndian(dib.Slice(14)) + 31L) / 32L * 4L;
        // Dividing rather than multiplying keeps the product from overflowing; a negative height
        // is made positive first, and zero height passes.
        return height == 0 || rowBytes <= pixelBytes / height;
    }

    private static long PaletteSize(ReadOnlySpan<byte> dib)
    {
        ushort bitCount = BinaryPrimitives.ReadUInt16LittleEndian(dib.Slice(14));
        uint colors = BinaryPrimitives.ReadUInt32LittleEndian(dib.Slice(32));
        // A zero colour count means the full palette for 1 to 8 bits, so 4 bits gives 16 entries,
        // or 64 bytes.
        int count = colors != 0 ? (int)colors : bitCount is >= 1 and <= 8 ? 1 << bitCount : 0;
        return (uint)count * 4L;
    }
}
