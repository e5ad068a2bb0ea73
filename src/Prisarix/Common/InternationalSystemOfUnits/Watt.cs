using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A power in watts. The value is kept in the SI unit (W); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Watt"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Watt : IEquatable<Watt>, IComparable<Watt>, IComparable
    {
        public static readonly Watt Zero = new Watt(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 W.
        /// </summary>
        public static readonly Watt Epsilon = new Watt(1e-9);

        public static readonly Watt MaxValue = new Watt(double.MaxValue);

        internal readonly double Value;

        internal Watt(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Watt other, in Watt epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Watt other, in Watt epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Watt other, in Watt epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Watt other, in Watt epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Watt other, in Watt epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Watt other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Watt other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Watt other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Watt other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Watt)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " W";

        public static Watt operator +(in Watt left, in Watt right) => new Watt(left.Value + right.Value);

        public static Watt operator -(in Watt left, in Watt right) => new Watt(left.Value - right.Value);

        public static Watt operator -(in Watt value) => new Watt(-value.Value);

        public static Watt operator *(in Watt value, double scale) => new Watt(value.Value * scale);

        public static Watt operator *(double scale, in Watt value) => new Watt(scale * value.Value);

        public static Watt operator /(in Watt value, double scale) => new Watt(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Watt left, in Watt right) => left.Value / right.Value;

        public static bool operator ==(in Watt left, in Watt right) => left.Equals(right);

        public static bool operator !=(in Watt left, in Watt right) => !left.Equals(right);

        public static bool operator <(in Watt left, in Watt right) => left.Value < right.Value;

        public static bool operator >(in Watt left, in Watt right) => left.Value > right.Value;

        public static bool operator <=(in Watt left, in Watt right) => left.Value <= right.Value;

        public static bool operator >=(in Watt left, in Watt right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Watt operator *(in Watt value, in NonNegativeScalar ratio) => new Watt(value.Value * ratio.Value);

        public static Watt operator *(in NonNegativeScalar ratio, in Watt value) => new Watt(ratio.Value * value.Value);

        public static Ampere operator /(in Watt left, in Volt right) => new Ampere(left.Value / right.Value);

        public static Volt operator /(in Watt left, in Ampere right) => new Volt(left.Value / right.Value);
    }
}
