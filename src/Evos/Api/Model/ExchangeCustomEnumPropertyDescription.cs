using System;
using System.Collections.Generic;
using System.Linq;
using Evos.CommonValueObjects;

namespace Evos.Api.Model;

/// <summary>
/// A property of a family whose values are texts of a list. Two descriptions are the same property
/// when their family names and names agree.
/// </summary>
public sealed class ExchangeCustomEnumPropertyDescription : IExchangeCustomEnumPropertyDescription, IEquatable<ExchangeCustomEnumPropertyDescription>
{
    /// <summary>
    /// A property named <paramref name="name"/> of <paramref name="familyDescription"/> taking the texts <paramref name="rangeValidValues"/>.
    /// </summary>
    public ExchangeCustomEnumPropertyDescription(string name, IExchangeFamilyDescription familyDescription, IEnumerable<string> rangeValidValues)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException("The property must have a name.", nameof(name));
        }
        Name = name;
        FamilyDescription = familyDescription ?? throw new ArgumentNullException(nameof(familyDescription));
        RangeValidValues = (rangeValidValues ?? Enumerable.Empty<string>()).ToList();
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
    public Type PropertyType => typeof(CustomEnumValue);

    /// <inheritdoc/>
    public IReadOnlyList<string> RangeValidValues { get; }

    /// <inheritdoc/>
    public bool Equals(ExchangeCustomEnumPropertyDescription? other) =>
        other is not null && Name == other.Name && FamilyDescription.Name == other.FamilyDescription.Name;

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ExchangeCustomEnumPropertyDescription);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Name, FamilyDescription.Name, typeof(CustomEnumValue));

    /// <inheritdoc/>
    public override string ToString() => $"{FamilyDescription.Name}.{Name}";
}
