using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// An electric potential in volts. The value is kept in the SI unit (V); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Volt"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Volt : IEquatable<Volt>, IComparable<Volt>, IComparable
    {
        public static readonly Volt Zero = new Volt(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 V.
        /// </summary>
        public static readonly Volt Epsilon = new Volt(1e-9);

        public static readonly Volt MaxValue = new Volt(double.MaxValue);

        internal readonly double Value;

        internal Volt(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Volt other, in Volt epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Volt other, in Volt epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Volt other, in Volt epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Volt other, in Volt epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Volt other, in Volt epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Volt other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Volt other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Volt other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Volt other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Volt)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " V";

        public static Volt operator +(in Volt left, in Volt right) => new Volt(left.Value + right.Value);

        public static Volt operator -(in Volt left, in Volt right) => new Volt(left.Value - right.Value);

        public static Volt operator -(in Volt value) => new Volt(-value.Value);

        public static Volt operator *(in Volt value, double scale) => new Volt(value.Value * scale);

        public static Volt operator *(double scale, in Volt value) => new Volt(scale * value.Value);

        public static Volt operator /(in Volt value, double scale) => new Volt(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Volt left, in Volt right) => left.Value / right.Value;

        public static bool operator ==(in Volt left, in Volt right) => left.Equals(right);

        public static bool operator !=(in Volt left, in Volt right) => !left.Equals(right);

        public static bool operator <(in Volt left, in Volt right) => left.Value < right.Value;

        public static bool operator >(in Volt left, in Volt right) => left.Value > right.Value;

        public static bool operator <=(in Volt left, in Volt right) => left.Value <= right.Value;

        public static bool operator >=(in Volt left, in Volt right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Volt operator *(in Volt value, in NonNegativeScalar ratio) => new Volt(value.Value * ratio.Value);

        public static Volt operator *(in NonNegativeScalar ratio, in Volt value) => new Volt(ratio.Value * value.Value);

        public static Watt operator *(in Volt left, in Ampere right) => new Watt(left.Value * right.Value);

        public static Ohm operator /(in Volt left, in Ampere right) => new Ohm(left.Value / right.Value);

        public static Ampere operator /(in Volt left, in Ohm right) => new Ampere(left.Value / right.Value);
    }
}
