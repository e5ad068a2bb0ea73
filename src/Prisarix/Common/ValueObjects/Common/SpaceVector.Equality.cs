/*
 * Compares X, Y and Z exactly through their own Equals and hashes the same three members, so
 * vectors that are equal share a hash code; == and != only forward to Equals.
 */
using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct SpaceVector
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(SpaceVector other)
    {
        return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(X, Y, Z);
    }

    public static bool operator ==(SpaceVector left, SpaceVector right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(SpaceVector left, SpaceVector right)
    {
        return !(left == right);
    }
}
