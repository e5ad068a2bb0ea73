namespace Evos.Api.Model.Output;

/// <summary>
/// The data that an output entry carries besides its text (a validation error, the properties
/// of an exported object ...); the log tree picks a view by its type.
/// </summary>
public abstract class OutputPayload
{
    /// <summary>
    /// The text of the payload, shown where the entry is read as text.
    /// </summary>
    public abstract string Message { get; }

    /// <inheritdoc/>
    public override string ToString() => Message;
}
