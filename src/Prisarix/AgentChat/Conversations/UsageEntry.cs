using System.Buffers;
using System.Collections.Immutable;
using System.Text.Json;
using Prisarix.AgentChat.Json;
using Prisarix.Common.Guard;
namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// A journal entry holding the number of tokens resulting from an API call.
/// </summary>
/// <remarks>
/// This entry enables a conversation to track costs of calling the API.
/// </remarks>
internal sealed record UsageEntry : JournalEntry
{
	/// <summary>
	/// Gets the type ordinal of this entry.
	/// </summary>
	/// <remarks>
	/// <para><strong>Every</strong> entry type must define a unique constant called <c>TypeName</c> set to the literal
	/// string of the type's JSON ordinal.</para>
	/// </remarks>
	internal const string TypeName = "usage";

	/// <summary>
	/// Initializes a new instance of the <see cref="UsageEntry"/> class.
	/// </summary>
	/// <param name="answer">The answer number.</param>
	/// <param name="model">The model identifier.</param>
	/// <param name="usage">The token counts.</param>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="model"/> is <see langword="null"/>.
	/// <para>- or -</para>
	/// <para><paramref name="usage"/> is <see langword="null"/>.</para>
	/// </exception>
	public UsageEntry(int answer, ModelId model, TokenUsage usage)
	{
		// Both the model and the usage are required, because WriteTo serializes both
		// unconditionally.
		ThrowIf.Argument.IsNull(model);
		ThrowIf.Argument.IsNull(usage);
		Answer = answer;
		Model = model;
		Usage = usage;
	}
	/// <summary>
	/// Gets the number of the answer this entry belongs to.
	/// </summary>
	public int Answer { get; }
	/// <summary>
	/// Gets the model identifier.
	/// </summary>
	public ModelId Model { get; }
	/// <summary>
	/// Gets the token counts.
	/// </summary>
	public TokenUsage Usage { get; }
	/// <summary>
	/// Accepts the specified visitor.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	/// <exception cref="ArgumentNullException"><paramref name="visitor"/> is <see langword="null"/>.</exception>
	public override void Accept(IJournalEntryVisitor visitor)
	{
		// Dispatches to the visitor overload for UsageEntry.
		ThrowIf.Argument.IsNull(visitor);
		visitor.Visit(this);
	}
	/// <summary>
	/// Gets the type ordinal of this entry.
	/// </summary>
	/// <inheritdoc cref="TypeName"/>
	internal override string Type => TypeName;
	/// <summary>
	/// Gets the length of this entry in the model's conversation history. Zero since this entry has no content.
	/// </summary>
	internal override int ModelLength => 0;
	/// <summary>
	/// Adds nothing to the specified transcript since this entry has no content.
	/// </summary>
	/// <param name="transcript">The transcript.</param>
	internal override void WriteTranscript(System.Text.StringBuilder transcript) { }
	/// <summary>
	/// Serializes this journal entry to the specified writer.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langword="null"/>.</exception>
	internal override void WriteTo(Utf8JsonWriter writer)
	{
		ThrowIf.Argument.IsNull(writer);
		// Properties are written without an enclosing object, so the caller must have started it.
		writer.WriteNumber("answer", Answer);
		writer.WritePropertyName("model");
		Model.WriteTo(writer);
		// The usage property is named by TypeName, and ReadFrom reads the same name. Changing
		// TypeName changes both the entry ordinal and this property name, so existing journals
		// would no longer be read.
		writer.WritePropertyName(TypeName);
		Usage.WriteTo(writer);
	}
	/// <summary>
	/// Adds nothing to the specified projection builder since this entry has no content.
	/// </summary>
	/// <param name="builder">The projection builder.</param>
	internal override void AddTo(ProjectionBuilder builder) { }
	/// <summary>
	/// Constructs an instance of <see cref="UsageEntry"/> from the specified JSON element.
	/// </summary>
	/// <param name="element">The element.</param>
	/// <returns>An instance of the <see cref="UsageEntry"/> class.</returns>
	internal static UsageEntry ReadFrom(JsonElement element) =>
		new(element.GetProperty("answer").GetInt32(), ModelId.ReadFrom(element.GetProperty("model")),
			TokenUsage.ReadFrom(element.GetProperty(TypeName)));
}
