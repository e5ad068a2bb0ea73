using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// An electric resistance in ohms. The value is kept in the SI unit (Ω); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Ohm : IEquatable<Ohm>, IComparable<Ohm>, IComparable
    {
        public static readonly Ohm Zero = new Ohm(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 Ω.
        /// </summary>
        public static readonly Ohm Epsilon = new Ohm(1e-9);

        public static readonly Ohm MaxValue = new Ohm(double.MaxValue);

        internal readonly double Value;

        internal Ohm(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Ohm other, in Ohm epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Ohm other, in Ohm epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Ohm other, in Ohm epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Ohm other, in Ohm epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Ohm other, in Ohm epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Ohm other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Ohm other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Ohm other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Ohm other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Ohm)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " Ω";

        public static Ohm operator +(in Ohm left, in Ohm right) => new Ohm(left.Value + right.Value);

        public static Ohm operator -(in Ohm left, in Ohm right) => new Ohm(left.Value - right.Value);

        public static Ohm operator -(in Ohm value) => new Ohm(-value.Value);

        public static Ohm operator *(in Ohm value, double scale) => new Ohm(value.Value * scale);

        public static Ohm operator *(double scale, in Ohm value) => new Ohm(scale * value.Value);

        public static Ohm operator /(in Ohm value, double scale) => new Ohm(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Ohm left, in Ohm right) => left.Value / right.Value;

        public static bool operator ==(in Ohm left, in Ohm right) => left.Equals(right);

        public static bool operator !=(in Ohm left, in Ohm right) => !left.Equals(right);

        public static bool operator <(in Ohm left, in Ohm right) => left.Value < right.Value;

        public static bool operator >(in Ohm left, in Ohm right) => left.Value > right.Value;

        public static bool operator <=(in Ohm left, in Ohm right) => left.Value <= right.Value;

        public static bool operator >=(in Ohm left, in Ohm right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Ohm operator *(in Ohm value, in NonNegativeScalar ratio) => new Ohm(value.Value * ratio.Value);

        public static Ohm operator *(in NonNegativeScalar ratio, in Ohm value) => new Ohm(ratio.Value * value.Value);

        public static Volt operator *(in Ohm left, in Ampere right) => new Volt(left.Value * right.Value);

        public static OhmPerMeter operator /(in Ohm left, in Meter right) => new OhmPerMeter(left.Value / right.Value);

        public static Meter operator /(in Ohm left, in OhmPerMeter right) => new Meter(left.Value / right.Value);
    }
}
