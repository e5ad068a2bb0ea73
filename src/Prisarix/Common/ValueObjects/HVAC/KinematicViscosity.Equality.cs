using System;

namespace Prisarix.Common.ValueObjects.HVAC;

public readonly partial struct KinematicViscosity
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(KinematicViscosity other)
    {
        return SquareMeterPerSecond.Equals(other.SquareMeterPerSecond);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return SquareMeterPerSecond.GetHashCode();
    }

    public static bool operator ==(KinematicViscosity left, KinematicViscosity right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(KinematicViscosity left, KinematicViscosity right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(KinematicViscosity other, KinematicViscosity epsilon)
    {
        return SquareMeterPerSecond.Equals(other.SquareMeterPerSecond, epsilon.SquareMeterPerSecond);
    }
}
