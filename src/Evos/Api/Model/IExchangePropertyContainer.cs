namespace Evos.Api.Model;

/// <summary>
/// An exchange object whose properties an exporter writes.
/// </summary>
public interface IExchangePropertyContainer : IReadOnlyExchangePropertyContainer
{
    /// <summary>
    /// The properties that describe the object.
    /// </summary>
    new IExchangePropertyValues Properties { get; }

    /// <summary>
    /// The properties that identify the object.
    /// </summary>
    new IExchangePropertyValues KeyProperties { get; }

    /// <summary>
    /// The read-only view of the container: the same object the built model lists.
    /// </summary>
    IReadOnlyExchangePropertyContainer AsReadOnly();
}
