using System;
using System.Globalization;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Raised when an image contains more pixels than supported.</summary>
[Serializable]
internal sealed class ImageTooLargeException : Exception
{
    /// <summary>Creates the exception.</summary>
    /// <param name="pixels">The image size in pixels.</param>
    /// <param name="maxPixels">The maximum supported image size in pixels.</param>
    public ImageTooLargeException(long pixels, long maxPixels) :
        base(string.Format(CultureInfo.InvariantCulture, "The image has {0} pixels, more than {1}.", pixels, maxPixels))
    {
    }
}
