using System;

namespace Prisarix.Common.ValueObjects.HVAC;

public readonly partial struct PressurePerUnit
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(PressurePerUnit other)
    {
        return PascalPerMeter.Equals(other.PascalPerMeter);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return PascalPerMeter.GetHashCode();
    }

    public static bool operator ==(PressurePerUnit left, PressurePerUnit right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(PressurePerUnit left, PressurePerUnit right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(PressurePerUnit other, PressurePerUnit epsilon)
    {
        return PascalPerMeter.Equals(other.PascalPerMeter, epsilon.PascalPerMeter);
    }
}
