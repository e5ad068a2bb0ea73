using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A pressure drop per length in pascals per metre. The value is kept in the SI unit (Pa/m); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct PascalPerMeter : IEquatable<PascalPerMeter>, IComparable<PascalPerMeter>, IComparable
    {
        public static readonly PascalPerMeter Zero = new PascalPerMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 Pa/m.
        /// </summary>
        public static readonly PascalPerMeter Epsilon = new PascalPerMeter(1e-9);

        public static readonly PascalPerMeter MaxValue = new PascalPerMeter(double.MaxValue);

        internal readonly double Value;

        internal PascalPerMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in PascalPerMeter other, in PascalPerMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in PascalPerMeter other, in PascalPerMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in PascalPerMeter other, in PascalPerMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in PascalPerMeter other, in PascalPerMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in PascalPerMeter other, in PascalPerMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(PascalPerMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is PascalPerMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(PascalPerMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is PascalPerMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(PascalPerMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " Pa/m";

        public static PascalPerMeter operator +(in PascalPerMeter left, in PascalPerMeter right) => new PascalPerMeter(left.Value + right.Value);

        public static PascalPerMeter operator -(in PascalPerMeter left, in PascalPerMeter right) => new PascalPerMeter(left.Value - right.Value);

        public static PascalPerMeter operator -(in PascalPerMeter value) => new PascalPerMeter(-value.Value);

        public static PascalPerMeter operator *(in PascalPerMeter value, double scale) => new PascalPerMeter(value.Value * scale);

        public static PascalPerMeter operator *(double scale, in PascalPerMeter value) => new PascalPerMeter(scale * value.Value);

        public static PascalPerMeter operator /(in PascalPerMeter value, double scale) => new PascalPerMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in PascalPerMeter left, in PascalPerMeter right) => left.Value / right.Value;

        public static bool operator ==(in PascalPerMeter left, in PascalPerMeter right) => left.Equals(right);

        public static bool operator !=(in PascalPerMeter left, in PascalPerMeter right) => !left.Equals(right);

        public static bool operator <(in PascalPerMeter left, in PascalPerMeter right) => left.Value < right.Value;

        public static bool operator >(in PascalPerMeter left, in PascalPerMeter right) => left.Value > right.Value;

        public static bool operator <=(in PascalPerMeter left, in PascalPerMeter right) => left.Value <= right.Value;

        public static bool operator >=(in PascalPerMeter left, in PascalPerMeter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static PascalPerMeter operator *(in PascalPerMeter value, in NonNegativeScalar ratio) => new PascalPerMeter(value.Value * ratio.Value);

        public static PascalPerMeter operator *(in NonNegativeScalar ratio, in PascalPerMeter value) => new PascalPerMeter(ratio.Value * value.Value);

        public static Pascal operator *(in PascalPerMeter left, in Meter right) => new Pascal(left.Value * right.Value);
    }
}
