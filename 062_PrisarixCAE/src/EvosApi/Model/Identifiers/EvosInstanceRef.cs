using System;

namespace Evos.Api.Model.Identifiers;

/// <summary>
/// A reference to an instance (a level, a room ...) inside a product of the collaboration repository,
/// in its serialized form. Two references are equal when their serialized values are equal.
/// </summary>
public sealed class EvosInstanceRef : IEquatable<EvosInstanceRef>
{
    /// <summary>
    /// The serialized value of the reference, as the repository writes it.
    /// </summary>
    public string SerializedValue { get; init; }

    /// <inheritdoc/>
    public bool Equals(EvosInstanceRef other) => other is not null && string.Equals(SerializedValue, other.SerializedValue, StringComparison.Ordinal);

    /// <inheritdoc/>
    public override bool Equals(object obj) => Equals(obj as EvosInstanceRef);

    /// <inheritdoc/>
    public override int GetHashCode() => SerializedValue == null ? 0 : StringComparer.Ordinal.GetHashCode(SerializedValue);

    /// <inheritdoc/>
    public override string ToString() => SerializedValue ?? string.Empty;
}
