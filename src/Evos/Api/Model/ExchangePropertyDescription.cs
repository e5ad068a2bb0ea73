using System;

namespace Evos.Api.Model;

/// <summary>
/// A property of a family whose values are of type <typeparamref name="T"/>. Two descriptions are
/// the same property when their family names, names and types agree.
/// </summary>
/// <typeparam name="T">The type of the property's values.</typeparam>
public sealed class ExchangePropertyDescription<T> : IExchangePropertyDescription<T>, IEquatable<ExchangePropertyDescription<T>>
{
    /// <summary>
    /// A property named <paramref name="name"/> of the family <paramref name="familyDescription"/>.
    /// </summary>
    public ExchangePropertyDescription(string name, IExchangeFamilyDescription familyDescription)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException("The property must have a name.", nameof(name));
        }
        Name = name;
        FamilyDescription = familyDescription ?? throw new ArgumentNullException(nameof(familyDescription));
    }

    /// <inheritdoc/>
    /// <summary>
    /// The category the property is shown under: the exchange families do not group their
    /// properties, so there is none.
    /// </summary>
    public string? CategoryName => null;

    public string Name { get; }

    /// <inheritdoc/>
    public IExchangeFamilyDescription FamilyDescription { get; }

    /// <inheritdoc/>
    public Type PropertyType => typeof(T);

    /// <inheritdoc/>
    public bool Equals(ExchangePropertyDescription<T>? other) =>
        other is not null && Name == other.Name && FamilyDescription.Name == other.FamilyDescription.Name;

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ExchangePropertyDescription<T>);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Name, FamilyDescription.Name, typeof(T));

    /// <inheritdoc/>
    public override string ToString() => $"{FamilyDescription.Name}.{Name}";
}
