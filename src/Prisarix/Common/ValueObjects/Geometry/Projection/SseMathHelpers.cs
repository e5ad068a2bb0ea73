using System.Runtime.CompilerServices;
#if NETCOREAPP3_0_OR_GREATER
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
#endif

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

internal static class SseMathHelpers
{
    /// <summary>
    /// Returns the smaller of two values, compiling down to a single <c>minss</c> instruction on SSE-capable targets rather than
    /// <c>Math.Min</c>'s NaN-propagating handling.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static float FastMin(float a, float b)
    {
#if NETCOREAPP3_0_OR_GREATER
        if (Sse.IsSupported)
        {
            // minss returns the second operand when either value is NaN or both are zero, so
            // FastMin(NaN, 1) is 1 and FastMin(1, NaN) is NaN, unlike Math.Min.
            return Vector128.CreateScalarUnsafe(a).WithElement(0, Sse.MinScalar(Vector128.CreateScalarUnsafe(a), Vector128.CreateScalarUnsafe(b)).ToScalar()).ToScalar();
        }
#endif

        // Same NaN behaviour as the SSE path: a false comparison picks b.
        float result = a < b ? a : b;

        return result;
    }

    /// <summary>
    /// Returns the larger of two values, using <c>maxss</c> on SSE-capable targets - see <see cref="FastMin"/>.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static float FastMax(float a, float b)
    {
#if NETCOREAPP3_0_OR_GREATER
        if (Sse.IsSupported)
        {
            // maxss follows the same rule as minss: the second operand is returned whenever either
            // value is NaN.
            return Vector128.CreateScalarUnsafe(a).WithElement(0, Sse.MaxScalar(Vector128.CreateScalarUnsafe(a), Vector128.CreateScalarUnsafe(b)).ToScalar()).ToScalar();
        }
#endif

        float result = a > b ? a : b;

        return result;
    }
}
