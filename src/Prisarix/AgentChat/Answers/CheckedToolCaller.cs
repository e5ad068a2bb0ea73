using System;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Runs one call the model asked for, with its product still in control.
/// </summary>
/// <remarks>
/// The call is checked against the product's current description before it runs, a tool's own
/// confirmation is requested first and is not repeated by a retry, and a call the product is
/// still preparing is run again instead of being answered as an error.
/// </remarks>
internal sealed class CheckedToolCaller {
    private readonly Toolbox _toolbox;
    private readonly AnswerLimits _limits;
    private readonly ModelTexts _texts;
    private readonly ChatHost _host;
    private readonly LoopGuard _guard;

    /// <summary>
    /// Creates a caller that enforces one answer's limits.
    /// </summary>
    public CheckedToolCaller(
        Toolbox toolbox,
        AnswerLimits limits,
        ModelTexts texts,
        ChatHost host) {
        ThrowIf.Argument.IsNull(toolbox, nameof(toolbox));
        ThrowIf.Argument.IsNull(limits, nameof(limits));
        ThrowIf.Argument.IsNull(texts, nameof(texts));
        ThrowIf.Argument.IsNull(host, nameof(host));
        _toolbox = toolbox;
        _limits = limits;
        _texts = texts;
        _host = host;
        _guard = new LoopGuard(limits, texts);
    }

    /// <summary>
    /// True once the model has used every call the answer limit allows.
    /// </summary>
    public bool IsCallLimitReached => _guard.IsCallLimitReached;

    /// <summary>
    /// Adds one limit's worth of calls when the model has asked for one work session's effort,
    /// so the limit counts that effort and not the answer as a whole.
    /// </summary>
    public void ExtendCallLimit() => _guard.ExtendCallLimit();

    /// <summary>
    /// Runs the call, or replaces it with an error text when one of the safeguards applies.
    /// </summary>
    public async Task<ToolResult> CallAsync(
        ToolUse toolUse,
        ToolCallContext context,
        Func<ToolConfirmation, CancellationToken, Task<bool>> confirm,
        CancellationToken stop) {
        ThrowIf.Argument.IsNull(toolUse, nameof(toolUse));
        ThrowIf.Argument.IsNull(context, nameof(context));
        ThrowIf.Argument.IsNull(confirm, nameof(confirm));
        // Admit counts every call, including those refused below for an unknown tool or bad JSON.
        string? refusal = _guard.Admit(toolUse);
        if (refusal is not null) {
            return ToolResult.Error(refusal);
        }
        if (_toolbox.Find(toolUse.Name) is null) {
            return ToolResult.Error(TextTemplate.Fill(_texts.UnknownTool, "tool", toolUse.Name));
        }
        if (!JsonText.IsObject(toolUse.Input)) {
            return ToolResult.Error(DescribeInvalidJson(toolUse.Input));
        }
        ToolCall call = new(toolUse.Name, toolUse.Input, context);
        bool isConfirmed = false;
        int attempt = 1;
        while (true) {
            // The description is fetched again on every attempt, since the product may withdraw or
            // change the tool while it was busy.
            ToolDescription? tool = await _toolbox.FindCurrentAsync(toolUse.Name).ConfigureAwait(true);
            stop.ThrowIfCancellationRequested();
            if (tool is null) {
                return ToolResult.Error(TextTemplate.Fill(_texts.ToolWithdrawn, "tool", toolUse.Name));
            }
            // Confirmation is asked at most once per call; a busy retry reuses the earlier
            // consent.
            if (tool.RequiresConfirmation && isConfirmed == false) {
                ToolConfirmation confirmation = new(tool, toolUse.Input);
                bool isPermitted = await confirm(confirmation, stop).ConfigureAwait(true);
                if (isPermitted == false) {
                    return ToolResult.Error(_texts.CallDenied);
                }
                stop.ThrowIfCancellationRequested();
                isConfirmed = true;
            }
            ToolResult result = await _toolbox.CallAsync(call, stop).ConfigureAwait(true);
            if (result.Kind != ToolResultKind.Busy) {
                // Only a final result reaches the failure count; busy attempts are neither counted
                // nor shown to the model.
                return _guard.Observe(toolUse, result);
            }
            // Only the first busy attempt is logged, so a long wait writes one line, not one per
            // retry.
            if (attempt == 1) {
                _host.Log.Write("Tool '" + call.Name + "' is busy, the call will be repeated: " + result.Content);
            }
            // The delay observes the token, so a stop during the wait ends the loop by throwing.
            await _host.Clock.DelayAsync(_limits.BusyRetryDelay, stop).ConfigureAwait(true);
            attempt++;
        }
    }

    /// <summary>
    /// Creates the error text returned to the model when the arguments are not a JSON object.
    /// </summary>
    private static string DescribeInvalidJson(string input) =>
        JsonText.Write(writer => {
            writer.WriteStartObject();
            // The rejected input is echoed under one fixed key so the model sees exactly what it
            // sent.
            writer.WriteString("INVALID_JSON", input);
            writer.WriteEndObject();
        });
}
