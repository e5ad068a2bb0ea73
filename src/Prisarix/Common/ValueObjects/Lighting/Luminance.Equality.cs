using System;

namespace Prisarix.Common.ValueObjects.Lighting;

public readonly partial struct Luminance
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Luminance other)
    {
        return CandelaPerSquareMeter.Equals(other.CandelaPerSquareMeter);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return CandelaPerSquareMeter.GetHashCode();
    }

    public static bool operator ==(Luminance left, Luminance right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Luminance left, Luminance right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Luminance other, Luminance epsilon)
    {
        return CandelaPerSquareMeter.Equals(other.CandelaPerSquareMeter, epsilon.CandelaPerSquareMeter);
    }
}
