using System;

namespace Evos.Api.Model.Identifiers;

/// <summary>
/// A reference to a product instance stored in the model repository, in its serialized form.
/// </summary>
public sealed class EvosInstanceRef : IEquatable<EvosInstanceRef>
{
    /// <summary>
    /// A reference of serialized form <paramref name="serializedValue"/>.
    /// </summary>
    public EvosInstanceRef(string serializedValue)
    {
        if (string.IsNullOrEmpty(serializedValue))
        {
            throw new ArgumentException("The reference must not be empty.", nameof(serializedValue));
        }
        SerializedValue = serializedValue;
    }

    /// <summary> The serialized form of the reference. </summary>
    public string SerializedValue { get; }

    /// <inheritdoc/>
    public bool Equals(EvosInstanceRef? other) => other is not null && string.Equals(SerializedValue, other.SerializedValue, StringComparison.Ordinal);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as EvosInstanceRef);

    /// <inheritdoc/>
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(SerializedValue);

    /// <inheritdoc/>
    public override string ToString() => SerializedValue;
}
