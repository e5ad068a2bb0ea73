using System.Text.Json.Serialization;

namespace Evos.Api.Model.Output;

/// <summary>
/// One entry of the output of an exchange operation: a level and a text, or a payload whose
/// text it takes.
/// </summary>
public sealed class OperationOutputEntry
{
    /// <summary>
    /// An entry of text.
    /// </summary>
    [JsonConstructor]
    public OperationOutputEntry(OutputLevel level, string message)
    {
        Level = level;
        Message = message ?? string.Empty;
    }

    /// <summary>
    /// An entry that carries <paramref name="payload"/>.
    /// </summary>
    public OperationOutputEntry(OutputLevel level, OutputPayload payload)
    {
        Guard.ThrowIf.Argument.IsNull(payload, nameof(payload));
        Level = level;
        Payload = payload;
        Message = payload.Message ?? string.Empty;
    }

    /// <summary>
    /// How grave the entry is.
    /// </summary>
    public OutputLevel Level { get; }

    /// <summary>
    /// The text of the entry (the payload's text for an entry with a payload).
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// The payload of the entry, or null for an entry of text. It does not go into JSON: its
    /// text does, as <see cref="Message"/>.
    /// </summary>
    [JsonIgnore]
    public OutputPayload Payload { get; }

    /// <inheritdoc/>
    public override string ToString() => $"{Level}: {Message}";
}
