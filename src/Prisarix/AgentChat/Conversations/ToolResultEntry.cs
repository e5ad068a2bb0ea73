using System;
using System.Buffers;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Prisarix.AgentChat.Json;
using Prisarix.Common.Guard;
namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// A journal entry holding the text returned for a tool invocation.
/// </summary>
/// <remarks>
/// <see cref="Content"/> is the complete text returned for the tool invocation; the text in the model's conversation
/// history, which can differ, is kept in <see cref="ModelContent"/>. The <see cref="Images"/> are not written to the
/// transcript.
/// </remarks>
internal sealed record ToolResultEntry : JournalEntry
{
	/// <summary>
	/// Gets the type ordinal of this entry.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <strong>Every</strong> entry type must define a unique constant called <c>TypeName</c> set to the literal
	/// string of the type's JSON ordinal.
	/// </para>
	/// </remarks>
	internal const string TypeName = "tool_result";

	/// <summary>
	/// The images returned by the tool.
	/// </summary>
	private readonly ImmutableArray<ChatImage> _images = ImmutableArray<ChatImage>.Empty;

	/// <summary>
	/// Initializes a new instance of the <see cref="ToolResultEntry"/> class.
	/// </summary>
	/// <param name="answer">The answer number.</param>
	/// <param name="toolUseId">The identifier of the tool invocation.</param>
	/// <param name="toolName">The name of the tool.</param>
	/// <param name="isError"><see langword="true"/> when the tool invocation failed.</param>
	/// <param name="content">The complete text returned for the tool invocation.</param>
	/// <param name="modelContent">The text in the model's conversation history.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="toolUseId"/> is <see langword="null"/>.</para>
	/// <para>- or -</para>
	/// <para><paramref name="toolName"/> is <see langword="null"/>.</para>
	/// <para>- or -</para>
	/// <para><paramref name="content"/> is <see langword="null"/>.</para>
	/// <para>- or -</para>
	/// <para><paramref name="modelContent"/> is <see langword="null"/>.</para>
	/// </exception>
	public ToolResultEntry(int answer, string toolUseId, string toolName, bool isError, string content,
		string modelContent)
	{
		ThrowIf.Argument.IsNull(toolUseId);
		ThrowIf.Argument.IsNull(toolName);
		ThrowIf.Argument.IsNull(content);
		ThrowIf.Argument.IsNull(modelContent);
		Answer = answer;
		ToolUseId = toolUseId;
		ToolName = toolName;
		IsError = isError;
		Content = content;
		ModelContent = modelContent;
	}
	/// <summary>
	/// Gets the number of the answer this entry belongs to.
	/// </summary>
	public int Answer { get; }
	/// <summary>
	/// Gets the identifier of the tool invocation.
	/// </summary>
	public string ToolUseId { get; }
	/// <summary>
	/// Gets the name of the tool.
	/// </summary>
	public string ToolName { get; }
	/// <summary>
	/// Gets a value indicating whether the tool invocation failed.
	/// </summary>
	public bool IsError { get; }
	/// <summary>
	/// Gets the complete text returned for the tool invocation.
	/// </summary>
	/// <remarks>
	/// The text in the model's conversation history (see <see cref="ModelContent"/>) can differ.
	/// </remarks>
	public string Content { get; }
	/// <summary>
	/// Gets the text of the tool result in the model's conversation history.
	/// </summary>
	public string ModelContent { get; }
	/// <summary>
	/// Gets the images returned by the tool.
	/// </summary>
	internal ImmutableArray<ChatImage> Images
	{
		get => _images;
		init
		{
			// A default ImmutableArray is rejected so Images is always initialized. IsEmpty in
			// WriteTranscript and WriteTo, and SequenceEqual in Equals, would throw on a default
			// array.
			ThrowIf.Argument.IsStructNotInitialized(!value.IsDefault);
			_images = value;
		}
	}
	/// <summary>
	/// Accepts the specified visitor.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	/// <exception cref="ArgumentNullException"><paramref name="visitor"/> is <see langword="null"/>.</exception>
	public override void Accept(IJournalEntryVisitor visitor)
	{
		// Dispatches to the visitor overload for ToolResultEntry.
		ThrowIf.Argument.IsNull(visitor);
		visitor.Visit(this);
	}
	/// <summary>
	/// Determines whether the specified <see cref="ToolResultEntry"/> is equal to this instance.
	/// </summary>
	/// <param name="other">The <see cref="ToolResultEntry"/> to compare with this instance.</param>
	/// <returns><see langword="true"/> if the specified <see cref="ToolResultEntry"/> is equal to this instance; otherwise, <see langword="false"/>.</returns>
	public bool Equals(ToolResultEntry? other) =>
		other is not null &&
		Answer == other.Answer &&
		string.Equals(ToolUseId, other.ToolUseId, StringComparison.Ordinal) &&
		string.Equals(ToolName, other.ToolName, StringComparison.Ordinal) &&
		IsError == other.IsError &&
		string.Equals(Content, other.Content, StringComparison.Ordinal) &&
		string.Equals(ModelContent, other.ModelContent, StringComparison.Ordinal) &&
		Images.SequenceEqual(other.Images);
	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
	public override int GetHashCode() => HashCode.Combine(Answer, ToolUseId, ToolName, IsError, Content,
		ModelContent, Images.Length);
	/// <summary>
	/// Gets the type ordinal of this entry.
	/// </summary>
	internal override string Type => TypeName;
	/// <summary>
	/// Gets the length of this entry in the model's conversation history.
	/// </summary>
	/// <remarks>
	/// The length of an image is not taken into account.
	/// </remarks>
	internal override int ModelLength => ModelContent.Length;
	/// <summary>
	/// Gets the images of this entry.
	/// </summary>
	internal override ImmutableArray<ChatImage> ModelImages => Images;
	/// <summary>
	/// Adds this entry to the specified transcript.
	/// </summary>
	/// <param name="transcript">The transcript.</param>
	/// <exception cref="ArgumentNullException"><paramref name="transcript"/> is <see langword="null"/>.</exception>
	internal override void WriteTranscript(System.Text.StringBuilder transcript)
	{
		ThrowIf.Argument.IsNull(transcript);
		// The transcript shows ModelContent, the text the model saw, not the complete Content.
		// Images appear only as a marker.
		transcript.Append("Result of ").Append(ToolName).Append(IsError ? " (error)" : "")
			.Append(Images.IsEmpty ? "" : " (with an image)").Append(": ")
			.Append(ModelContent).Append("\n\n");
	}
	/// <summary>
	/// Serializes this journal entry to the specified writer.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langword="null"/>.</exception>
	internal override void WriteTo(Utf8JsonWriter writer)
	{
		// Properties are written without an enclosing object, so the caller must have started it.
		ThrowIf.Argument.IsNull(writer);
		writer.WriteNumber("answer", Answer);
		writer.WriteString("toolUseId", ToolUseId);
		writer.WriteString("toolName", ToolName);
		writer.WriteBoolean("isError", IsError);
		writer.WriteString("content", Content);
		// The model text is stored only when it differs from Content. For example, if both are
		// "ok", only "content" is written and ReadFrom copies it back into ModelContent.
		if (!string.Equals(ModelContent, Content, StringComparison.Ordinal))
			writer.WriteString("modelContent", ModelContent);
		// When there are no images, the "images" property is left out entirely, and ReadFrom then
		// produces an empty array.
		if (Images.IsEmpty)
			return;
		writer.WriteStartArray("images");
		foreach (var image in Images)
			image.WriteTo(writer);
		writer.WriteEndArray();
	}
	/// <summary>
	/// Adds this entry to the specified projection builder.
	/// </summary>
	/// <param name="builder">The projection builder.</param>
	/// <exception cref="ArgumentNullException"><paramref name="builder"/> is <see langword="null"/>.</exception>
	internal override void AddTo(ProjectionBuilder builder)
	{
		// The projection builder receives the whole entry, including ModelContent and Images.
		ThrowIf.Argument.IsNull(builder);
		builder.AddToolResult(this);
	}
	/// <summary>
	/// Constructs an instance of <see cref="ToolResultEntry"/> from the specified JSON element.
	/// </summary>
	/// <param name="element">The element.</param>
	/// <returns>An instance of the <see cref="ToolResultEntry"/> class.</returns>
	internal static ToolResultEntry ReadFrom(JsonElement element)
	{
		// Content is read first because it also serves as the fallback for "modelContent", which
		// WriteTo leaves out when it equals Content.
		var content = element.GetRequiredString("content");
		// A missing "images" property gives an empty array rather than a default one, because the
		// Images init accessor rejects a default array.
		var images = element.TryGetProperty("images", out var imagesElement)
			? imagesElement.EnumerateArray().Select(ChatImage.ReadFrom).ToImmutableArray()
			: ImmutableArray<ChatImage>.Empty;
		// If "modelContent" is absent, the value falls back to content. This restores what WriteTo
		// wrote, so an entry survives a write-then-read round trip with both texts intact.
		return new ToolResultEntry(element.GetProperty("answer").GetInt32(), element.GetRequiredString("toolUseId"),
			element.GetRequiredString("toolName"), element.GetProperty("isError").GetBoolean(), content,
			element.GetOptionalString("modelContent") ?? content)
		{
			Images = images
		};
	}
}
