using System;
using System.Text;
using System.Text.Json;
using Prisarix.AgentChat.Json;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Conversations;

/// <summary>A journal line that carries a model-facing notice — told to the model on the next request — between answers.</summary>
internal sealed record NoticeEntry : JournalEntry
{
	/// <summary>The type discriminator written in the line.</summary>
	internal const string TypeName = "notice";

	/// <summary>Initializes the record.</summary>
	/// <param name="answer">The index, in the stream the line is parented in, of the answer the notice is told after.</param>
	/// <param name="kind">The clause of the catalogue the notice is told.</param>
	/// <param name="modelText">The words passed to the model from that point; empty when the change needs none.</param>
	/// <param name="detail">The names of the entries a change brought in or took away; empty when none are needed.</param>
	/// <exception cref="ArgumentNullException">One of the texts is <c>null</c>.</exception>
	public NoticeEntry(int answer, NoticeKind kind, string modelText = "", string detail = "")
	{
		Guard.ThrowIf.Argument.IsNull(modelText);
		Guard.ThrowIf.Argument.IsNull(detail);

		Answer = answer;
		Kind = kind;
		ModelText = modelText;
		Detail = detail;
	}

	/// <summary>The index, in the stream the line is parented in, of the answer the notice is told after.</summary>
	private int Answer { get; }

	/// <summary>The clause of the catalogue the notice is told.</summary>
	public NoticeKind Kind { get; }

	/// <summary>The words passed to the model from that point; empty when the change needs none.</summary>
	public string ModelText { get; }

	/// <summary>The names of the entries a change brought in or took away, space-separated; empty when none are needed.</summary>
	public string Detail { get; }

	/// <inheritdoc/>
	public override void Accept(IJournalEntryVisitor visitor)
	{
		Guard.ThrowIf.Argument.IsNull(visitor);

		visitor.Visit(this);
	}

	/// <inheritdoc/>
	internal override string Type => TypeName;

	/// <inheritdoc/>
	internal override int ModelLength => ModelText.Length;

	/// <inheritdoc/>
	internal override bool ChangesInstructions => Kind == NoticeKind.InstructionsChanged;

	/// <inheritdoc/>
	internal override void WriteTranscript(StringBuilder transcript)
	{
		Guard.ThrowIf.Argument.IsNull(transcript);

		// An empty ModelText means the change needs no words, so nothing is written to the
		// transcript; the same rule keeps it out of the projection in AddTo.
		if (ModelText.Length > 0)
		{
			_ = transcript.Append("Note: ").Append(ModelText).Append("\n\n");
		}
	}

	/// <inheritdoc/>
	internal override void WriteTo(Utf8JsonWriter writer)
	{
		Guard.ThrowIf.Argument.IsNull(writer);

		writer.WriteNumber("answer", Answer);
		// The kind is stored by name, so renaming a NoticeKind member makes older lines read back
		// as UnknownEntry.
		writer.WriteString("kind", Kind.ToString());
		writer.WriteString("modelText", ModelText);

		// Detail is written only when non-empty, which keeps lines short; ReadFrom restores the
		// empty string.
		if (Detail.Length > 0)
		{
			writer.WriteString("detail", Detail);
		}
	}

	/// <inheritdoc/>
	internal override void AddTo(ProjectionBuilder builder)
	{
		Guard.ThrowIf.Argument.IsNull(builder);

		if (ModelText.Length > 0)
		{
			builder.AddUserText(ModelText);
		}
	}

	/// <summary>The entry read back from its line; <paramref name="element"/> is the line read, with its type checked.</summary>
	/// <param name="element">The line read.</param>
	internal static JournalEntry ReadFrom(JsonElement element)
	{
		// An unrecognised or undefined kind yields an UnknownEntry instead of an exception.
		// Enum.TryParse also accepts numeric strings such as "99", which parse but are not
		// defined; Enum.IsDefined rejects those.
		return Enum.TryParse(element.GetRequiredString("kind"), out NoticeKind kind) && Enum.IsDefined(kind)
			? new NoticeEntry(
				element.GetProperty("answer").GetInt32(),
				kind,
				element.GetRequiredString("modelText"),
				element.GetOptionalString("detail") ?? "")
			: (JournalEntry)new UnknownEntry(TypeName);
	}
}
