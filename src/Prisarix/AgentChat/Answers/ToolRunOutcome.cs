namespace Prisarix.AgentChat.Answers;

/// <summary>
/// How a request of an answer finished its tools.
/// </summary>
internal enum ToolRunOutcome
{
    /// <summary>
    /// Every tool use ran or failed on its own.
    /// </summary>
    Completed,
    /// <summary>
    /// A stop or a declined call limit ended the tools early.
    /// </summary>
    Stopped,
}
