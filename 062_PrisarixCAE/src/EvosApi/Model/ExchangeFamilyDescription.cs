using System;

namespace Evos.Api.Model;

/// <summary>
/// A family of properties of the exchange model, known by its name.
/// </summary>
public class ExchangeFamilyDescription : IExchangeFamilyDescription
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
    /// A property of this family, named <paramref name="name"/>, whose values are of type <typeparamref name="T"/>.
    /// </summary>
    protected IExchangePropertyDescription<T> Property<T>(string name) => new ExchangePropertyDescription<T>(name, this);

    /// <inheritdoc/>
    public override string ToString() => Name;
}
