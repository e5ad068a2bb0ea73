/*
 * Wraps a non-null assistant turn as a chat message and sends visitors to the overload that takes
 * an assistant message.
 */
namespace Prisarix.AgentChat.Conversations;

/// <summary>A message the model said.</summary>
internal sealed record AssistantMessage : ChatMessage
{
	public AssistantMessage(AssistantTurn turn)
	{
		Guard.ThrowIf.Argument.IsNull(turn);
		Turn = turn;
	}

	public AssistantTurn Turn { get; }

	internal override void Accept(IChatMessageVisitor visitor)
	{
		Guard.ThrowIf.Argument.IsNull(visitor);
		visitor.Visit(this);
	}
}
