using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A speed in metres per second. The value is kept in the SI unit (m/s); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct MeterPerSecond : IEquatable<MeterPerSecond>, IComparable<MeterPerSecond>, IComparable
    {
        public static readonly MeterPerSecond Zero = new MeterPerSecond(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 m/s.
        /// </summary>
        public static readonly MeterPerSecond Epsilon = new MeterPerSecond(1e-9);

        public static readonly MeterPerSecond MaxValue = new MeterPerSecond(double.MaxValue);

        internal readonly double Value;

        internal MeterPerSecond(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in MeterPerSecond other, in MeterPerSecond epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in MeterPerSecond other, in MeterPerSecond epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in MeterPerSecond other, in MeterPerSecond epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in MeterPerSecond other, in MeterPerSecond epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in MeterPerSecond other, in MeterPerSecond epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(MeterPerSecond other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is MeterPerSecond other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(MeterPerSecond other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is MeterPerSecond other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(MeterPerSecond)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " m/s";

        public static MeterPerSecond operator +(in MeterPerSecond left, in MeterPerSecond right) => new MeterPerSecond(left.Value + right.Value);

        public static MeterPerSecond operator -(in MeterPerSecond left, in MeterPerSecond right) => new MeterPerSecond(left.Value - right.Value);

        public static MeterPerSecond operator -(in MeterPerSecond value) => new MeterPerSecond(-value.Value);

        public static MeterPerSecond operator *(in MeterPerSecond value, double scale) => new MeterPerSecond(value.Value * scale);

        public static MeterPerSecond operator *(double scale, in MeterPerSecond value) => new MeterPerSecond(scale * value.Value);

        public static MeterPerSecond operator /(in MeterPerSecond value, double scale) => new MeterPerSecond(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in MeterPerSecond left, in MeterPerSecond right) => left.Value / right.Value;

        public static bool operator ==(in MeterPerSecond left, in MeterPerSecond right) => left.Equals(right);

        public static bool operator !=(in MeterPerSecond left, in MeterPerSecond right) => !left.Equals(right);

        public static bool operator <(in MeterPerSecond left, in MeterPerSecond right) => left.Value < right.Value;

        public static bool operator >(in MeterPerSecond left, in MeterPerSecond right) => left.Value > right.Value;

        public static bool operator <=(in MeterPerSecond left, in MeterPerSecond right) => left.Value <= right.Value;

        public static bool operator >=(in MeterPerSecond left, in MeterPerSecond right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static MeterPerSecond operator *(in MeterPerSecond value, in NonNegativeScalar ratio) => new MeterPerSecond(value.Value * ratio.Value);

        public static MeterPerSecond operator *(in NonNegativeScalar ratio, in MeterPerSecond value) => new MeterPerSecond(ratio.Value * value.Value);

        public static Meter operator *(in MeterPerSecond left, in Second right) => new Meter(left.Value * right.Value);

        public static CubicMeterPerSecond operator *(in MeterPerSecond left, in SquareMeter right) => new CubicMeterPerSecond(left.Value * right.Value);

        public static SquareMeterPerSecond operator *(in MeterPerSecond left, in Meter right) => new SquareMeterPerSecond(left.Value * right.Value);
    }
}
