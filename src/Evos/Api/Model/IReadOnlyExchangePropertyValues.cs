using System.Collections.Generic;

namespace Evos.Api.Model;

/// <summary>
/// The property values of an exchange object, by their descriptions.
/// </summary>
public interface IReadOnlyExchangePropertyValues
{
    /// <summary>
    /// The values set, by the description of their property.
    /// </summary>
    IReadOnlyDictionary<IExchangePropertyDescription, IExchangePropertyValue> Values { get; }

    /// <summary>
    /// True when the property of <paramref name="description"/> has a value.
    /// </summary>
    bool HasValue(IExchangePropertyDescription description);

    /// <summary>
    /// The value of the property of <paramref name="description"/>.
    /// </summary>
    T GetValue<T>(IExchangePropertyDescription<T> description);

    /// <summary>
    /// True when no property has a value.
    /// </summary>
    bool IsEmpty();
}
