/*
 * Abstract base for chat messages, dispatched to visitors through Accept.
 */
namespace Prisarix.AgentChat.Conversations;

internal abstract record ChatMessage
{
	internal abstract void Accept(IChatMessageVisitor visitor);
}
