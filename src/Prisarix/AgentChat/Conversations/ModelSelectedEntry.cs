using System.Text;
using System.Text.Json;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The record of which model was selected for an answer.
/// </summary>
internal sealed record ModelSelectedEntry : JournalEntry
{
    /// <summary>
    /// The same name is used both as the type discriminator and as the property that holds the
    /// model object.
    /// </summary>
    internal const string TypeName = "model";

    private readonly int _answer;
    private readonly ModelId _model;

    /// <summary>
    /// Initializes the record of a selection.
    /// </summary>
    public ModelSelectedEntry(int answer, ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        _answer = answer;
        _model = model;
    }

    /// <summary>
    /// Gets the index of the answer the selection was made for, counted within
    /// the conversation.
    /// </summary>
    public int Answer => _answer;

    /// <summary>
    /// Gets the model that was selected.
    /// </summary>
    public ModelId Model => _model;

    /// <inheritdoc />
    public override void Accept(IJournalEntryVisitor visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor, nameof(visitor));

        visitor.Visit(this);
    }

    internal override string Type => TypeName;

    /// <summary>
    /// Adds nothing to the model input, the transcript or the projection; the entry is kept only
    /// for the record.
    /// </summary>
    internal override int ModelLength => 0;

    internal override void WriteTranscript(StringBuilder transcript)
    {
    }

    internal override void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer, nameof(writer));

        writer.WriteNumber("answer", Answer);
        // The property name must match the one ReadFrom reads, so changing it breaks reading the
        // journals already written.
        writer.WritePropertyName(TypeName);
        Model.WriteTo(writer);
    }

    internal override void AddTo(ProjectionBuilder builder)
    {
    }

    internal static ModelSelectedEntry ReadFrom(JsonElement element) => new(
        answer: element.GetProperty("answer").GetInt32(),
        model: ModelId.ReadFrom(element.GetProperty(TypeName)));
}
