using System.Collections.Generic;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The room the latest images get in the image area of the model input: as
/// many as fit under the image-count and byte-size caps, from the most recent
/// back (DesignDecisions.md §6.6.10).
/// </summary>
internal sealed record ImageBudget
{
    private readonly int _maxImages;
    private readonly long _maxBytes;

    /// <summary>
    /// Initializes a budget.
    /// </summary>
    /// <param name="maxImages">The cap on the number of images, positive.</param>
    /// <param name="maxBytes">The cap on the images' total size, in bytes, positive.</param>
    public ImageBudget(int maxImages, long maxBytes)
    {
        // A cap of zero is rejected. Because the newest image is always kept, a zero cap could
        // never be met anyway.
        Guard.ThrowIf.Argument.NegativeOrZero(maxImages, nameof(maxImages));
        Guard.ThrowIf.Argument.NegativeOrZero(maxBytes, nameof(maxBytes));

        _maxImages = maxImages;
        _maxBytes = maxBytes;
    }

    /// <summary>
    /// Gets the index of the first of the images that fit the budget — those
    /// from it to the end, in a contiguous run.
    /// </summary>
    /// <param name="images">The images of a turn, in ascending order of their message's time.</param>
    /// <returns>
    /// The index of the first image that fits, <c>0</c> when all of them fit;
    /// the last image always fits.
    /// </returns>
    public int FirstSent(IReadOnlyList<ChatImage> images)
    {
        Guard.ThrowIf.Argument.IsNull(images, nameof(images));

        // Starts past the end and moves back one image at a time, so the kept images always form
        // one run that ends at the newest.
        int firstSent = images.Count;
        long size = 0;
        while (firstSent > 0)
        {
            int byteLength = images[firstSent - 1].Data.Length;
            // The newest image always fits, whatever its size: the cut is a
            // single image, and the turn is built from what was submitted.
            if (firstSent < images.Count && (images.Count - firstSent == _maxImages || size + byteLength > _maxBytes))
            {
                break;
            }
            firstSent--;
            // The size is a long, so adding many large byte lengths cannot overflow before it is
            // compared with the cap.
            size += byteLength;
        }
        return firstSent;
    }
}
