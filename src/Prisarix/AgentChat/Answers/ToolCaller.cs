using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.Common.Guard;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// One place that delivers a product's tools: the call is repeated when the product is busy, and a call that cannot be
/// delivered becomes the same kind of result a call with wrong arguments does, with a text the language model can go
/// on with. Shutting the chat down is the one thing that is not turned into a result: it is the whole program going
/// down, not one turn of a conversation failing.
/// </summary>
internal sealed class ToolCaller
{
    private readonly IProductTools _tools;
    private readonly AnswerLimits _limits;
    private readonly ModelTexts _texts;
    private readonly ChatHost _host;

    public ToolCaller(IProductTools tools, AnswerLimits limits, ModelTexts texts, ChatHost host)
    {
        Guard.ThrowIf.Argument.IsNull(tools, nameof(tools));
        Guard.ThrowIf.Argument.IsNull(limits, nameof(limits));
        Guard.ThrowIf.Argument.IsNull(texts, nameof(texts));
        Guard.ThrowIf.Argument.IsNull(host, nameof(host));

        _tools = tools;
        _limits = limits;
        _texts = texts;
        _host = host;
    }

    /// <summary>
    /// Calls the product's tool, waiting and trying again while the product is busy. The first busy reply is logged.
    /// </summary>
    public async Task<ToolResult> CallAsync(ToolCall call, CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(call, nameof(call));

        // The first call is made outside the loop so the busy state is logged once, not on every
        // retry.
        var result = await CallProductAsync(call).ConfigureAwait(true);
        if (result.Kind == ToolResultKind.Busy)
        {
            _host.Log.Write($"Tool '{call.Name}' is busy, the call will be repeated: {result.Content}");
        }
        // There is no retry count: the loop ends only on a non-busy result or when the stop token
        // cancels the delay, which then throws.
        while (result.Kind == ToolResultKind.Busy)
        {
            // The delay uses the answer's stop token, so stopping an answer also ends the waiting
            // between retries.
            await _host.Clock.DelayAsync(_limits.BusyRetryDelay, stop).ConfigureAwait(true);
            result = await CallProductAsync(call).ConfigureAwait(true);
        }
        return result;
    }

    // The product is given only the shutdown token: only the chat going down is passed on as a cancellation.
    private async Task<ToolResult> CallProductAsync(ToolCall call)
    {
        try
        {
            // The answer's stop token is not passed, so a call already running in the product
            // finishes even when the answer is stopped.
            return await _tools.CallAsync(call, _host.Shutdown).ConfigureAwait(true);
        }
        catch (Exception exception) when (exception is not OperationCanceledException || !_host.Shutdown.IsCancellationRequested)
        {
            _host.Log.Write($"Tool '{call.Name}' failed: {exception}");
            return ToolResult.Error(_texts.ProductError);
        }
    }
}
