namespace Evos.Api.Model;

/// <summary>
/// The value that a property of an exchange object has.
/// </summary>
public interface IExchangePropertyValue
{
    /// <summary>
    /// The value itself, of the description's property type.
    /// </summary>
    object Value { get; }
}
