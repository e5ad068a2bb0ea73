using System;

namespace Prisarix.Common.ValueObjects.Electricity;

public readonly partial struct Power
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Power other)
    {
        return Watt.Equals(other.Watt);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Watt.GetHashCode();
    }

    public static bool operator ==(Power left, Power right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Power left, Power right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Power other, Power epsilon)
    {
        return Watt.Equals(other.Watt, epsilon.Watt);
    }
}
