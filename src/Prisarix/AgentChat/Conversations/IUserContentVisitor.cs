namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Receives the kind of a piece of a question of the user.
/// </summary>
internal interface IUserContentVisitor
{
    /// <summary>
    /// A question holds text and image pieces only.
    /// </summary>
    void Visit(TextContent content);

    void Visit(ImageContent content);
}
