using System;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Comparisons of decimals within a tolerance.
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        /// The tolerance used when a caller gives none.
        /// </summary>
        public const decimal DefaultEpsilon = 0.00001m;

        /// <summary>
        /// Whether <paramref name="value"/> is within <paramref name="epsilon"/> of zero.
        /// </summary>
        public static bool IsZero(this decimal value, decimal epsilon = DefaultEpsilon) => Math.Abs(value) <= epsilon;
    }
}
