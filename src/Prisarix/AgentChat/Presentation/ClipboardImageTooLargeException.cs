using System;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// The exception thrown when the image on the clipboard is larger than an attachment may be.
/// </summary>
internal sealed class ClipboardImageTooLargeException: Exception
{
    /// <summary>
    /// Creates the exception from the size of the image and the limit it exceeds.
    /// </summary>
    /// <param name="length">The size of the image in bytes.</param>
    /// <param name="maxBytes">The largest size allowed in bytes.</param>
    public ClipboardImageTooLargeException(ulong length, long maxBytes)
        : base(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                             "The clipboard image takes {0} bytes, more than {1}.", length, maxBytes))
    {
    }
}
