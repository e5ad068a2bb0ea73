using System;
using System.Collections.Generic;

namespace Evos.Api.Model;

/// <summary>
/// A family of properties of the exchange model, known by its name.
/// </summary>
public class ExchangeFamilyDescription : IExchangeFamilyDescription, IExchangeFamilyDefinition
{
    /// <summary>
    /// A family named <paramref name="name"/>.
    /// </summary>
    public ExchangeFamilyDescription(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException("The family must have a name.", nameof(name));
        }
        Name = name;
    }

    /// <inheritdoc/>
    public string Name { get; }

    /// <summary>
    /// The family itself: it is its own description.
    /// </summary>
    public IExchangeFamilyDescription Description => this;

    /// <summary>
    /// A property of this family, named <paramref name="name"/>, whose values are of type <typeparamref name="T"/>.
    /// </summary>
    protected IExchangePropertyDescription<T> Property<T>(string name) => new ExchangePropertyDescription<T>(name, this);

    /// <summary>
    /// A property of this family, named <paramref name="name"/>, whose values are the texts <paramref name="rangeValidValues"/>
    /// (any text when none is given).
    /// </summary>
    protected IExchangeCustomEnumPropertyDescription CustomEnumProperty(string name, params string[] rangeValidValues) =>
        new ExchangeCustomEnumPropertyDescription(name, this, (IEnumerable<string>)rangeValidValues);

    /// <inheritdoc/>
    public override string ToString() => Name;
}
