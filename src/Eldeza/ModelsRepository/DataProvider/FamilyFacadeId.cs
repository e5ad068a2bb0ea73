using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of a family facade (a family description) in the models repository.
/// </summary>
public readonly struct FamilyFacadeId : IEquatable<FamilyFacadeId>
{
    public FamilyFacadeId(Guid value)
    {
        Value = value;
    }

    /// <summary> The identifier's value. </summary>
    public Guid Value { get; }

    public Guid ToGuid() => Value;

    public bool Equals(FamilyFacadeId other) => Value.Equals(other.Value);

    public override bool Equals(object? obj) => obj is FamilyFacadeId other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();

    public static bool operator ==(FamilyFacadeId left, FamilyFacadeId right) => left.Equals(right);

    public static bool operator !=(FamilyFacadeId left, FamilyFacadeId right) => !left.Equals(right);
}
