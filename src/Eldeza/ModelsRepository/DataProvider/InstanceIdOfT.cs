using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of an instance that carries the facade <typeparamref name="T"/>.
/// </summary>
public sealed class InstanceId<T> : IEquatable<InstanceId<T>>
    where T : class
{
    public InstanceId(Guid value)
    {
        Value = value;
    }

    /// <summary> The identifier's value. </summary>
    public Guid Value { get; }

    /// <summary> The same instance as an <see cref="InstanceId"/> of no facade. </summary>
    public InstanceId AsUntyped() => new(Value);

    public bool Equals(InstanceId<T>? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as InstanceId<T>);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
}
