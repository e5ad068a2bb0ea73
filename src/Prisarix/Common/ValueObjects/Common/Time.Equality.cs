using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Time
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Time other)
    {
        return Second.Equals(other.Second);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Second.GetHashCode();
    }

    public static bool operator ==(Time left, Time right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Time left, Time right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Time other, Time epsilon)
    {
        return Second.Equals(other.Second, epsilon.Second);
    }
}
