using System;
using System.Globalization;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Comparisons of doubles within a tolerance, angle conversions and formatting.
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>
        /// The tolerance used when a caller gives none.
        /// </summary>
        public const double DefaultEpsilon = 1e-05;

        /// <summary>
        /// Whether <paramref name="value"/> and <paramref name="other"/> differ by at most <paramref name="epsilon"/>.
        /// </summary>
        public static bool EqualsWithEpsilon(this double value, double other, double epsilon = DefaultEpsilon) =>
            value == other || Math.Abs(value - other) <= epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> and <paramref name="other"/> differ by at most
        /// <paramref name="percents"/> per cent of the larger of their magnitudes (equal zeros match).
        /// </summary>
        public static bool EqualsWithPrecisionInPercents(this double value, double other, double percents) =>
            value == other || Math.Abs(value - other) <= Math.Max(Math.Abs(value), Math.Abs(other)) * percents / 100.0;

        /// <summary>
        /// Whether <paramref name="value"/> and <paramref name="other"/> differ by at most <paramref name="epsilon"/>.
        /// </summary>
        public static bool EqualsWithEpsilon(this float value, float other, double epsilon = DefaultEpsilon) =>
            value == other || Math.Abs(value - other) <= epsilon;

        /// <summary>
        /// Compares within a tolerance: 0 when the values differ by at most <paramref name="epsilon"/>,
        /// else -1 when <paramref name="value"/> is the smaller and 1 when it is the greater.
        /// </summary>
        public static int CompareWithEpsilon(this double value, double other, double epsilon = DefaultEpsilon) =>
            value.EqualsWithEpsilon(other, epsilon) ? 0 : value < other ? -1 : 1;

        /// <summary>
        /// Whether <paramref name="value"/> is within <paramref name="epsilon"/> of zero.
        /// </summary>
        public static bool IsZero(this double value, double epsilon = DefaultEpsilon) => Math.Abs(value) <= epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is farther than <paramref name="epsilon"/> from zero.
        /// </summary>
        public static bool NotZero(this double value, double epsilon = DefaultEpsilon) => !value.IsZero(epsilon);

        /// <summary>
        /// Whether <paramref name="value"/> is less than <paramref name="other"/> by more than <paramref name="epsilon"/>.
        /// </summary>
        public static bool Less(this double value, double other, double epsilon = DefaultEpsilon) => value < other - epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is greater than <paramref name="other"/> by more than <paramref name="epsilon"/>.
        /// </summary>
        public static bool Greater(this double value, double other, double epsilon = DefaultEpsilon) => value > other + epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is less than <paramref name="other"/> or equal to it within <paramref name="epsilon"/>.
        /// </summary>
        public static bool LessOrEqual(this double value, double other, double epsilon = DefaultEpsilon) => value <= other + epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is greater than <paramref name="other"/> or equal to it within <paramref name="epsilon"/>.
        /// </summary>
        public static bool GreaterOrEqual(this double value, double other, double epsilon = DefaultEpsilon) => value >= other - epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is negative or zero within <paramref name="epsilon"/>.
        /// </summary>
        public static bool NegativeOrZero(this double value, double epsilon = DefaultEpsilon) => value <= epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is positive or zero within <paramref name="epsilon"/>.
        /// </summary>
        public static bool PositiveOrZero(this double value, double epsilon = DefaultEpsilon) => value >= -epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> is a finite number greater than <paramref name="epsilon"/>, as a length,
        /// mass or factor must be.
        /// </summary>
        public static bool IsValidPositiveMeasure(this double value, double epsilon = DefaultEpsilon) =>
            !double.IsNaN(value) && !double.IsInfinity(value) && value > epsilon;

        /// <summary>
        /// Whether <paramref name="value"/> lies in [<paramref name="minimum"/>, <paramref name="maximum"/>], each bound widened by <paramref name="epsilon"/>.
        /// </summary>
        public static bool InInterval(this double value, double minimum, double maximum, double epsilon = DefaultEpsilon) =>
            value >= minimum - epsilon && value <= maximum + epsilon;

        /// <summary>
        /// The value at <paramref name="value"/> of the line through (<paramref name="x0"/>, <paramref name="y0"/>)
        /// and (<paramref name="x1"/>, <paramref name="y1"/>); outside [x0, x1] the line is extended.
        /// For example 15.Interpolate(10, 20, 100, 200) is 150.
        /// </summary>
        /// <exception cref="ArgumentException"><paramref name="x0"/> equals <paramref name="x1"/>.</exception>
        public static double Interpolate(this double value, double x0, double x1, double y0, double y1)
        {
            if (x0.EqualsWithEpsilon(x1, 0))
                throw new ArgumentException("The two abscissas are equal.", nameof(x1));
            return y0 + (value - x0) * (y1 - y0) / (x1 - x0);
        }

        /// <summary>
        /// The angle in radians of an angle given in degrees.
        /// </summary>
        public static double ToRadians(this double degrees) => degrees * Math.PI / 180.0;

        /// <summary>
        /// The angle in degrees of an angle given in radians.
        /// </summary>
        public static double ToDegrees(this double radians) => radians * 180.0 / Math.PI;

        /// <summary>
        /// The sign of the value: -1 below zero, 0 at zero and 1 above it (the sign of an angle picks the turn's direction).
        /// </summary>
        public static int Sign(this double value) => Math.Sign(value);

        /// <summary>
        /// The value rounded to <paramref name="digits"/> fractional digits, halves away from zero (2.345 to 2 digits gives 2.35).
        /// </summary>
        public static double Round(this double value, int digits) => Math.Round(value, digits, MidpointRounding.AwayFromZero);

        /// <summary>
        /// The value written with the invariant culture (a dot before the fractional digits).
        /// </summary>
        public static string ToInvariantString(this double value, string format = null) =>
            value.ToString(format, CultureInfo.InvariantCulture);

        /// <summary>
        /// The value as documents show it: in the current culture, with at most three fractional digits and no
        /// trailing zeros (2.5 gives "2,5" in Russian, 3.0 gives "3").
        /// </summary>
        public static string ToCwFormatedString(this double value) =>
            value.ToString("0.###", CultureInfo.CurrentCulture);
    }
}
