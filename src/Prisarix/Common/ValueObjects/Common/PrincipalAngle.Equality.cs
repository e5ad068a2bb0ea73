using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct PrincipalAngle
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(PrincipalAngle other)
    {
        return Radian.Equals(other.Radian);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Radian.GetHashCode();
    }

    public static bool operator ==(PrincipalAngle left, PrincipalAngle right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(PrincipalAngle left, PrincipalAngle right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(PrincipalAngle other, PrincipalAngle epsilon)
    {
        return Radian.Equals(other.Radian, epsilon.Radian);
    }
}
