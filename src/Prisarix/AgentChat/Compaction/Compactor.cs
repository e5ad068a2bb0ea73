/*
 * Decides before each model request whether to summarize the earlier part of a conversation in the
 * background, and appends the finished summary or a failure notice to that conversation. At most
 * one summary runs at a time, held in _summary and tied to one conversation; it is retired
 * (cancelled and disposed) when a different conversation arrives, when its result is appended, or
 * when the compactor is disposed. Both public methods first drop another conversation's summary,
 * then append any finished one, and only then start a new one. BeforeRequestAsync gates this on
 * the estimated fill, while CompactNowAsync always starts a summary and waits for it.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Implements <see cref="IContextCompactor"/>.
/// </summary>
internal sealed class Compactor : Disposable, IContextCompactor
{
    #region RunningSummary

    /// <summary>
    /// Starts summarizing as soon as it is constructed; Entry resolves to null on cancellation or
    /// failure instead of faulting.
    /// </summary>
    private sealed class RunningSummary : Disposable
    {
        private readonly CancellationTokenSource _cancellation;

        public RunningSummary(
            Func<Conversation, Summarizer> createSummarizer, Conversation conversation, int tailStart, IChatLog log)
        {
            Guard.ThrowIf.Argument.IsNull(createSummarizer);
            Guard.ThrowIf.Argument.IsNull(conversation);
            Guard.ThrowIf.Argument.IsNull(log);
            _cancellation = new();
            Conversation = conversation;
            // Conversation and _cancellation must be set before this call, because SummarizeAsync
            // reads both before its first await.
            Entry = SummarizeAsync(createSummarizer, tailStart, log);
        }

        public Conversation Conversation { get; }

        public Task<SummaryEntry?> Entry { get; }

        /// <summary>
        /// Stays empty unless the summarizer threw something other than a cancellation from this
        /// summary's own token.
        /// </summary>
        public string Failure { get; private set; } = "";

        #region Disposable

        protected override void FreeManagedResources()
        {
            // Cancelling before disposing lets a summarizer that is still running observe the
            // token and end with null.
            _cancellation.Cancel();
            _cancellation.Dispose();
        }

        #endregion

        private async Task<SummaryEntry?> SummarizeAsync(
            Func<Conversation, Summarizer> createSummarizer, int tailStart, IChatLog log)
        {
            CancellationToken cancellationToken = _cancellation.Token;
            try
            {
                var entry = await createSummarizer(Conversation)
                    .SummarizeAsync(Conversation, tailStart, cancellationToken).ConfigureAwait(true);

                return entry;
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Only a cancellation from this summary's own token counts as cancelled; an
                // OperationCanceledException from anywhere else falls to the general catch and is
                // recorded in Failure.
                log.Write("The summary was cancelled.");
                return null;
            }
            catch (Exception ex)
            {
                log.Write($"The summary failed: {ex}");
                Failure = ex.Message;
                return null;
            }
        }
    }

    #endregion

    private readonly Func<Conversation, Summarizer> _createSummarizer;
    private readonly IChatLog _log;

    /// <summary>
    /// The single slot for a running summary; null when none is running.
    /// </summary>
    private RunningSummary? _summary;
    /// <summary>
    /// Holds the conversation and answer index of the last failed summary, so BeforeRequestAsync
    /// does not retry within the same answer.
    /// </summary>
    private (Conversation Conversation, int Answer)? _failure;

    public Compactor(Func<Conversation, Summarizer> createSummarizer, IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(createSummarizer);
        Guard.ThrowIf.Argument.IsNull(log);
        _createSummarizer = createSummarizer;
        _log = log;
    }

    #region IContextCompactor

    /// <inheritdoc/>
    public async Task BeforeRequestAsync(
        Conversation conversation,
        string system,
        ImmutableArray<ToolDescription> tools,
        CompactionBudget budget,
        CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(system);
        Guard.ThrowIf.Argument.IsNull(budget);
        DropSummaryOfOtherConversation(conversation);
        await AppendFinishedSummaryAsync(conversation).ConfigureAwait(true);
        CompactionOptions options = budget.Options;
        int fill = ContextMeter.EstimateFill(conversation, ContextMeter.FixedLength(system, tools), budget);
        // With a window of 100000 tokens and PrepareShare 0.7, any fill under 70000 returns
        // without starting anything.
        if (fill < options.PrepareShare * budget.ContextWindow || HasFailedInThisAnswer(conversation))
            return;
        StartSummary(conversation, budget);
        // With WaitShare 0.9, a fill of 90000 or more blocks the request until the summary ends or
        // stop is cancelled.
        if (fill >= options.WaitShare * budget.ContextWindow)
            await WaitForSummaryAsync(conversation, stop).ConfigureAwait(true);
    }

    /// <inheritdoc/>
    public async Task CompactNowAsync(
        Conversation conversation, CompactionBudget budget, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(budget);
        DropSummaryOfOtherConversation(conversation);
        await AppendFinishedSummaryAsync(conversation).ConfigureAwait(true);
        // Skips both the fill threshold and the same-answer failure check used by
        // BeforeRequestAsync.
        StartSummary(conversation, budget);
        await WaitForSummaryAsync(conversation, cancellationToken).ConfigureAwait(true);
    }

    #endregion

    #region Disposable

    protected override void FreeManagedResources()
    {
        RetireSummary();
    }

    #endregion

    private bool HasFailedInThisAnswer(Conversation conversation)
    {
        return _failure is (Conversation otherConversation, int answer) &&
            otherConversation == conversation &&
            answer == conversation.LastAnswer;
    }

    private void DropSummaryOfOtherConversation(Conversation conversation)
    {
        if (_summary != null && _summary.Conversation != conversation)
            RetireSummary();
    }

    private async Task AppendFinishedSummaryAsync(Conversation conversation)
    {
        // A summary that is still running stays in the slot for a later call.
        if (_summary is not { Entry: { IsCompleted: true } } summary)
            return;
        // The slot is freed before the append is awaited, and Result does not block because the
        // task has already completed.
        RetireSummary();
        var summaryEntry = summary.Entry.Result;
        if (summaryEntry != null)
        {
            await conversation.AppendAsync(summaryEntry).ConfigureAwait(true);
            return;
        }
        // A null entry is recorded as a failure of the current answer, which suppresses automatic
        // retries until LastAnswer changes.
        _failure = (conversation, conversation.LastAnswer);
        await conversation.AppendAsync(new NoticeEntry(
            conversation.LastAnswer, NoticeKind.SummaryFailed, "", summary.Failure)).ConfigureAwait(true);
    }

    private void StartSummary(Conversation conversation, CompactionBudget budget)
    {
        // A running summary is reused, even if the budget has changed since it started.
        if (_summary != null)
            return;
        CompactionOptions options = budget.Options;
        // The tail budget is in tokens, for example 0.25 × 100000 = 25000; if no tail start is
        // found, no summary starts.
        int? tailStart = TailSelector.FindTailStart(
            conversation, (int)(options.TailShare * budget.ContextWindow), options.CharactersPerToken);
        if (tailStart is int start)
            _summary = new(_createSummarizer, conversation, start, _log);
    }

    private async Task WaitForSummaryAsync(Conversation conversation, CancellationToken cancellationToken)
    {
        RunningSummary? summary = _summary;
        if (summary == null)
            return;
        // Cancellation makes WaitAsync throw, while the summary itself keeps running.
        await summary.Entry.WaitAsync(cancellationToken).ConfigureAwait(true);
        // Another call may have retired or appended this summary during the await, and appending
        // it again would duplicate the entry.
        if (_summary == summary)
            await AppendFinishedSummaryAsync(conversation).ConfigureAwait(true);
    }

    private void RetireSummary()
    {
        RunningSummary? summary = _summary;
        // The field is cleared before disposal, so any call made during disposal sees no summary.
        _summary = null;
        if (summary == null)
            return;
        summary.Dispose();
    }
}
