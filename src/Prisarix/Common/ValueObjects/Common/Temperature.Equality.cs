using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Temperature
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Temperature other)
    {
        return Kelvin.Equals(other.Kelvin);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Kelvin.GetHashCode();
    }

    public static bool operator ==(Temperature left, Temperature right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Temperature left, Temperature right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Temperature other, Temperature epsilon)
    {
        return Kelvin.Equals(other.Kelvin, epsilon.Kelvin);
    }
}
