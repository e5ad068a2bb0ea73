using System.Text.Json;

namespace Prisarix.AgentChat.Search;

/// <summary>
/// One result of a search: an earlier conversation and the message of it that the search matched, with how
/// much of the query the message matched — what the assistant is shown, best result first, for deciding
/// which conversation to open.
/// </summary>
internal sealed record SearchHit
{
    /// <inheritdoc cref="SearchHit" />
    /// <param name="conversation">The conversation; not <c>null</c>.</param>
    /// <param name="position">The index of the matched message in <paramref name="conversation"/>.Messages.</param>
    /// <param name="wordCount">How many of the query's words the message matched.</param>
    /// <param name="snippet">The part of the message to give back; not <c>null</c>.</param>
    public SearchHit(PastConversation conversation, int position, int wordCount, string snippet)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(snippet);

        Conversation = conversation;
        Position = position;
        WordCount = wordCount;
        Snippet = snippet;
    }

    /// <summary>The conversation.</summary>
    public PastConversation Conversation { get; }

    /// <summary>The index of the matched message in <see cref="Conversation"/>.Messages.</summary>
    private int Position { get; }

    /// <summary>How many of the query's words the message matched.</summary>
    public int WordCount { get; }

    /// <summary>The part of the message to give back; not <c>null</c>.</summary>
    public string Snippet { get; }

    /// <summary>
    /// Writes this hit as an object: its conversation's header and the matched message, with
    /// <see cref="Snippet"/> as its text.
    /// </summary>
    /// <param name="writer">An object a property can be written into; not <c>null</c>.</param>
    public void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);

        writer.WriteStartObject();
        Conversation.WriteHeaderTo(writer);
        // Position is not checked here; it must index Conversation.Messages or this throws.
        Conversation.Messages[Position].WriteTo(writer, Snippet);
        writer.WriteEndObject();
    }
}
