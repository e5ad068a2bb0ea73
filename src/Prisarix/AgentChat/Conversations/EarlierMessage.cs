using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Earlier text of the question that triggered a summary, shown to a model again through the
/// budget just like the summarized conversation.
/// </summary>
internal sealed record EarlierMessage
{
    /// <summary>Initializes the message.</summary>
    /// <param name="text">The question text; empty when the question consisted of attachments only.</param>
    /// <param name="omittedLength">How many characters of longer texts weren't shown.</param>
    /// <param name="attachments">The attachments of the question.</param>
    public EarlierMessage(string text, int omittedLength, ImmutableArray<Attachment> attachments)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // Zero means the text was shown whole; negative values are rejected.
        Guard.ThrowIf.Argument.OutOfRange(omittedLength, 0, int.MaxValue);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));

        Text = text;
        OmittedLength = omittedLength;
        Attachments = attachments;
    }

    /// <summary>The question text; empty when the question consisted of attachments only.</summary>
    public string Text { get; }

    /// <summary>How many characters of longer texts weren't shown.</summary>
    public int OmittedLength { get; }

    /// <summary>The attachments of the question.</summary>
    public ImmutableArray<Attachment> Attachments { get; }

    /// <summary>The length of the text together with the attachments' names and texts.</summary>
    public int ModelLength => Text.Length + Attachments.Sum(static attachment => attachment.Name.Length + attachment.Text.Length);

    /// <inheritdoc />
    public bool Equals(EarlierMessage? other)
        => other is not null
           && string.Equals(Text, other.Text, StringComparison.Ordinal)
           && OmittedLength == other.OmittedLength
           && Attachments.SequenceEqual(other.Attachments);

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(Text, OmittedLength, Attachments.Length);
}
