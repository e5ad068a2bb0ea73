using System.Numerics;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

internal static class Simd
{
    /// <summary>
    /// Number of <see cref="float"/> lanes per <see cref="Vector{T}"/>.
    /// </summary>
    public static int Width => Vector<float>.Count;

    /// <summary>
    /// Rounds <paramref name="count"/> up to the nearest multiple of <see cref="Width"/>.
    /// </summary>
    /// <param name="count">Quantity to round up.</param>
    /// <returns>Rounded up to the nearest multiple of <see cref="Width"/>.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int PadToWidth(int count)
    {
        // Integer rounding up: with Width 8, a count of 13 gives (13 + 7) / 8 * 8 = 16, and 16
        // stays 16. Zero gives 0; counts near int.MaxValue overflow.
        int result = (count + Width - 1) / Width * Width;

        return result;
    }
}
