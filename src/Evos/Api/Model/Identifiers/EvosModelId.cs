using System;

namespace Evos.Api.Model.Identifiers;

/// <summary>
/// The identifier of an object (a product) stored in the model repository, in its serialized form.
/// </summary>
public sealed class EvosModelId : IEquatable<EvosModelId>
{
    /// <summary>
    /// An identifier of serialized form <paramref name="serializedValue"/>.
    /// </summary>
    public EvosModelId(string serializedValue)
    {
        if (string.IsNullOrEmpty(serializedValue))
        {
            throw new ArgumentException("The identifier must not be empty.", nameof(serializedValue));
        }
        SerializedValue = serializedValue;
    }

    /// <summary> The serialized form of the identifier. </summary>
    public string SerializedValue { get; }

    /// <inheritdoc/>
    public bool Equals(EvosModelId? other) => other is not null && string.Equals(SerializedValue, other.SerializedValue, StringComparison.Ordinal);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as EvosModelId);

    /// <inheritdoc/>
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(SerializedValue);

    /// <inheritdoc/>
    public override string ToString() => SerializedValue;
}
