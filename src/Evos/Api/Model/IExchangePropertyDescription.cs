using System;

namespace Evos.Api.Model;

/// <summary>
/// The description of one property of the exchange model: its name, its family and the type of
/// its values.
/// </summary>
public interface IExchangePropertyDescription
{
    /// <summary>
    /// The name of the property.
    /// </summary>
    /// <summary>
    /// The category the property is shown under, or null when it has none.
    /// </summary>
    string? CategoryName { get; }

    string Name { get; }

    /// <summary>
    /// The family the property belongs to.
    /// </summary>
    IExchangeFamilyDescription FamilyDescription { get; }

    /// <summary>
    /// The type of the property's values.
    /// </summary>
    Type PropertyType { get; }
}

/// <summary>
/// The description of a property whose values are of type <typeparamref name="T"/>.
/// </summary>
/// <typeparam name="T">The type of the property's values.</typeparam>
public interface IExchangePropertyDescription<T> : IExchangePropertyDescription
{
}
