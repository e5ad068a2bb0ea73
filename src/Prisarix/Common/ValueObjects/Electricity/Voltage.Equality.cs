using System;

namespace Prisarix.Common.ValueObjects.Electricity;

public readonly partial struct Voltage
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Voltage other)
    {
        return Volt.Equals(other.Volt);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Volt.GetHashCode();
    }

    public static bool operator ==(Voltage left, Voltage right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Voltage left, Voltage right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(Voltage other, Voltage epsilon)
    {
        return Volt.Equals(other.Volt, epsilon.Volt);
    }
}
