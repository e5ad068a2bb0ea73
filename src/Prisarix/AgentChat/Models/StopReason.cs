namespace Prisarix.AgentChat.Models;

/// <summary>
/// Why a reply of a request on a model is complete.
/// </summary>
internal enum StopReason
{
    /// <summary>
    /// The model's reason for ending its reply.
    /// </summary>
    EndTurn,

    ToolUse,

    MaxTokens,

    Refusal,

    ContextWindowExceeded,

    Other,
}
