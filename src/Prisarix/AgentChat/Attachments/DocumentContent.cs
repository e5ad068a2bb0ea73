using System.Collections.Immutable;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Text and images extracted from one document
/// </summary>
internal sealed class DocumentContent
{
    /// <summary>
    /// Creates a document content
    /// </summary>
    public DocumentContent(string text, int omittedLength, ImmutableArray<DocumentImage> images)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // A default array is refused, so Images is never default; an empty array means no usable
        // pictures.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!images.IsDefault, nameof(images));
        Text = text;
        OmittedLength = omittedLength;
        Images = images;
    }

    /// <summary>
    /// The inserted text, where every usable picture is replaced by its mark
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// The length of the text dropped because the insertion reached the limit
    /// </summary>
    public int OmittedLength { get; }

    /// <summary>
    /// Usable pictures, in the order of their numbers
    /// </summary>
    public ImmutableArray<DocumentImage> Images { get; }
}
