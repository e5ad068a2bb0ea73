using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Speed
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Speed other)
    {
        return MeterPerSecond.Equals(other.MeterPerSecond);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return MeterPerSecond.GetHashCode();
    }

    public static bool operator ==(Speed left, Speed right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Speed left, Speed right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Speed other, Speed epsilon)
    {
        return MeterPerSecond.Equals(other.MeterPerSecond, epsilon.MeterPerSecond);
    }
}
