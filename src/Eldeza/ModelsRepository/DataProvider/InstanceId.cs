using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of an instance (of a product, a level or another family) in the models repository.
/// </summary>
public sealed class InstanceId : IEquatable<InstanceId>
{
    /// <summary> The identifier of no instance. </summary>
    public static InstanceId Empty { get; } = new(Guid.Empty);

    public InstanceId(Guid value)
    {
        Value = value;
    }

    /// <summary> The identifier's value. </summary>
    public Guid Value { get; }

    /// <summary> True for <see cref="Empty"/>. </summary>
    public bool IsEmpty => Value == Guid.Empty;

    /// <summary> The same object as a repository object id. </summary>
    public RepositoryObjectId RepositoryObjectId => new(Value);

    /// <summary> The same object as a data object id. </summary>
    public DataObjectId DataObjectId => new(Value);

    public bool Equals(InstanceId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as InstanceId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();

    public static bool operator ==(InstanceId? left, InstanceId? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(InstanceId? left, InstanceId? right) => !(left == right);
}
