using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Produces the summary of the earlier found messages of a conversation.
/// </summary>
/// <remarks>
/// <para>
/// The summary is produced through one single, toolless turn. The configured instructions are its system prompt,
/// and the material is the previous summary and then the earlier messages of the conversation, written as a
/// transcript inside a conversation tag.
/// </para>
/// </remarks>
internal sealed class Summarizer
{
    private readonly IModelClient _client;
    private readonly ModelId _model;
    private readonly string _instructions;

    /// <summary>
    /// Initializes a new summarizer.
    /// </summary>
    /// <param name="client">The client of the summarizing model.</param>
    /// <param name="model">The summarizing model.</param>
    /// <param name="instructions">The configured summary instructions.</param>
    public Summarizer(IModelClient client, ModelId model, string instructions)
    {
        Guard.ThrowIf.Argument.IsNull(client);
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(instructions);

        _client = client;
        _model = model;
        _instructions = instructions;
    }

    /// <summary>
    /// Produces the summary of the conversation.
    /// </summary>
    /// <param name="conversation">The conversation whose earlier found messages are summarized.</param>
    /// <param name="tailStart">The index of the entry that the fresh tail starts with, exclusive end of the new boundary.</param>
    /// <param name="cancellationToken">The token that stops the summarizing request.</param>
    /// <returns>The summary entry.</returns>
    public async Task<SummaryEntry> SummarizeAsync(
        Conversation conversation,
        int tailStart,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);

        var message = new UserMessage(WriteMessage(conversation, tailStart));
        var turn = new ModelRequest(
            _instructions,
            ImmutableArray<ToolDescription>.Empty,
            ImmutableArray.Create<ChatMessage>(message))
        {
            Conversation = conversation.Id,
        };

        var sink = new ReplySink();
        await foreach (var @event in _client.StreamAsync(turn, cancellationToken).ConfigureAwait(false))
        {
            @event.ApplyTo(sink);
        }

        var reply = sink.Reply;
        // No reply, a refusal or blank text all count as no summary, so an empty summary never
        // replaces the earlier messages.
        if (reply == null || reply.StopReason == StopReason.Refusal || string.IsNullOrWhiteSpace(reply.Turn.Text))
        {
            throw new ModelProviderException("The summary model returned no summary.");
        }

        // The summary covers every entry before the tail start, so the tail's first entry is the
        // first one sent whole.
        return new SummaryEntry(tailStart - 1, reply.Turn.Text, _model);
    }

    private static string WriteMessage(Conversation conversation, int tailStart)
    {
        var previous = conversation.Entries.OfType<SummaryEntry>().LastOrDefault();
        // Only entries after those the previous summary covers are transcribed, since the previous
        // summary already stands for the rest.
        var first = previous == null ? 0 : previous.CoversThrough + 1;

        var builder = new StringBuilder();
        if (previous != null)
        {
            // The previous summary comes first, so that the new one folds it in rather than losing
            // what it covered.
            builder.Append("<previous_summary>\n").Append(previous.Text).Append("\n</previous_summary>\n\n");
        }

        builder.Append("<conversation>\n");
        foreach (var entry in conversation.Entries.Skip(first).Take(tailStart - first))
        {
            entry.WriteTranscript(builder);
        }

        return builder.Append("</conversation>").ToString();
    }

    /// <summary>
    /// Collects the reply of the summarizing turn.
    /// </summary>
    private sealed class ReplySink : IModelEventSink
    {
        /// <summary>
        /// Gets the reply, or <see langword="null"/> if the provider ended before its completion.
        /// </summary>
        public ModelReply? Reply { get; private set; }

        /// <inheritdoc />
        public void OnTextDelta(string text)
        {
            // The text is taken from the whole reply, not from its parts.
        }

        /// <inheritdoc />
        public void OnThinkingDelta(string thinking)
        {
            // The thoughts of the summarizing turn are not shown.
        }

        /// <inheritdoc />
        public void OnReply(ModelReply reply)
        {
            Guard.ThrowIf.Argument.IsNull(reply);
            Reply = reply;
        }

        /// <inheritdoc />
        public void OnRetry(int attempt, int of)
        {
            // The last reply collected is used.
        }
    }
}
