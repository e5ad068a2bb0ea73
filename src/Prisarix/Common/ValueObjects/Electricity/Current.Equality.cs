using System;

namespace Prisarix.Common.ValueObjects.Electricity;

public readonly partial struct Current
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Current other)
    {
        return Ampere.Equals(other.Ampere);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Ampere.GetHashCode();
    }

    public static bool operator ==(Current left, Current right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Current left, Current right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Current other, Current epsilon)
    {
        return Ampere.Equals(other.Ampere, epsilon.Ampere);
    }
}
