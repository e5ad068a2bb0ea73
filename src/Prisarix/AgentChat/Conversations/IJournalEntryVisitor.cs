namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Receives the kind of an entry of a conversation.
/// </summary>
internal interface IJournalEntryVisitor
{
    /// <summary>
    /// Each entry kind has its own overload so a new kind makes every visitor change.
    /// </summary>
    void Visit(ConversationStarted entry);

    void Visit(UserMessageEntry entry);

    void Visit(AssistantMessageEntry entry);

    void Visit(ToolResultEntry entry);

    void Visit(UsageEntry entry);

    void Visit(NoticeEntry entry);

    void Visit(SummaryEntry entry);

    /// <summary>
    /// Places the selection of the model of the conversation.
    /// </summary>
    /// <param name="entry">The kept selection.</param>
    void Visit(ModelSelectedEntry entry);
}
