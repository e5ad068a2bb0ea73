using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A pressure in pascals. The value is kept in the SI unit (Pa); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Pascal : IEquatable<Pascal>, IComparable<Pascal>, IComparable
    {
        public static readonly Pascal Zero = new Pascal(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 Pa.
        /// </summary>
        public static readonly Pascal Epsilon = new Pascal(1e-9);

        public static readonly Pascal MaxValue = new Pascal(double.MaxValue);

        internal readonly double Value;

        internal Pascal(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Pascal other, in Pascal epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Pascal other, in Pascal epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Pascal other, in Pascal epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Pascal other, in Pascal epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Pascal other, in Pascal epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Pascal other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Pascal other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Pascal other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Pascal other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Pascal)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " Pa";

        public static Pascal operator +(in Pascal left, in Pascal right) => new Pascal(left.Value + right.Value);

        public static Pascal operator -(in Pascal left, in Pascal right) => new Pascal(left.Value - right.Value);

        public static Pascal operator -(in Pascal value) => new Pascal(-value.Value);

        public static Pascal operator *(in Pascal value, double scale) => new Pascal(value.Value * scale);

        public static Pascal operator *(double scale, in Pascal value) => new Pascal(scale * value.Value);

        public static Pascal operator /(in Pascal value, double scale) => new Pascal(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Pascal left, in Pascal right) => left.Value / right.Value;

        public static bool operator ==(in Pascal left, in Pascal right) => left.Equals(right);

        public static bool operator !=(in Pascal left, in Pascal right) => !left.Equals(right);

        public static bool operator <(in Pascal left, in Pascal right) => left.Value < right.Value;

        public static bool operator >(in Pascal left, in Pascal right) => left.Value > right.Value;

        public static bool operator <=(in Pascal left, in Pascal right) => left.Value <= right.Value;

        public static bool operator >=(in Pascal left, in Pascal right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Pascal operator *(in Pascal value, in NonNegativeScalar ratio) => new Pascal(value.Value * ratio.Value);

        public static Pascal operator *(in NonNegativeScalar ratio, in Pascal value) => new Pascal(ratio.Value * value.Value);

        public static PascalPerMeter operator /(in Pascal left, in Meter right) => new PascalPerMeter(left.Value / right.Value);

        public static PascalSecond operator *(in Pascal left, in Second right) => new PascalSecond(left.Value * right.Value);
    }
}
