using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A resistance per length in ohms per metre. The value is kept in the SI unit (Ω/m); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct OhmPerMeter : IEquatable<OhmPerMeter>, IComparable<OhmPerMeter>, IComparable
    {
        public static readonly OhmPerMeter Zero = new OhmPerMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 Ω/m.
        /// </summary>
        public static readonly OhmPerMeter Epsilon = new OhmPerMeter(1e-9);

        public static readonly OhmPerMeter MaxValue = new OhmPerMeter(double.MaxValue);

        internal readonly double Value;

        internal OhmPerMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in OhmPerMeter other, in OhmPerMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in OhmPerMeter other, in OhmPerMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in OhmPerMeter other, in OhmPerMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in OhmPerMeter other, in OhmPerMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in OhmPerMeter other, in OhmPerMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(OhmPerMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is OhmPerMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(OhmPerMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is OhmPerMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(OhmPerMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " Ω/m";

        public static OhmPerMeter operator +(in OhmPerMeter left, in OhmPerMeter right) => new OhmPerMeter(left.Value + right.Value);

        public static OhmPerMeter operator -(in OhmPerMeter left, in OhmPerMeter right) => new OhmPerMeter(left.Value - right.Value);

        public static OhmPerMeter operator -(in OhmPerMeter value) => new OhmPerMeter(-value.Value);

        public static OhmPerMeter operator *(in OhmPerMeter value, double scale) => new OhmPerMeter(value.Value * scale);

        public static OhmPerMeter operator *(double scale, in OhmPerMeter value) => new OhmPerMeter(scale * value.Value);

        public static OhmPerMeter operator /(in OhmPerMeter value, double scale) => new OhmPerMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in OhmPerMeter left, in OhmPerMeter right) => left.Value / right.Value;

        public static bool operator ==(in OhmPerMeter left, in OhmPerMeter right) => left.Equals(right);

        public static bool operator !=(in OhmPerMeter left, in OhmPerMeter right) => !left.Equals(right);

        public static bool operator <(in OhmPerMeter left, in OhmPerMeter right) => left.Value < right.Value;

        public static bool operator >(in OhmPerMeter left, in OhmPerMeter right) => left.Value > right.Value;

        public static bool operator <=(in OhmPerMeter left, in OhmPerMeter right) => left.Value <= right.Value;

        public static bool operator >=(in OhmPerMeter left, in OhmPerMeter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static OhmPerMeter operator *(in OhmPerMeter value, in NonNegativeScalar ratio) => new OhmPerMeter(value.Value * ratio.Value);

        public static OhmPerMeter operator *(in NonNegativeScalar ratio, in OhmPerMeter value) => new OhmPerMeter(ratio.Value * value.Value);

        public static Ohm operator *(in OhmPerMeter left, in Meter right) => new Ohm(left.Value * right.Value);
    }
}
