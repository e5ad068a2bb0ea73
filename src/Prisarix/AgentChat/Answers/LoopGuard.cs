using System.Globalization;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Counts the tool calls one answer makes and stops an answer that goes around in circles.
/// </summary>
internal sealed class LoopGuard {
    private readonly AnswerLimits _limits;
    private readonly ModelTexts _texts;
    private int _callCount;
    private int _callLimit;
    private (string Name, string Input)? _lastCall;
    private int _identicalCalls;
    private (string Name, string Text)? _lastFailure;
    private int _identicalFailures;

    public LoopGuard(AnswerLimits limits, ModelTexts texts) {
        ThrowIf.Argument.IsNull(limits, nameof(limits));
        ThrowIf.Argument.IsNull(texts, nameof(texts));
        _limits = limits;
        _texts = texts;
        _callLimit = limits.CallsPerAnswer;
    }

    /// <summary>
    /// True once the model has used every call the answer may use.
    /// </summary>
    public bool IsCallLimitReached => _callCount >= _callLimit;

    /// <summary>
    /// Permits that many further calls after the model has asked for one more work session.
    /// </summary>
    public void ExtendCallLimit() => _callLimit += _limits.CallsPerAnswer;

    /// <summary>
    /// Counts the call and returns a result in its place when the answer should not continue.
    /// </summary>
    /// <returns>
    /// Null when the call may run, otherwise the text the model receives instead of its answer.
    /// </returns>
    public string? Admit(ToolUse toolUse) {
        ThrowIf.Argument.IsNull(toolUse, nameof(toolUse));
        _callCount++;
        (string Name, string Input) call = (toolUse.Name, CanonicalJson.Normalize(toolUse.Input));
        // Inputs are normalized first, so the same arguments in another key order or spacing still
        // count as identical.
        _identicalCalls = _lastCall is { } previous && call == previous ? _identicalCalls + 1 : 1;
        _lastCall = call;
        // With a limit of 3, the third identical call in a row is refused and the text reports 2
        // earlier repeats.
        if (_identicalCalls >= _limits.IdenticalCallLimit) {
            return TextTemplate.Fill(
                _texts.IdenticalCallRefused,
                "count",
                (_identicalCalls - 1).ToString(CultureInfo.InvariantCulture));
        }
        return null;
    }

    /// <summary>
    /// Counts the result and adds a note in its place when calls keep failing the same way.
    /// </summary>
    public ToolResult Observe(ToolUse toolUse, ToolResult result) {
        ThrowIf.Argument.IsNull(toolUse, nameof(toolUse));
        ThrowIf.Argument.IsNull(result, nameof(result));
        // Any result that is not an error resets the failure run.
        if (result.Kind != ToolResultKind.Error) {
            _lastFailure = null;
            _identicalFailures = 0;
            return result;
        }
        (string Name, string Text) failure = (toolUse.Name, result.Content);
        _identicalFailures = _lastFailure is { } previous && failure == previous ? _identicalFailures + 1 : 1;
        _lastFailure = failure;
        // The note is appended to the original error so the model still sees the cause.
        if (_identicalFailures >= _limits.IdenticalFailuresBeforeNote) {
            return ToolResult.Error(
                result.Content + "\n" + TextTemplate.Fill(
                    _texts.IdenticalFailureNote,
                    "count",
                    _identicalFailures.ToString(CultureInfo.InvariantCulture)));
        }
        return result;
    }
}
