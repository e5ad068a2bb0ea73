using System;

namespace Prisarix.Common.ValueObjects.HVAC;

public readonly partial struct VolumetricFlow
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(VolumetricFlow other)
    {
        return CubicMeterPerSecond.Equals(other.CubicMeterPerSecond);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return CubicMeterPerSecond.GetHashCode();
    }

    public static bool operator ==(VolumetricFlow left, VolumetricFlow right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(VolumetricFlow left, VolumetricFlow right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(VolumetricFlow other, VolumetricFlow epsilon)
    {
        return CubicMeterPerSecond.Equals(other.CubicMeterPerSecond, epsilon.CubicMeterPerSecond);
    }
}
