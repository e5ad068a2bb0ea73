using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// The rows of the tool calls of the current turn. Adds new rows, accepts the results
/// of the tool calls and marks the calls that did not run.
/// </summary>
internal interface IToolCallRows
{
    /// <summary>
    /// Adds the request of a tool call as a new row.
    /// </summary>
    void Add(ToolUse toolUse);

    /// <summary>
    /// Accepts the result of a tool call
    /// </summary>
    void Complete(ToolResultEntry entry);

    /// <summary>
    /// Marks the rows of the calls that are still running as not run
    /// </summary>
    void MarkRunningNotRun();
}
