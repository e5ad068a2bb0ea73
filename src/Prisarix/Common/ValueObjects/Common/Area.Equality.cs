using System;

namespace Prisarix.Common.ValueObjects.Common;

public sealed partial class Area
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(Area? other)
    {
        return other is not null && (ReferenceEquals(this, other) || SquareMeter.Equals(other.SquareMeter));
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return SquareMeter.GetHashCode();
    }

    public static bool operator ==(Area? left, Area? right)
    {
        return left is null ? right is null : left.Equals(right);
    }

    public static bool operator !=(Area? left, Area? right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
    public bool Equals(Area other, AreaEpsilon epsilon)
    {
        if (other is null)
        {
            throw new ArgumentNullException(nameof(other));
        }

        return SquareMeter.Equals(other.SquareMeter, epsilon.Value);
    }
}
