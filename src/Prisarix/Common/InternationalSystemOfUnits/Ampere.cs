using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// An electric current in amperes. The value is kept in the SI unit (A); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Ampere"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Ampere : IEquatable<Ampere>, IComparable<Ampere>, IComparable
    {
        public static readonly Ampere Zero = new Ampere(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 A.
        /// </summary>
        public static readonly Ampere Epsilon = new Ampere(1e-9);

        public static readonly Ampere MaxValue = new Ampere(double.MaxValue);

        internal readonly double Value;

        internal Ampere(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Ampere other, in Ampere epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Ampere other, in Ampere epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Ampere other, in Ampere epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Ampere other, in Ampere epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Ampere other, in Ampere epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Ampere other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Ampere other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Ampere other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Ampere other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Ampere)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " A";

        public static Ampere operator +(in Ampere left, in Ampere right) => new Ampere(left.Value + right.Value);

        public static Ampere operator -(in Ampere left, in Ampere right) => new Ampere(left.Value - right.Value);

        public static Ampere operator -(in Ampere value) => new Ampere(-value.Value);

        public static Ampere operator *(in Ampere value, double scale) => new Ampere(value.Value * scale);

        public static Ampere operator *(double scale, in Ampere value) => new Ampere(scale * value.Value);

        public static Ampere operator /(in Ampere value, double scale) => new Ampere(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Ampere left, in Ampere right) => left.Value / right.Value;

        public static bool operator ==(in Ampere left, in Ampere right) => left.Equals(right);

        public static bool operator !=(in Ampere left, in Ampere right) => !left.Equals(right);

        public static bool operator <(in Ampere left, in Ampere right) => left.Value < right.Value;

        public static bool operator >(in Ampere left, in Ampere right) => left.Value > right.Value;

        public static bool operator <=(in Ampere left, in Ampere right) => left.Value <= right.Value;

        public static bool operator >=(in Ampere left, in Ampere right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Ampere operator *(in Ampere value, in NonNegativeScalar ratio) => new Ampere(value.Value * ratio.Value);

        public static Ampere operator *(in NonNegativeScalar ratio, in Ampere value) => new Ampere(ratio.Value * value.Value);

        public static Watt operator *(in Ampere left, in Volt right) => new Watt(left.Value * right.Value);

        public static Volt operator *(in Ampere left, in Ohm right) => new Volt(left.Value * right.Value);
    }
}
