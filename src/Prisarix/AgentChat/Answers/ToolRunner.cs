namespace Prisarix.AgentChat.Answers;

using System;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;

/// <summary>
/// The tools of one request of an answer: the calls of the model make one tool at a time
/// in the order the model sent them.
/// </summary>
internal sealed class ToolRunner
{
    private readonly CheckedToolCaller _calls;
    private readonly IAnswerQuestions _questions;
    private readonly ResultTruncator _truncator;
    private readonly ModelTexts _texts;
    /// <summary>
    /// Counts calls across every request this runner handles, so the limit question gets the
    /// running total.
    /// </summary>
    private int _callNumber;

    public ToolRunner(CheckedToolCaller calls, IAnswerQuestions questions, ResultTruncator truncator, ModelTexts texts)
    {
        Guard.ThrowIf.Argument.IsNull(calls);
        Guard.ThrowIf.Argument.IsNull(questions);
        Guard.ThrowIf.Argument.IsNull(truncator);
        Guard.ThrowIf.Argument.IsNull(texts);

        _calls = calls;
        _questions = questions;
        _truncator = truncator;
        _texts = texts;
    }

    /// <summary>
    /// Runs the tools of the request of the <paramref name="reply"/> and records their results.
    /// </summary>
    /// <param name="conversation">The conversation the default answers are recorded in.</param>
    /// <param name="reply">The reply of the model whose tools are run.</param>
    /// <param name="stop">The signal asking to stop the answer.</param>
    /// <returns>Whether the request completed or was stopped.</returns>
    public async Task<ToolRunOutcome> RunAsync(Conversation conversation, AssistantMessageEntry reply, CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(reply);

        string? stopText = null;
        foreach (var toolUse in reply.Turn.ToolUses)
        {
            // The number is raised before the call, so the first call is one.
            var context = new ToolCallContext(conversation.Id, reply.Answer, ++_callNumber);
            ToolResult result;
            try
            {
                // Once a stop text is set it stays; every later tool of the reply gets the same
                // error without asking again.
                stopText ??= await DecideStopAsync(context.CallNumber - 1, stop).ConfigureAwait(true);

                // Each tool use still gets a result so the reply's tool uses all have matching
                // results in the conversation.
                result = stopText is null
                    ? await _calls.CallAsync(toolUse, context, _questions.ConfirmCallAsync, stop).ConfigureAwait(true)
                    : ToolResult.Error(stopText);
            }
            catch (OperationCanceledException) when (stop.IsCancellationRequested)
            {
                stopText = _texts.CallStopped;
                result = ToolResult.Error(stopText);
            }

            var failed = result.Kind == ToolResultKind.Error;
            await conversation.AppendAsync(new ToolResultEntry(
                reply.Answer, toolUse.Id, toolUse.Name, failed, result.Content, _truncator.Truncate(result.Content))
            {
                Images = result.Images,
            }).ConfigureAwait(true);
        }

        return stopText is null ? ToolRunOutcome.Completed : ToolRunOutcome.Stopped;
    }

    private async Task<string?> DecideStopAsync(int callCount, CancellationToken stop)
    {
        // A stop already asked for wins over the call limit, so the user is not asked about the
        // limit.
        if (stop.IsCancellationRequested)
        {
            return _texts.CallStopped;
        }

        if (!_calls.IsCallLimitReached)
        {
            return null;
        }

        // The count passed is the calls made before this one.
        if (!await _questions.ContinueAfterCallLimitAsync(callCount, stop).ConfigureAwait(true))
        {
            return _texts.CallLimitDeclined;
        }

        // The limit is not extended when the answer was stopped while the user was deciding.
        stop.ThrowIfCancellationRequested();
        _calls.ExtendCallLimit();
        return null;
    }
}
