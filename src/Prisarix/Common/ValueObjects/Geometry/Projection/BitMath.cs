using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The bit-twiddling helpers of <c>System.Numerics.BitOperations</c> that .NET Framework 4.8 lacks.
/// </summary>
internal static class BitMath
{
    /// <summary>
    /// The least power of two not below <paramref name="value"/>; 0 for 0 and for values above 2^31.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint RoundUpToPowerOf2(uint value)
    {
        value--;
        value |= value >> 1;
        value |= value >> 2;
        value |= value >> 4;
        value |= value >> 8;
        value |= value >> 16;
        return value + 1;
    }

    /// <summary>
    /// The integer base-2 logarithm of <paramref name="value"/>, the index of its highest set bit;
    /// 0 for 0, as in the BCL.
    /// </summary>
    public static int Log2(uint value)
    {
        int result = 0;
        while ((value >>= 1) != 0)
        {
            result++;
        }

        return result;
    }
}
