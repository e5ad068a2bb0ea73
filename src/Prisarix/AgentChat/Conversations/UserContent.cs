namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// A part of the content of a user message.
/// </summary>
internal abstract record UserContent
{
	/// <summary>
	/// Accepts an implementation of the user content visitor.
	/// </summary>
	/// <param name="visitor">The implementation of the user content visitor.</param>
	/// <exception cref="ArgumentNullException"><paramref name="visitor"/> is <see langword="null"/>.</exception>
	internal abstract void Accept(IUserContentVisitor visitor);
}
