using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A volumetric flow in cubic metres per second. The value is kept in the SI unit (m³/s); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct CubicMeterPerSecond : IEquatable<CubicMeterPerSecond>, IComparable<CubicMeterPerSecond>, IComparable
    {
        public static readonly CubicMeterPerSecond Zero = new CubicMeterPerSecond(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 m³/s.
        /// </summary>
        public static readonly CubicMeterPerSecond Epsilon = new CubicMeterPerSecond(1e-9);

        public static readonly CubicMeterPerSecond MaxValue = new CubicMeterPerSecond(double.MaxValue);

        internal readonly double Value;

        internal CubicMeterPerSecond(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in CubicMeterPerSecond other, in CubicMeterPerSecond epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in CubicMeterPerSecond other, in CubicMeterPerSecond epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in CubicMeterPerSecond other, in CubicMeterPerSecond epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in CubicMeterPerSecond other, in CubicMeterPerSecond epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in CubicMeterPerSecond other, in CubicMeterPerSecond epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(CubicMeterPerSecond other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is CubicMeterPerSecond other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(CubicMeterPerSecond other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is CubicMeterPerSecond other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(CubicMeterPerSecond)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " m³/s";

        public static CubicMeterPerSecond operator +(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => new CubicMeterPerSecond(left.Value + right.Value);

        public static CubicMeterPerSecond operator -(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => new CubicMeterPerSecond(left.Value - right.Value);

        public static CubicMeterPerSecond operator -(in CubicMeterPerSecond value) => new CubicMeterPerSecond(-value.Value);

        public static CubicMeterPerSecond operator *(in CubicMeterPerSecond value, double scale) => new CubicMeterPerSecond(value.Value * scale);

        public static CubicMeterPerSecond operator *(double scale, in CubicMeterPerSecond value) => new CubicMeterPerSecond(scale * value.Value);

        public static CubicMeterPerSecond operator /(in CubicMeterPerSecond value, double scale) => new CubicMeterPerSecond(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value / right.Value;

        public static bool operator ==(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Equals(right);

        public static bool operator !=(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => !left.Equals(right);

        public static bool operator <(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value < right.Value;

        public static bool operator >(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value > right.Value;

        public static bool operator <=(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value <= right.Value;

        public static bool operator >=(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static CubicMeterPerSecond operator *(in CubicMeterPerSecond value, in NonNegativeScalar ratio) => new CubicMeterPerSecond(value.Value * ratio.Value);

        public static CubicMeterPerSecond operator *(in NonNegativeScalar ratio, in CubicMeterPerSecond value) => new CubicMeterPerSecond(ratio.Value * value.Value);

        public static CubicMeter operator *(in CubicMeterPerSecond left, in Second right) => new CubicMeter(left.Value * right.Value);

        public static MeterPerSecond operator /(in CubicMeterPerSecond left, in SquareMeter right) => new MeterPerSecond(left.Value / right.Value);

        public static SquareMeter operator /(in CubicMeterPerSecond left, in MeterPerSecond right) => new SquareMeter(left.Value / right.Value);
    }
}
