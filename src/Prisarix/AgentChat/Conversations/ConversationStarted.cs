using System;
using System.Text;
using System.Text.Json;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Conversations;

/// <summary>Identifies the conversation a journal file holds; it's the journal's first entry.</summary>
internal sealed record ConversationStarted : JournalEntry
{
    /// <summary>
    /// Type name stored with the entry; the serializer relies on it to recognize this entry as the
    /// first.
    /// </summary>
    internal const string TypeName = "conversation";

    /// <summary>Initializes the entry; all arguments are required.</summary>
    public ConversationStarted(Guid conversationId, string productId, string projectKey, DateTimeOffset created)
    {
        Guard.ThrowIf.Argument.IsNull(productId);
        Guard.ThrowIf.Argument.IsNull(projectKey);

        ConversationId = conversationId;
        ProductId = productId;
        ProjectKey = projectKey;
        Created = created;
    }

    /// <summary>The identifier of the conversation.</summary>
    public Guid ConversationId { get; }

    /// <summary>The product that was running when the conversation was started.</summary>
    private string ProductId { get; }

    /// <summary>The project key, so a conversation found elsewhere can be told apart.</summary>
    public string ProjectKey { get; }

    /// <summary>When the journal was created.</summary>
    public DateTimeOffset Created { get; }

    /// <inheritdoc />
    public override void Accept(IJournalEntryVisitor visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        visitor.Visit(this);
    }

    /// <inheritdoc />
    internal override string Type => TypeName;

    /// <inheritdoc />
    internal override int ModelLength => 0;

    /// <inheritdoc />
    internal override void WriteTranscript(StringBuilder text)
    {
        // Administrative only: there is nothing for a model to read.
    }

    /// <inheritdoc />
    internal override void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);

        writer.WriteString("conversationId", ConversationId);
        writer.WriteString("productId", ProductId);
        writer.WriteString("projectKey", ProjectKey);
        writer.WriteString("created", Created);
    }

    /// <inheritdoc />
    internal override void AddTo(ProjectionBuilder builder)
    {
        // The model is unaware of it.
    }

    /// <summary>
    /// Every field must be present; a missing one throws while the journal line is being parsed.
    /// </summary>
    internal static ConversationStarted ReadFrom(JsonElement element)
        => new(element.GetProperty("conversationId").GetGuid(),
               element.GetRequiredString("productId"), element.GetRequiredString("projectKey"),
               element.GetProperty("created").GetDateTimeOffset());
}
