using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of a model (a product) in the models repository.
/// </summary>
public sealed class ModelId : IEquatable<ModelId>
{
    public ModelId(Guid value)
    {
        Value = value;
    }

    /// <summary> The identifier's value. </summary>
    public Guid Value { get; }

    public bool Equals(ModelId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as ModelId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();

    public static bool operator ==(ModelId? left, ModelId? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(ModelId? left, ModelId? right) => !(left == right);
}
