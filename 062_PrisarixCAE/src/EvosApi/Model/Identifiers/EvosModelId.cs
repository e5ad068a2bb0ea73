using System;

namespace Evos.Api.Model.Identifiers;

/// <summary>
/// The id of a model object (a product) of the collaboration repository, in its serialized form.
/// Two ids are equal when their serialized values are equal, so an id can key a dictionary.
/// </summary>
public sealed class EvosModelId : IEquatable<EvosModelId>
{
    /// <summary>
    /// The serialized value of the id, as the repository writes it.
    /// </summary>
    public string SerializedValue { get; init; }

    /// <inheritdoc/>
    public bool Equals(EvosModelId other) => other is not null && string.Equals(SerializedValue, other.SerializedValue, StringComparison.Ordinal);

    /// <inheritdoc/>
    public override bool Equals(object obj) => Equals(obj as EvosModelId);

    /// <inheritdoc/>
    public override int GetHashCode() => SerializedValue == null ? 0 : StringComparer.Ordinal.GetHashCode(SerializedValue);

    /// <inheritdoc/>
    public override string ToString() => SerializedValue ?? string.Empty;
}
