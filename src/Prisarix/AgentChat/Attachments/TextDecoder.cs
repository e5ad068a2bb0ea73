using System;
using System.IO;
using System.Text;

using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Converts document bytes into text using the encoding that signals the format of a document.</summary>
internal static class TextDecoder
{
    /// <summary>UTF-8 encoding that raises an exception on invalid bytes instead of substituting them.</summary>
    private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);

    /// <summary>Decodes a document as UTF-8, falling back to Windows-1251.</summary>
    /// <param name="bytes">The content of the document.</param>
    public static string Decode(byte[] bytes)
    {
        ThrowIf.Argument.IsNull(bytes);

        // A byte order mark switches to its encoding; without one, bytes must be strict UTF-8.
        using (StreamReader reader = new StreamReader(new MemoryStream(bytes), StrictUtf8, detectEncodingFromByteOrderMarks: true))
        {
            try
            {
                // The final chunk is decoded at EOF, so unfinished multi-byte UTF-8 fails too.
                return reader.ReadToEnd();
            }
            catch (DecoderFallbackException)
            {
                // Any invalid UTF-8 sends the whole document through code page 1251, which maps
                // every byte, so this fallback can't fail on content.
                return (CodePagesEncodingProvider.Instance.GetEncoding(1251) ??
                    throw new InvalidOperationException("Code page 1251 is not available.")).GetString(bytes);
            }
        }
    }
}
