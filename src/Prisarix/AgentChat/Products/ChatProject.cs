namespace Prisarix.AgentChat.Products;

/// <summary>A named group of chats the user files answers under.</summary>
public sealed record ChatProject
{
	/// <summary>Initializes a new instance of the <see cref="ChatProject" /> class.</summary>
	/// <param name="key">Stable identifier, unique among a product's projects.</param>
	/// <param name="title">Human-readable project name.</param>
	public ChatProject(string key, string title)
	{
		// Only null is rejected. Empty keys and keys repeated across projects are not checked
		// here.
		Guard.ThrowIf.Argument.IsNull(key);
		Guard.ThrowIf.Argument.IsNull(title);

		Key = key;
		Title = title;
	}

	/// <summary>Stable identifier, unique among a product's projects.</summary>
	public string Key { get; }

	/// <summary>Human-readable project name.</summary>
	public string Title { get; }
}
