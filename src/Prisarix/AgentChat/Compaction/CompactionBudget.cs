using System;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Carries the budget used for the summary related tasks.
/// </summary>
internal sealed record CompactionBudget
{
    private readonly CompactionOptions _options;
    private readonly int _contextWindow;
        
    /// <summary>
    /// Initializes a new instance of the <see cref="CompactionBudget"/> class.
    /// </summary>
    /// <param name="options">Options for the summaries.</param>
    /// <param name="contextWindow">
    /// A context window in tokens of the model that will receive the summaries.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="options"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="contextWindow"/> is zero or negative.
    /// </exception>
    public CompactionBudget(CompactionOptions options, int contextWindow)
    {
        Guard.ThrowIf.Argument.IsNull(options);
        Guard.ThrowIf.Argument.NegativeOrZero(contextWindow);
        _options = options;
        _contextWindow = contextWindow;
    }

    /// <summary>
    /// Gets options for the summaries.
    /// </summary>
    public CompactionOptions Options => _options;

    /// <summary>
    /// Gets a context window in tokens of the model that will receive the summaries.
    /// </summary>
    public int ContextWindow => _contextWindow;
    
    /// <summary>
    /// Calculates the budget for a summary of the earlier conversation.
    /// </summary>
    /// <param name="fixedLength">
    /// Length in characters of the part of the conversation that can not be compacted.
    /// </param>
    /// <param name="summaryLength">Length in characters of the summary.</param>
    /// <returns>A new <see cref="EarlierMessagesBudget"/> object.</returns>
    internal EarlierMessagesBudget FindEarlierMessagesBudget(int fixedLength, int summaryLength)
    {
        // Converts the token window into characters so it can be compared with the character
        // lengths passed in; for example 8000 tokens at 4 characters per token gives 32000.
        double size = ContextWindow * Options.CharactersPerToken;
        double byShare = Options.EarlierMessagesShare * size;
        // Space left for earlier messages below the prepare threshold once the tail, the
        // uncompactable part and the current summary are taken out; this can go negative.
        double byContextWindow = (Options.PrepareShare - Options.TailShare) * size - fixedLength - summaryLength;
        // Halving leaves room for the new summary alongside the messages it replaces. With a
        // 32000-character size, 0.8 prepare, 0.3 tail, 0.25 earlier share and 6000 fixed plus
        // summary: byShare 8000, byContextWindow 10000, halved to 5000, so the budget is 5000.
        double messageBudget = Math.Min(byShare, byContextWindow / 2.0);
        // A negative result clamps to 0, meaning nothing earlier fits; the upper clamp keeps the
        // cast to int from overflowing on a huge window.
        int clampedMessageBudget = (int)Math.Clamp(messageBudget, 0.0, int.MaxValue);
        // Continuing the example, an EarlierRepliesShare of 0.4 lets 2000 of the 5000 characters
        // be replies.
        return new(clampedMessageBudget, (int)(clampedMessageBudget * Options.EarlierRepliesShare));
    }
}
