using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Finds where the fresh tail of a conversation starts.
/// </summary>
internal static class TailSelector
{
    /// <summary>
    /// Finds the start of the fresh tail.
    /// </summary>
    /// <param name="conversation">The conversation.</param>
    /// <param name="tailTokens">The number of tokens that the fresh tail covers.</param>
    /// <param name="charactersPerToken">The number of characters per token.</param>
    /// <returns>The index of an entry, or <see langword="null"/> if there is nothing that could be summarized.</returns>
    /// <remarks>
    /// <para>
    /// The tail starts at the oldest user turn after the newest summary from which the rest of the conversation fits
    /// the tail tokens. If no such turn fits, the tail starts at the newest user turn.
    /// </para>
    /// <para>
    /// <see langword="null"/> is returned if there are fewer than two user turns after the newest summary, or if the
    /// tail would start at the oldest of them.
    /// </para>
    /// </remarks>
    public static int? FindTailStart(Conversation conversation, int tailTokens, double charactersPerToken)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);

        var entries = conversation.Entries;
        var summary = entries.OfType<SummaryEntry>().LastOrDefault();
        var first = summary == null ? 0 : summary.CoversThrough + 1;

        var turns = ImmutableArray.ToImmutableArray(Enumerable
            .Range(first, entries.Length - first)
            .Where(index => entries[index] is UserMessageEntry));

        // With fewer than two user turns there is no earlier turn to summarize while keeping one
        // whole turn as the tail.
        if (turns.Length < 2)
        {
            return null;
        }

        // The first turn whose remainder fits is the oldest, so the tail keeps as much as fits; if
        // none fits, the newest user turn is taken anyway.
        var found = turns.FirstOrDefault(
            index => ContextMeter.EstimateTokens(entries.Skip(index), charactersPerToken) <= tailTokens,
            turns[turns.Length - 1]);

        // A tail that starts at the oldest turn would leave nothing to summarize.
        return found > turns[0] ? found : null;
    }
}
