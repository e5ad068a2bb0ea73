using System;

namespace Prisarix.Common.ValueObjects.Common;

public sealed partial class Density
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Density? other)
    {
        return other is not null && (ReferenceEquals(this, other) || KilogramPerCubicMeter.Equals(other.KilogramPerCubicMeter));
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return KilogramPerCubicMeter.GetHashCode();
    }

    public static bool operator ==(Density? left, Density? right)
    {
        return left is null ? right is null : left.Equals(right);
    }

    public static bool operator !=(Density? left, Density? right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
    public bool Equals(Density other, DensityEpsilon epsilon)
    {
        if (other is null)
        {
            throw new ArgumentNullException(nameof(other));
        }

        return KilogramPerCubicMeter.Equals(other.KilogramPerCubicMeter, epsilon.Value);
    }
}
