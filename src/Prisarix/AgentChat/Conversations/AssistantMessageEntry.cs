/*
 * One journal entry for an assistant turn: the answer number and the turn. The entry serializes as
 * the properties "answer" and "turn", and ReadFrom reverses that. It also turns the entry into a
 * plain transcript, a past message, a projection, and a length measure. Empty turns are skipped
 * when writing the transcript and the projection.
 */
using System.Linq;
using System.Text;
using System.Text.Json;
using Prisarix.AgentChat.Search;

namespace Prisarix.AgentChat.Conversations;

/// <summary>What the model said on one turn, and the tools it asked for.</summary>
internal sealed record AssistantMessageEntry : JournalEntry
{
	internal const string TypeName = "assistant";

	public AssistantMessageEntry(int answer, AssistantTurn turn)
	{
		Guard.ThrowIf.Argument.IsNull(turn);
		Answer = answer;
		Turn = turn;
	}

	public int Answer { get; }
	public AssistantTurn Turn { get; }

	public override void Accept(IJournalEntryVisitor visitor)
	{
		Guard.ThrowIf.Argument.IsNull(visitor);
		visitor.Visit(this);
	}

	internal override string Type => TypeName;

	/// <summary>
	/// Counts characters of the text plus each tool's name and input. Example: text "Hi" with a
	/// tool "remember" given "{}" gives 2 + 8 + 2 = 12.
	/// </summary>
	internal override int ModelLength => Turn.Text.Length + Turn.ToolUses.Sum(toolUse => toolUse.Name.Length + toolUse.Input.Length);

	/// <summary>
	/// Name match is exact and case-sensitive; one matching tool use in the turn is enough.
	/// </summary>
	internal override bool ChangesInstructions => Turn.ToolUses.Any(toolUse =>
		toolUse.Name is "remember" or "forget");

	/// <summary>
	/// Whitespace-only text yields null, so a turn that only called tools gives no past message.
	/// </summary>
	internal override PastMessage? ToPastMessage() => string.IsNullOrWhiteSpace(Turn.Text) ? null : PastMessage.Assistant(Turn.Text);

	internal override void WriteTranscript(StringBuilder transcript)
	{
		Guard.ThrowIf.Argument.IsNull(transcript);
		// An empty turn writes nothing at all, not even the blank separator line.
		if (Turn.Text.Length == 0 && Turn.ToolUses.IsEmpty)
		{
			return;
		}

		if (Turn.Text.Length > 0)
		{
			transcript.Append("Assistant: ").Append(Turn.Text).Append('\n');
		}
		foreach (ToolUse toolUse in Turn.ToolUses)
		{
			transcript.Append("Assistant called ").Append(toolUse.Name).Append(" with ").Append(toolUse.Input).Append('\n');
		}
		// A blank line closes every non-empty turn, so turns in the transcript stay apart.
		transcript.Append('\n');
	}

	/// <summary>
	/// Writes bare properties, so the caller must have an object open on the writer and must close
	/// it.
	/// </summary>
	internal override void WriteTo(Utf8JsonWriter writer)
	{
		Guard.ThrowIf.Argument.IsNull(writer);
		writer.WriteNumber("answer", Answer);
		writer.WritePropertyName("turn");
		Turn.WriteTo(writer);
	}

	internal override void AddTo(ProjectionBuilder builder)
	{
		Guard.ThrowIf.Argument.IsNull(builder);
		// Unlike ToPastMessage, whitespace-only text still counts here because only the length is
		// tested.
		if (Turn.Text.Length > 0 || !Turn.ToolUses.IsEmpty)
		{
			builder.AddAssistant(Turn);
		}
	}

	/// <summary>
	/// GetProperty throws when "answer" or "turn" is absent, so a partial record fails instead of
	/// loading.
	/// </summary>
	internal static AssistantMessageEntry ReadFrom(JsonElement element) => new(
		element.GetProperty("answer").GetInt32(),
		AssistantTurn.ReadFrom(element.GetProperty("turn")));
}
