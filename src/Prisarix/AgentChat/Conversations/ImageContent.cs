namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The image content a user message carries.
/// </summary>
internal sealed record ImageContent : UserContent
{
    /// <summary>
    /// Initializes a content out of a <paramref name="image"/>.
    /// </summary>
    public ImageContent(ChatImage image)
    {
        // A content always holds an image, so visitors can read Image without checking it for
        // null.
        Guard.ThrowIf.Argument.IsNull(image, nameof(image));

        Image = image;
    }

    /// <inheritdoc />
    internal override void Accept(IUserContentVisitor visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor, nameof(visitor));

        // Dispatches on the exact content type, so the visitor takes the image branch without a
        // type test.
        visitor.Visit(this);
    }

    /// <summary>
    /// Gets the attached image.
    /// </summary>
    public ChatImage Image { get; }
}
