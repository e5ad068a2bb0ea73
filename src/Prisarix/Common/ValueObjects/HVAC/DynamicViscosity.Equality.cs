using System;

namespace Prisarix.Common.ValueObjects.HVAC;

public readonly partial struct DynamicViscosity
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(DynamicViscosity other)
    {
        return PascalSecond.Equals(other.PascalSecond);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return PascalSecond.GetHashCode();
    }

    public static bool operator ==(DynamicViscosity left, DynamicViscosity right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(DynamicViscosity left, DynamicViscosity right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(DynamicViscosity other, DynamicViscosity epsilon)
    {
        return PascalSecond.Equals(other.PascalSecond, epsilon.PascalSecond);
    }
}
