namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Receives the kind of a request message.
/// </summary>
internal interface IChatMessageVisitor
{
    /// <summary>
    /// One overload for each kind of request message.
    /// </summary>
    void Visit(UserMessage message);

    void Visit(AssistantMessage message);

    void Visit(ToolResultsMessage message);
}
