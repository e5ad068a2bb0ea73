using System;

namespace Evos.CommonValueObjects;

/// <summary>
/// A value of a property whose values are a list of texts (an enumeration defined by the family).
/// </summary>
public sealed class CustomEnumValue : IEquatable<CustomEnumValue>
{
    /// <summary>
    /// A value of text <paramref name="value"/>.
    /// </summary>
    public CustomEnumValue(string value)
    {
        Value = value ?? throw new ArgumentNullException(nameof(value));
    }

    /// <summary> The text of the value. </summary>
    public string Value { get; }

    /// <inheritdoc/>
    public bool Equals(CustomEnumValue? other) => other is not null && string.Equals(Value, other.Value, StringComparison.Ordinal);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as CustomEnumValue);

    /// <inheritdoc/>
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    /// <inheritdoc/>
    public override string ToString() => Value;
}
