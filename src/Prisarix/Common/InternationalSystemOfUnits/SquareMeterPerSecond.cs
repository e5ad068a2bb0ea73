using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A kinematic viscosity in square metres per second. The value is kept in the SI unit (m²/s); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct SquareMeterPerSecond : IEquatable<SquareMeterPerSecond>, IComparable<SquareMeterPerSecond>, IComparable
    {
        public static readonly SquareMeterPerSecond Zero = new SquareMeterPerSecond(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 m²/s.
        /// </summary>
        public static readonly SquareMeterPerSecond Epsilon = new SquareMeterPerSecond(1e-9);

        public static readonly SquareMeterPerSecond MaxValue = new SquareMeterPerSecond(double.MaxValue);

        internal readonly double Value;

        internal SquareMeterPerSecond(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in SquareMeterPerSecond other, in SquareMeterPerSecond epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in SquareMeterPerSecond other, in SquareMeterPerSecond epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in SquareMeterPerSecond other, in SquareMeterPerSecond epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in SquareMeterPerSecond other, in SquareMeterPerSecond epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in SquareMeterPerSecond other, in SquareMeterPerSecond epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(SquareMeterPerSecond other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is SquareMeterPerSecond other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(SquareMeterPerSecond other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is SquareMeterPerSecond other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(SquareMeterPerSecond)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " m²/s";

        public static SquareMeterPerSecond operator +(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => new SquareMeterPerSecond(left.Value + right.Value);

        public static SquareMeterPerSecond operator -(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => new SquareMeterPerSecond(left.Value - right.Value);

        public static SquareMeterPerSecond operator -(in SquareMeterPerSecond value) => new SquareMeterPerSecond(-value.Value);

        public static SquareMeterPerSecond operator *(in SquareMeterPerSecond value, double scale) => new SquareMeterPerSecond(value.Value * scale);

        public static SquareMeterPerSecond operator *(double scale, in SquareMeterPerSecond value) => new SquareMeterPerSecond(scale * value.Value);

        public static SquareMeterPerSecond operator /(in SquareMeterPerSecond value, double scale) => new SquareMeterPerSecond(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value / right.Value;

        public static bool operator ==(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Equals(right);

        public static bool operator !=(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => !left.Equals(right);

        public static bool operator <(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value < right.Value;

        public static bool operator >(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value > right.Value;

        public static bool operator <=(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value <= right.Value;

        public static bool operator >=(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static SquareMeterPerSecond operator *(in SquareMeterPerSecond value, in NonNegativeScalar ratio) => new SquareMeterPerSecond(value.Value * ratio.Value);

        public static SquareMeterPerSecond operator *(in NonNegativeScalar ratio, in SquareMeterPerSecond value) => new SquareMeterPerSecond(ratio.Value * value.Value);

        public static PascalSecond operator *(in SquareMeterPerSecond left, in KilogramPerCubicMeter right) => new PascalSecond(left.Value * right.Value);

        public static MeterPerSecond operator /(in SquareMeterPerSecond left, in Meter right) => new MeterPerSecond(left.Value / right.Value);

        public static Meter operator /(in SquareMeterPerSecond left, in MeterPerSecond right) => new Meter(left.Value / right.Value);
    }
}
