using System.Diagnostics.CodeAnalysis;
using Prisarix.AgentChat.Json;
using Prisarix.Common.Guard;
namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Holds information about an invocation of a tool.
/// </summary>
internal sealed record ToolUse
{
	/// <summary>
	/// Starts as an empty string, so a ToolUse built without a Title initializer never has a null
	/// title.
	/// </summary>
	private readonly string _title = "";

	/// <summary>
	/// Initializes a new instance of the <see cref="ToolUse"/> class.
	/// </summary>
	/// <param name="id">The identifier of the invocation.</param>
	/// <param name="name">The name of the tool.</param>
	/// <param name="input">The input of the tool invocation.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="id"/> is <see langword="null"/>.</para>
	/// <para>- or -</para>
	/// <para><paramref name="name"/> is <see langword="null"/>.</para>
	/// <para>- or -</para>
	/// <para><paramref name="input"/> is <see langword="null"/>.</para>
	/// </exception>
	public ToolUse(string id, string name, string input)
	{
		// The id, name and input must all be non-null, because WriteTo writes each one
		// unconditionally and ReadFrom requires each one.
		ThrowIf.Argument.IsNull(id);
		ThrowIf.Argument.IsNull(name);
		ThrowIf.Argument.IsNull(input);
		Id = id;
		Name = name;
		Input = input;
	}
	/// <summary>
	/// Gets the identifier of the invocation.
	/// </summary>
	public string Id { get; }
	/// <summary>
	/// Gets the name of the tool.
	/// </summary>
	/// <remarks>
	/// The name is provided by the model, so it cannot be validated against the known tools.
	/// </remarks>
	public string Name { get; }
	/// <summary>
	/// Gets the input of the tool invocation.
	/// </summary>
	public string Input { get; }
	/// <summary>
	/// Gets the title of the tool.
	/// </summary>
	/// <remarks>
	/// The engine does not use this title, it merely provides this value to the code that manages the UI. If the tool has
	/// no title, this property contains an empty string.
	/// </remarks>
	public string Title
	{
		get => _title;
		init
		{
			// Rejecting null keeps the invariant that Title is never null, which WriteTo relies on
			// when it reads Title.Length.
			ThrowIf.Argument.IsNull(value);
			_title = value;
		}
	}
	/// <summary>
	/// Serializes this <see cref="ToolUse"/> instance to the specified writer.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langword="null"/>.</exception>
	internal void WriteTo(System.Text.Json.Utf8JsonWriter writer)
	{
		// Unlike the journal entries, a tool use writes its own enclosing object.
		ThrowIf.Argument.IsNull(writer);
		writer.WriteStartObject();
		writer.WriteString("id", Id);
		writer.WriteString("name", Name);
		writer.WriteString("input", Input);
		// An empty title is not written. ReadFrom maps a missing "title" back to an empty string,
		// so the value round-trips.
		if (Title.Length > 0)
			writer.WriteString("title", Title);
		writer.WriteEndObject();
	}
	/// <summary>
	/// Constructs an instance of <see cref="ToolUse"/> from the specified JSON element.
	/// </summary>
	/// <param name="element">The element.</param>
	/// <returns>An instance of the <see cref="ToolUse"/> class.</returns>
	internal static ToolUse ReadFrom(System.Text.Json.JsonElement element) => new(element.GetRequiredString("id"),
		element.GetRequiredString("name"), element.GetRequiredString("input"))
	{
		Title = element.GetOptionalString("title") ?? ""
	};
}
