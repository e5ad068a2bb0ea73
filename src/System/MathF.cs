namespace System;

/// <summary>
/// The single-precision maths that .NET Framework 4.8 lacks: each member forwards to <see cref="Math"/> and
/// casts the result back to <see cref="float"/>. Only the members the projection code calls.
/// </summary>
internal static class MathF
{
    public static float Abs(float x) => Math.Abs(x);

    public static float Min(float x, float y) => Math.Min(x, y);

    public static float Max(float x, float y) => Math.Max(x, y);

    public static float Floor(float x) => (float)Math.Floor(x);

    public static float Ceiling(float x) => (float)Math.Ceiling(x);

    /// <summary>
    /// Rounds to the nearest integral value, halves to even, as <see cref="Math.Round(double)"/> does.
    /// </summary>
    public static float Round(float x) => (float)Math.Round(x);

    public static float Sqrt(float x) => (float)Math.Sqrt(x);

    public static float Cos(float x) => (float)Math.Cos(x);

    /// <summary>
    /// Returns the next float that compares greater than <paramref name="x"/>: NaN and positive infinity stay as
    /// they are, negative infinity gives <see cref="float.MinValue"/>, and both zeros give <see cref="float.Epsilon"/>.
    /// </summary>
    public static unsafe float BitIncrement(float x)
    {
        int bits = *(int*)&x;

        if ((bits & 0x7F800000) == 0x7F800000)
        {
            // NaN or an infinity.
            return bits == unchecked((int)0xFF800000) ? float.MinValue : x;
        }

        if (bits == unchecked((int)0x80000000))
        {
            // -0.0
            return float.Epsilon;
        }

        // A negative value moves towards zero, a positive one away from it.
        bits += bits < 0 ? -1 : +1;
        return *(float*)&bits;
    }
}
