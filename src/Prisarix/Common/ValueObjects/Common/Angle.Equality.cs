using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Angle
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Angle other)
    {
        return Radian.Equals(other.Radian);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Radian.GetHashCode();
    }

    public static bool operator ==(Angle left, Angle right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Angle left, Angle right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Angle other, Angle epsilon)
    {
        return Radian.Equals(other.Radian, epsilon.Radian);
    }
}
