using System.Collections.Immutable;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// The contents of the clipboard
/// </summary>
internal interface IClipboardReader
{
    bool HasFiles { get; }

    /// <summary>
    /// The pane's paste command is disabled while the clipboard holds text, even when one of these
    /// is also true.
    /// </summary>
    bool HasImage { get; }

    /// <summary>
    /// <see langword="true"/> if the clipboard has text
    /// </summary>
    bool ContainsText();

    /// <summary>
    /// The files that were copied to the clipboard.
    /// </summary>
    ImmutableArray<string> ReadFiles();

    /// <summary>
    /// The image that was copied or a screen capture.
    /// </summary>
    /// <param name="maxBytes">
    /// The byte size that a bitmap may be decoded to.
    /// </param>
    /// <exception cref="ClipboardImageTooLargeException">
    /// The image is larger than <paramref name="maxBytes"/>.
    /// </exception>
    /// <exception cref="Exception">
    /// The image could not be read.
    /// </exception>
    ImmutableArray<byte> ReadImage(long maxBytes);
}
