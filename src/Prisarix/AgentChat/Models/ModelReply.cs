using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Concludes one response.
/// </summary>
internal sealed record ModelReply : ModelEvent
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ModelReply"/> class.
    /// </summary>
    /// <param name="turn"><inheritdoc cref="Turn" path="/summary"/></param>
    /// <param name="stopReason"><inheritdoc cref="StopReason" path="/summary"/></param>
    /// <param name="usage"><inheritdoc cref="Usage" path="/summary"/></param>
    public ModelReply(AssistantTurn turn, StopReason stopReason, TokenUsage usage)
    {
        // Usage and turn are dereferenced by callers of Notice and IsEmpty, so neither may be
        // null.
        Guard.ThrowIf.Argument.IsNull(turn);
        Guard.ThrowIf.Argument.IsNull(usage);

        Turn = turn;
        StopReason = stopReason;
        Usage = usage;
    }

    /// <summary>
    /// Gets what the output of the response holds.
    /// </summary>
    public AssistantTurn Turn { get; }

    /// <summary>
    /// Gets why the response ended.
    /// </summary>
    public StopReason StopReason { get; }

    /// <summary>
    /// Gets what the response consumed.
    /// </summary>
    public TokenUsage Usage { get; }

    /// <summary>
    /// Gets the kind of notice the response constitutes, when its flow ended prematurely on the
    /// provider's side (a refusal or an exhausted context window, for instance).
    /// </summary>
    internal NoticeKind? Notice => this.StopReason switch
    {
        StopReason.Refusal => NoticeKind.Refused,
        StopReason.ContextWindowExceeded => NoticeKind.ContextWindowExceeded,
        StopReason.MaxTokens when this.Turn.ToolUses.IsEmpty => NoticeKind.OutputLimitReached,
        _ => null,
    };

    /// <summary>
    /// Gets a value indicating whether the assistant wishes tools to be run before it continues.
    /// </summary>
    internal bool RequestsTools => !this.Turn.ToolUses.IsEmpty && this.StopReason is not StopReason.EndTurn;

    /// <summary>
    /// Gets a value indicating whether nothing the response carries calls for an answer.
    /// </summary>
    internal bool IsEmpty => this.Notice is null && this.Turn.Text.Length == 0 && this.Turn.ToolUses.IsEmpty;

    /// <inheritdoc />
    internal override void ApplyTo(IModelEventSink sink)
    {
        Guard.ThrowIf.Argument.IsNull(sink);

        sink.OnReply(this);
    }
}
