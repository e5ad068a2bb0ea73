using System;

namespace Prisarix.Common.ValueObjects.Lighting;

public readonly partial struct LuminousFlux
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(LuminousFlux other)
    {
        return Lumen.Equals(other.Lumen);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Lumen.GetHashCode();
    }

    public static bool operator ==(LuminousFlux left, LuminousFlux right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(LuminousFlux left, LuminousFlux right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
    /// </summary>
    public bool Equals(LuminousFlux other, LuminousFlux epsilon)
    {
        return Lumen.Equals(other.Lumen, epsilon.Lumen);
    }
}
