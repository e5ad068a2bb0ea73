using System.Buffers;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// A chat message from the user.
/// </summary>
internal sealed record UserMessage : ChatMessage
{
	/// <summary>
	/// Gets the parts of the message.
	/// </summary>
	private readonly ImmutableArray<UserContent> _parts;

	/// <summary>
	/// Initializes a new instance of the <see cref="UserMessage"/> class with the specified text.
	/// </summary>
	/// <param name="text">The text of this entry.</param>
	/// <exception cref="ArgumentNullException"><paramref name="text"/> is <see langword="null"/>.</exception>
	public UserMessage(string text)
	{
		// A null text is rejected before it is wrapped.
		ThrowIf.Argument.IsNull(text);
		// The text is wrapped as the single part of the message, so SingleText returns it.
		_parts = ImmutableArray.Create<UserContent>(new TextContent(text));
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="UserMessage"/> class with the specified parts.
	/// </summary>
	/// <param name="parts">The parts of the message.</param>
	/// <exception cref="ArgumentNullException"><paramref name="parts"/> contains a <see langword="null"/> item.</exception>
	/// <exception cref="ArgumentException"><paramref name="parts"/> is not initialized.</exception>
	public UserMessage(ImmutableArray<UserContent> parts)
	{
		// A default array is rejected so Parts is always initialized, as SequenceEqual and the
		// Length-based hash require. An empty array is still accepted, and SingleText then returns
		// null.
		ThrowIf.Argument.IsStructNotInitialized(!parts.IsDefault);
		// Each part is checked, so a null part fails here rather than later in a visitor.
		foreach (var part in parts)
			ThrowIf.Argument.IsNull(part);
		_parts = parts;
	}
	/// <summary>
	/// Gets the parts of the message.
	/// </summary>
	public ImmutableArray<UserContent> Parts => _parts;
	/// <summary>
	/// Gets the single text of this message.
	/// </summary>
	internal string? SingleText => Parts.Length == 1 && Parts[0] is TextContent content ? content.Text : null;
	/// <summary>
	/// Determines whether the specified message is equal to this instance.
	/// </summary>
	/// <param name="other">The message to compare with this instance.</param>
	/// <returns>A value indicating whether the specified message is equal to this instance.</returns>
	public bool Equals(UserMessage? other) =>
		other is not null && Parts.SequenceEqual(other.Parts);
	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
	public override int GetHashCode() => Parts.Length;
	/// <summary>
	/// Accepts an implementation of the chat message visitor.
	/// </summary>
	/// <param name="visitor">The implementation of the chat message visitor.</param>
	/// <exception cref="ArgumentNullException"><paramref name="visitor"/> is <see langword="null"/>.</exception>
	internal override void Accept(IChatMessageVisitor visitor)
	{
		// Dispatches to the visitor overload for UserMessage. Equality compares the parts in
		// order, and the hash uses only Parts.Length, which stays consistent with that equality.
		ThrowIf.Argument.IsNull(visitor);
		visitor.Visit(this);
	}
}
