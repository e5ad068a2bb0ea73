namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// What a notice of the conversation says about the answer.
/// </summary>
internal enum NoticeKind
{
    /// <summary>
    /// Kept in the conversation to say why an answer ended or changed.
    /// </summary>
    AnswerStopped,

    AnswerFailed,

    Refused,

    OutputLimitReached,

    ContextWindowExceeded,

    SummaryFailed,

    EmptyReply,

    InstructionsChanged,
}
