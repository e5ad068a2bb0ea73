using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A volume in cubic metres. The value is kept in the SI unit (m³); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct CubicMeter : IEquatable<CubicMeter>, IComparable<CubicMeter>, IComparable
    {
        public static readonly CubicMeter Zero = new CubicMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 m³.
        /// </summary>
        public static readonly CubicMeter Epsilon = new CubicMeter(1e-9);

        public static readonly CubicMeter MaxValue = new CubicMeter(double.MaxValue);

        internal readonly double Value;

        internal CubicMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in CubicMeter other, in CubicMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in CubicMeter other, in CubicMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in CubicMeter other, in CubicMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in CubicMeter other, in CubicMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in CubicMeter other, in CubicMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(CubicMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is CubicMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(CubicMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is CubicMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(CubicMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " m³";

        public static CubicMeter operator +(in CubicMeter left, in CubicMeter right) => new CubicMeter(left.Value + right.Value);

        public static CubicMeter operator -(in CubicMeter left, in CubicMeter right) => new CubicMeter(left.Value - right.Value);

        public static CubicMeter operator -(in CubicMeter value) => new CubicMeter(-value.Value);

        public static CubicMeter operator *(in CubicMeter value, double scale) => new CubicMeter(value.Value * scale);

        public static CubicMeter operator *(double scale, in CubicMeter value) => new CubicMeter(scale * value.Value);

        public static CubicMeter operator /(in CubicMeter value, double scale) => new CubicMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in CubicMeter left, in CubicMeter right) => left.Value / right.Value;

        public static bool operator ==(in CubicMeter left, in CubicMeter right) => left.Equals(right);

        public static bool operator !=(in CubicMeter left, in CubicMeter right) => !left.Equals(right);

        public static bool operator <(in CubicMeter left, in CubicMeter right) => left.Value < right.Value;

        public static bool operator >(in CubicMeter left, in CubicMeter right) => left.Value > right.Value;

        public static bool operator <=(in CubicMeter left, in CubicMeter right) => left.Value <= right.Value;

        public static bool operator >=(in CubicMeter left, in CubicMeter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static CubicMeter operator *(in CubicMeter value, in NonNegativeScalar ratio) => new CubicMeter(value.Value * ratio.Value);

        public static CubicMeter operator *(in NonNegativeScalar ratio, in CubicMeter value) => new CubicMeter(ratio.Value * value.Value);

        public static SquareMeter operator /(in CubicMeter left, in Meter right) => new SquareMeter(left.Value / right.Value);

        public static Meter operator /(in CubicMeter left, in SquareMeter right) => new Meter(left.Value / right.Value);

        public static CubicMeterPerSecond operator /(in CubicMeter left, in Second right) => new CubicMeterPerSecond(left.Value / right.Value);

        public static Kilogram operator *(in CubicMeter left, in KilogramPerCubicMeter right) => new Kilogram(left.Value * right.Value);
    }
}
