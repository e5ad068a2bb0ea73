using System;

namespace Prisarix.Common.ValueObjects.Electricity;

public readonly partial struct Resistance
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Resistance other)
    {
        return Ohm.Equals(other.Ohm);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Ohm.GetHashCode();
    }

    public static bool operator ==(Resistance left, Resistance right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Resistance left, Resistance right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Resistance other, Resistance epsilon)
    {
        return Ohm.Equals(other.Ohm, epsilon.Ohm);
    }
}
