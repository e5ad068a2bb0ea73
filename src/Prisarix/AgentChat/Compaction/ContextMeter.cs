using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Estimates the sizes of requests.
/// </summary>
internal static class ContextMeter
{
    /// <summary>
    /// Gets the length of parts of the request that are not the conversation.
    /// </summary>
    /// <param name="system">The prompt.</param>
    /// <param name="tools">The tools of the request.</param>
    /// <returns>The length of the prompt, the tool names, their descriptions, and their schemas.</returns>
    public static int FixedLength(string system, ImmutableArray<ToolDescription> tools)
    {
        Guard.ThrowIf.Argument.IsNull(system);

        // Each tool counts its name, description and input schema, so an empty tool list leaves
        // only the system prompt's length.
        return system.Length + tools.Sum(tool => tool.Name.Length + tool.Description.Length + tool.InputSchema.Length);
    }

    /// <summary>
    /// Estimates the number of tokens of some text by its length.
    /// </summary>
    /// <param name="length">The length of the text.</param>
    /// <param name="charactersPerToken">The number of characters per token.</param>
    /// <returns>The estimated number of tokens, rounded up.</returns>
    public static int EstimateTokens(int length, double charactersPerToken) =>
        (int)Math.Ceiling(length / charactersPerToken);

    /// <summary>
    /// Estimates the number of tokens of entries by their lengths.
    /// </summary>
    /// <param name="entries">The entries.</param>
    /// <param name="charactersPerToken">The number of characters per token.</param>
    /// <returns>The estimated number of tokens.</returns>
    public static int EstimateTokens(IEnumerable<JournalEntry> entries, double charactersPerToken)
    {
        Guard.ThrowIf.Argument.IsNull(entries);

        // The entries are listed once, so that the two sums below do not enumerate a lazy source
        // twice.
        var found = entries.ToList();
        return EstimateTokens(found.Sum(entry => entry.ModelLength), charactersPerToken)
            + found.Sum(entry => entry.ImageTokens);
    }

    /// <summary>
    /// Estimates the size of the conversation within the reserved context.
    /// </summary>
    /// <param name="conversation">The conversation.</param>
    /// <param name="fixedLength">The length of the parts of the request that are not the conversation.</param>
    /// <param name="budget">The budget that sets the space taken by the earlier found messages.</param>
    /// <returns>The estimated number of input tokens, measured or estimated.</returns>
    /// <remarks>
    /// <para>
    /// The latest reported input after the newest summary measures the request, and the entries after it are
    /// estimated from their lengths. Without such a report, the summary, the selected earlier messages and the
    /// entries after the summary are estimated from their lengths.
    /// </para>
    /// </remarks>
    public static int EstimateFill(Conversation conversation, int fixedLength, CompactionBudget budget)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(budget);

        var charactersPerToken = budget.Options.CharactersPerToken;
        var entries = conversation.Entries;
        var summary = entries.OfType<SummaryEntry>().LastOrDefault();
        // With no summary, the index is -1, so skipping index + 1 starts at the first entry.
        var skip = summary == null ? -1 : entries.LastIndexOf(summary);

        // The latest reported usage measures the input and the output up to it, and the entries after it are
        // estimated from their lengths.
        var usage = entries
            .Skip(skip + 1)
            .OfType<UsageEntry>()
            .LastOrDefault(entry => entry.Usage.TotalInputTokens > 0);

        if (usage != null)
        {
            var during = entries.Skip(entries.LastIndexOf(usage) + 1);
            // The reported input already holds the whole request up to that answer, and its output
            // tokens join the history, so only the entries after that report are estimated from
            // their lengths.
            return usage.Usage.TotalInputTokens + usage.Usage.OutputTokens + EstimateTokens(during, charactersPerToken);
        }

        var tail = conversation.SelectEarlierMessages(FindEarlierMessagesBudget(conversation, fixedLength, budget));
        // The entries after what the summary covers are sent whole; with no summary this is every
        // entry.
        var over = entries.Skip(summary == null ? 0 : summary.CoversThrough + 1).ToList();
        return EstimateTokens(
                fixedLength + (summary?.Text.Length ?? 0) + tail.Sum(entry => entry.ModelLength)
                    + over.Sum(entry => entry.ModelLength),
                charactersPerToken)
            + over.Sum(entry => entry.ImageTokens);
    }

    /// <summary>
    /// Finds the budget that the earlier found messages get.
    /// </summary>
    /// <param name="conversation">The conversation.</param>
    /// <param name="fixedLength">The length of the parts of the request that are not the turns.</param>
    /// <param name="budget">The budget of the request.</param>
    /// <returns>
    /// The budget that is left for the earlier messages, or <see cref="EarlierMessagesBudget.None"/> if there is
    /// no summary.
    /// </returns>
    public static EarlierMessagesBudget FindEarlierMessagesBudget(
        Conversation conversation,
        int fixedLength,
        CompactionBudget budget)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(budget);

        var summary = conversation.Entries.OfType<SummaryEntry>().LastOrDefault();
        // Without a summary no earlier messages are sent beside it, so they get no budget.
        return summary == null
            ? EarlierMessagesBudget.None
            : budget.FindEarlierMessagesBudget(fixedLength, summary.Text.Length);
    }
}
