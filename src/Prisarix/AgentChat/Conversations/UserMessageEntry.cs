/*
 * Holds a user's message and its file attachments as a journal entry and converts it into each
 * form the conversation needs: a character length for budgeting, images for the model, a past
 * message, transcript text, a projection question and a JSON object that ReadFrom can rebuild.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Text.Json;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Search;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Represents a user's message.
/// </summary>
internal sealed record UserMessageEntry : JournalEntry
{
    /// <summary>
    /// Used as the entry's Type value.
    /// </summary>
    internal const string TypeName = "user";

    /// <summary>
    /// Initializes a new instance of the <see cref="UserMessageEntry"/> class.
    /// </summary>
    /// <param name="answer">An answer index.</param>
    /// <param name="text">A text.</param>
    /// <param name="attachments">Attachments extracted from files.</param>
    /// <exception cref="ArgumentNullException"><paramref name="text"/> is null.</exception>
    public UserMessageEntry(int answer, string text, ImmutableArray<Attachment> attachments)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // A default array is rejected because nearly every member below enumerates Attachments.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));
        Answer = answer;
        Text = text;
        Attachments = attachments;
    }

    /// <summary>
    /// Gets the answer index.
    /// </summary>
    public int Answer { get; }

    /// <summary>
    /// Gets the text.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Gets the attachments extracted from files.
    /// </summary>
    public ImmutableArray<Attachment> Attachments { get; }

    #region JournalEntry

    /// <inheritdoc/>
    public override void Accept(IJournalEntryVisitor visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        visitor.Visit(this);
    }

    #endregion

    #region IEquatable<UserMessageEntry>

    /// <inheritdoc/>
    /// <remarks>
    /// Determines equality of <see cref="Answer"/>, <see cref="Text"/>, ordinally and <see cref="Attachments"/>.
    /// </remarks>
    public bool Equals(UserMessageEntry? other)
    {
        // Attachments are compared element by element with Attachment's own equality.
        return other != null &&
            Answer == other.Answer &&
            string.Equals(Text, other.Text, StringComparison.Ordinal) &&
            Attachments.SequenceEqual(other.Attachments);
    }

    #endregion

    #region object

    /// <inheritdoc/>
    /// <remarks>
    /// Computes hash code value from <see cref="Answer"/>, <see cref="Text"/> and number of <see cref="Attachments"/>.
    /// </remarks>
    public override int GetHashCode()
        => HashCode.Combine(Answer, Text, Attachments.Length);

    #endregion

    #region JournalEntry

    internal override string Type
        => TypeName;

    /// <summary>
    /// Counts characters of the text plus each attachment's name and text, without images; for
    /// example, text of 10 characters with one attachment named with 8 characters and holding 100
    /// gives 118.
    /// </summary>
    internal override int ModelLength
        => Text.Length + Attachments.Sum(attachment => attachment.Name.Length + attachment.Text.Length);

    /// <summary>
    /// Images from all attachments are flattened in attachment order.
    /// </summary>
    internal override ImmutableArray<ChatImage> ModelImages
        => Attachments.SelectMany(attachment => attachment.Images).ToImmutableArray();

    internal override PastMessage ToPastMessage()
        => PastMessage.User(Text, Attachments.Select(attachment => attachment.Name).ToImmutableArray());

    internal override void WriteTranscript(StringBuilder transcript)
    {
        Guard.ThrowIf.Argument.IsNull(transcript);
        foreach (var attachment in Attachments)
        {
            // Attachment lines come before the user's line, and an attachment that has both text
            // and images produces both lines.
            if (attachment.Text.Length > 0)
                transcript.Append("User attached ").Append(attachment.Name).Append(":\n").Append(attachment.Text).Append("\n\n");
            if (!attachment.Images.IsEmpty)
                transcript.Append("User attached image ").Append(attachment.Name).Append(".\n\n");
        }
        // Whitespace-only text is left out, so a message made only of attachments writes only
        // attachment lines.
        if (!string.IsNullOrWhiteSpace(Text))
            transcript.Append("User: ").Append(Text).Append("\n\n");
    }

    internal override void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        writer.WriteNumber("answer", Answer);
        writer.WriteString("text", Text);
        // The attachments key is omitted when the list is empty, and ReadFrom treats a missing key
        // as empty, so the round trip holds.
        if (Attachments.IsEmpty)
            return;
        writer.WriteStartArray("attachments");
        foreach (var attachment in Attachments)
            attachment.WriteTo(writer);
        writer.WriteEndArray();
    }

    internal override void AddTo(ProjectionBuilder builder)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        builder.AddQuestion(Text, Attachments);
    }

    internal static UserMessageEntry ReadFrom(JsonElement element)
    {
        // A present attachments value must be a JSON array, otherwise EnumerateArray throws
        // InvalidOperationException.
        var attachments = element.TryGetProperty("attachments", out JsonElement item)
            ? item.EnumerateArray().Select(Attachment.ReadFrom).ToImmutableArray()
            : ImmutableArray<Attachment>.Empty;
        // A missing answer property makes GetProperty throw KeyNotFoundException.
        return new(
            element.GetProperty("answer").GetInt32(),
            element.GetRequiredString("text"),
            attachments);
    }

    #endregion
}
