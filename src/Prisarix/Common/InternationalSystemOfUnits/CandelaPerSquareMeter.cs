using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A luminance in candelas per square metre. The value is kept in the SI unit (cd/m²); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct CandelaPerSquareMeter : IEquatable<CandelaPerSquareMeter>, IComparable<CandelaPerSquareMeter>, IComparable
    {
        public static readonly CandelaPerSquareMeter Zero = new CandelaPerSquareMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 cd/m².
        /// </summary>
        public static readonly CandelaPerSquareMeter Epsilon = new CandelaPerSquareMeter(1e-9);

        public static readonly CandelaPerSquareMeter MaxValue = new CandelaPerSquareMeter(double.MaxValue);

        internal readonly double Value;

        internal CandelaPerSquareMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in CandelaPerSquareMeter other, in CandelaPerSquareMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in CandelaPerSquareMeter other, in CandelaPerSquareMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in CandelaPerSquareMeter other, in CandelaPerSquareMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in CandelaPerSquareMeter other, in CandelaPerSquareMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in CandelaPerSquareMeter other, in CandelaPerSquareMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(CandelaPerSquareMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is CandelaPerSquareMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(CandelaPerSquareMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is CandelaPerSquareMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(CandelaPerSquareMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " cd/m²";

        public static CandelaPerSquareMeter operator +(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => new CandelaPerSquareMeter(left.Value + right.Value);

        public static CandelaPerSquareMeter operator -(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => new CandelaPerSquareMeter(left.Value - right.Value);

        public static CandelaPerSquareMeter operator -(in CandelaPerSquareMeter value) => new CandelaPerSquareMeter(-value.Value);

        public static CandelaPerSquareMeter operator *(in CandelaPerSquareMeter value, double scale) => new CandelaPerSquareMeter(value.Value * scale);

        public static CandelaPerSquareMeter operator *(double scale, in CandelaPerSquareMeter value) => new CandelaPerSquareMeter(scale * value.Value);

        public static CandelaPerSquareMeter operator /(in CandelaPerSquareMeter value, double scale) => new CandelaPerSquareMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value / right.Value;

        public static bool operator ==(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Equals(right);

        public static bool operator !=(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => !left.Equals(right);

        public static bool operator <(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value < right.Value;

        public static bool operator >(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value > right.Value;

        public static bool operator <=(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value <= right.Value;

        public static bool operator >=(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static CandelaPerSquareMeter operator *(in CandelaPerSquareMeter value, in NonNegativeScalar ratio) => new CandelaPerSquareMeter(value.Value * ratio.Value);

        public static CandelaPerSquareMeter operator *(in NonNegativeScalar ratio, in CandelaPerSquareMeter value) => new CandelaPerSquareMeter(ratio.Value * value.Value);

        public static Lumen operator *(in CandelaPerSquareMeter left, in SquareMeter right) => new Lumen(left.Value * right.Value);
    }
}
