namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Why a picked attachment cannot be added to the chat.
/// </summary>
internal enum AttachmentProblem
{
    /// <summary>
    /// The kind of file has no reader.
    /// </summary>
    Unsupported,

    TooLarge,

    NoText,

    Busy,

    Protected,

    Unreadable,

    ImageTooLarge,

    TooLargeUnpacked,
}
