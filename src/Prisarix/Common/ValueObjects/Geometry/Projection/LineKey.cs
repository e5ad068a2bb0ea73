using System;
using System.Linq;
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Canonical integer representation of a 2D line, independent of the direction of the
/// underlying segment. Endpoints are quantised to a 1e-4 grid; the key holds the
/// gcd-reduced, sign-normalised direction (Dx, Dy) and the exact int64 cross product
/// of that direction with the start point.
/// </summary>
internal readonly struct LineKey
    : IEquatable<LineKey>
{
    /// <summary>
    /// For the same key, sign normalisation keeps _dyReduced ≥ 0, and _dxReduced &gt; 0 when
    /// _dyReduced is 0.
    /// </summary>
    private readonly int _dxReduced,
                         _dyReduced;
    private readonly long _offsetCross;

    public LineKey(int dxReduced, int dyReduced, long offsetCross)
    {
        _dxReduced = dxReduced;
        _dyReduced = dyReduced;
        _offsetCross = offsetCross;
    }

    public bool Equals(LineKey other)
        => _dxReduced == other._dxReduced
        && _dyReduced == other._dyReduced
        && _offsetCross == other._offsetCross;

    public override bool Equals(object? obj) => obj is LineKey k && Equals(k);

    public override int GetHashCode() => HashCode.Combine(_dxReduced, _dyReduced, _offsetCross);

    /// <summary>
    /// Build the canonical key for the infinite line through <paramref name="a"/> and <paramref name="b"/>.
    ///
    /// Degenerate case: when the quantised endpoints coincide or the endpoints are closer than
    /// 1e-4, the key is built from hashes of the endpoints' bit patterns with an offset of 0.
    /// </summary>
    public static LineKey FromEndpoints(in Vector2 a, in Vector2 b)
    {
        // Quantising first makes the arithmetic exact; for example 1.23456 becomes 12346 grid
        // steps.
        long dxF = Quantize(a.X), dyF = Quantize(a.Y);
        long dxT = Quantize(b.X), dyT = Quantize(b.Y);

        long dx = dxT - dxF, dy = dyT - dyF;
        // For a degenerate segment the key depends on the exact float bits and the endpoint order,
        // so these keys match only for identical input.
        if ((dx == 0 && dy == 0) || Vector2.DistanceSquared(a, b) < 9.999999e-9f)
        {
            return new(
                System.HashCode.Combine(BitConverter.SingleToInt32Bits(a.X),
                                        BitConverter.SingleToInt32Bits(a.Y)),
                System.HashCode.Combine(BitConverter.SingleToInt32Bits(b.X),
                                        BitConverter.SingleToInt32Bits(b.Y)),
                0L);
        }

        // GCD-reduce (Dx, Dy); a positive common factor preserves the slope exactly.
        var g = GreatestCommonDivisor(Math.Abs(dx), Math.Abs(dy));
        // Example: (dx, dy) = (4, −6) gives g = 2, so (2, −3), which is then flipped to (−2, 3).
        dx /= g;
        dy /= g;

        // Sign-normalise (Dx, Dy) so both directions of the same edge give the same key.
        // A horizontal edge canonicalises to Dx>0, otherwise Dy>0.
        bool flip = dy < 0 || (dy == 0 && dx < 0);
        if (flip)
        {
            dx = -dx;
            dy = -dy;
        }

        // Exact int64 cross product of the reduced direction with the quantised start point.
        var offsetCross = checked(dx * dyF - dy * dxF);

        // Throws OverflowException if the reduced direction does not fit in int.
        return new(checked((int)dx), checked((int)dy), offsetCross);
    }

    // ────────────────────── helpers ──────────────────────

    // Quantises a coordinate to a 1e-4 grid.
    private static long Quantize(float v) => (long)MathF.Round(v / 0.0001f);

    /// <summary>
    /// The Euclidean algorithm on non-negative input; gcd(0, n) = n, which is never 0 here because
    /// dx and dy are not both 0.
    /// </summary>
    private static long GreatestCommonDivisor(long a, long b)
    {
        while (b != 0)
        {
            var t = b;
            b = a % b;
            a = t;
        }
        return a;
    }
}
