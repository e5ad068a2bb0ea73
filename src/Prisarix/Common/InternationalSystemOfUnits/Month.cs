using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A calendar time in whole or fractional months. The value is kept in the SI unit (mo); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Month"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Month : IEquatable<Month>, IComparable<Month>, IComparable
    {
        public static readonly Month Zero = new Month(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 mo.
        /// </summary>
        public static readonly Month Epsilon = new Month(1e-9);

        public static readonly Month MaxValue = new Month(double.MaxValue);

        internal readonly double Value;

        internal Month(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Month other, in Month epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Month other, in Month epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Month other, in Month epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Month other, in Month epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Month other, in Month epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Month other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Month other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Month other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Month other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Month)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " mo";

        public static Month Min(in Month left, in Month right) => left.Value <= right.Value ? left : right;

        public static Month Max(in Month left, in Month right) => left.Value >= right.Value ? left : right;

        public static Month operator +(in Month left, in Month right) => new Month(left.Value + right.Value);

        public static Month operator -(in Month left, in Month right) => new Month(left.Value - right.Value);

        public static Month operator -(in Month value) => new Month(-value.Value);

        public static Month operator *(in Month value, double scale) => new Month(value.Value * scale);

        public static Month operator *(double scale, in Month value) => new Month(scale * value.Value);

        public static Month operator /(in Month value, double scale) => new Month(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Month left, in Month right) => left.Value / right.Value;

        public static bool operator ==(in Month left, in Month right) => left.Equals(right);

        public static bool operator !=(in Month left, in Month right) => !left.Equals(right);

        public static bool operator <(in Month left, in Month right) => left.Value < right.Value;

        public static bool operator >(in Month left, in Month right) => left.Value > right.Value;

        public static bool operator <=(in Month left, in Month right) => left.Value <= right.Value;

        public static bool operator >=(in Month left, in Month right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Month operator *(in Month value, in NonNegativeScalar ratio) => new Month(value.Value * ratio.Value);

        public static Month operator *(in NonNegativeScalar ratio, in Month value) => new Month(ratio.Value * value.Value);

        /// <summary>
        /// Calendar arithmetic: the date moves by the number of months rounded to a whole month.
        /// </summary>
        public static DateTime operator +(DateTime dateTime, in Month month) => dateTime.AddMonths(WholeMonths(month));

        public static DateTime operator +(in Month month, DateTime dateTime) => dateTime.AddMonths(WholeMonths(month));

        public static DateTime operator -(DateTime dateTime, in Month month) => dateTime.AddMonths(-WholeMonths(month));

        private static int WholeMonths(in Month month) => checked((int)Math.Round(month.Value, MidpointRounding.AwayFromZero));
    }
}
