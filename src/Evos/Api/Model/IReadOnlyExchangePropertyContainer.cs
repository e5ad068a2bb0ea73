namespace Evos.Api.Model;

/// <summary>
/// An exchange object with properties: its key properties identify it, the others describe it.
/// </summary>
public interface IReadOnlyExchangePropertyContainer
{
    /// <summary>
    /// The properties that describe the object.
    /// </summary>
    IReadOnlyExchangePropertyValues Properties { get; }

    /// <summary>
    /// The properties that identify the object.
    /// </summary>
    IReadOnlyExchangePropertyValues KeyProperties { get; }
}
