using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of an object (a product, an instance, a family) in the models repository.
/// </summary>
public sealed class RepositoryObjectId : IEquatable<RepositoryObjectId>
{
    /// <summary> The identifier of no object. </summary>
    public static RepositoryObjectId Empty { get; } = new(Guid.Empty);

    public RepositoryObjectId(Guid value)
    {
        Value = value;
    }

    public Guid Value { get; }

    public bool Equals(RepositoryObjectId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as RepositoryObjectId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
}

/// <summary>
/// The identifier of a data object inside a product (one of its instances).
/// </summary>
public sealed class DataObjectId : IEquatable<DataObjectId>
{
    public DataObjectId(Guid value)
    {
        Value = value;
    }

    public Guid Value { get; }

    public bool Equals(DataObjectId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as DataObjectId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
}
