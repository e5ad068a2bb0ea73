using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// An area in square metres. The value is kept in the SI unit (m²); create and read it through
    /// <see cref="Access.ValueObjectsAccess.SquareMeter"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct SquareMeter : IEquatable<SquareMeter>, IComparable<SquareMeter>, IComparable
    {
        public static readonly SquareMeter Zero = new SquareMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 m².
        /// </summary>
        public static readonly SquareMeter Epsilon = new SquareMeter(1e-9);

        public static readonly SquareMeter MaxValue = new SquareMeter(double.MaxValue);

        internal readonly double Value;

        internal SquareMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in SquareMeter other, in SquareMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in SquareMeter other, in SquareMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in SquareMeter other, in SquareMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in SquareMeter other, in SquareMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in SquareMeter other, in SquareMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(SquareMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is SquareMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(SquareMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is SquareMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(SquareMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " m²";

        public static SquareMeter operator +(in SquareMeter left, in SquareMeter right) => new SquareMeter(left.Value + right.Value);

        public static SquareMeter operator -(in SquareMeter left, in SquareMeter right) => new SquareMeter(left.Value - right.Value);

        public static SquareMeter operator -(in SquareMeter value) => new SquareMeter(-value.Value);

        public static SquareMeter operator *(in SquareMeter value, double scale) => new SquareMeter(value.Value * scale);

        public static SquareMeter operator *(double scale, in SquareMeter value) => new SquareMeter(scale * value.Value);

        public static SquareMeter operator /(in SquareMeter value, double scale) => new SquareMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in SquareMeter left, in SquareMeter right) => left.Value / right.Value;

        public static bool operator ==(in SquareMeter left, in SquareMeter right) => left.Equals(right);

        public static bool operator !=(in SquareMeter left, in SquareMeter right) => !left.Equals(right);

        public static bool operator <(in SquareMeter left, in SquareMeter right) => left.Value < right.Value;

        public static bool operator >(in SquareMeter left, in SquareMeter right) => left.Value > right.Value;

        public static bool operator <=(in SquareMeter left, in SquareMeter right) => left.Value <= right.Value;

        public static bool operator >=(in SquareMeter left, in SquareMeter right) => left.Value >= right.Value;

        /// <summary>
        /// The side of a square of this area.
        /// </summary>
        public static Meter Sqrt(in SquareMeter area) => new Meter(Math.Sqrt(area.Value));

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static SquareMeter operator *(in SquareMeter value, in NonNegativeScalar ratio) => new SquareMeter(value.Value * ratio.Value);

        public static SquareMeter operator *(in NonNegativeScalar ratio, in SquareMeter value) => new SquareMeter(ratio.Value * value.Value);

        public static Meter operator /(in SquareMeter left, in Meter right) => new Meter(left.Value / right.Value);

        public static CubicMeter operator *(in SquareMeter left, in Meter right) => new CubicMeter(left.Value * right.Value);

        public static CubicMeterPerSecond operator *(in SquareMeter left, in MeterPerSecond right) => new CubicMeterPerSecond(left.Value * right.Value);

        public static KilogramPerMeter operator *(in SquareMeter left, in KilogramPerCubicMeter right) => new KilogramPerMeter(left.Value * right.Value);
    }
}
