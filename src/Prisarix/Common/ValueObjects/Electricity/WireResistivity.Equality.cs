using System;

namespace Prisarix.Common.ValueObjects.Electricity;

public readonly partial struct WireResistivity
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(WireResistivity other)
    {
        return OhmPerMeter.Equals(other.OhmPerMeter);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return OhmPerMeter.GetHashCode();
    }

    public static bool operator ==(WireResistivity left, WireResistivity right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(WireResistivity left, WireResistivity right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(WireResistivity other, WireResistivity epsilon)
    {
        return OhmPerMeter.Equals(other.OhmPerMeter, epsilon.OhmPerMeter);
    }
}
