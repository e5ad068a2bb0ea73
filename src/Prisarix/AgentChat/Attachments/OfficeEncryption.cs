/*
 * Throws ProtectedFileException for a stream whose first eight bytes match the compound file
 * header, and puts the stream back at its starting position afterwards.
 */
using System;
using System.IO;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Detects the encryption used to protect an Office document.</summary>
internal static class OfficeEncryption
{
    internal static void ThrowIfEncrypted(Stream content)
    {
        ThrowIf.Argument.IsNull(content);

        long origin = content.Position;

        try
        {
            byte[] signature = new byte[Signature.Length];

            // Read may return fewer bytes than requested, so it repeats until the buffer is full.
            for (int offset = 0; offset < signature.Length;)
            {
                int read = content.Read(signature, offset, signature.Length - offset);

                // A stream shorter than the header passes, and the finally block still rewinds it.
                if (read == 0)
                    return;

                offset += read;
            }

            if (Signature.SequenceEqual(signature))
                throw new ProtectedFileException();
        }
        finally
        {
            // Rewinding lets the caller read from the same point, and it needs a seekable stream.
            content.Position = origin;
        }
    }

    /// <summary>Gets the compound file header shared by legacy and encrypted Office documents.</summary>
    private static ReadOnlySpan<byte> Signature =>
        new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
}
