using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A thermodynamic temperature in kelvins. The value is kept in the SI unit (K); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Kelvin : IEquatable<Kelvin>, IComparable<Kelvin>, IComparable
    {
        public static readonly Kelvin Zero = new Kelvin(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 K.
        /// </summary>
        public static readonly Kelvin Epsilon = new Kelvin(1e-9);

        public static readonly Kelvin MaxValue = new Kelvin(double.MaxValue);

        internal readonly double Value;

        internal Kelvin(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Kelvin other, in Kelvin epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Kelvin other, in Kelvin epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Kelvin other, in Kelvin epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Kelvin other, in Kelvin epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Kelvin other, in Kelvin epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Kelvin other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Kelvin other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Kelvin other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Kelvin other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Kelvin)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " K";

        public static Kelvin operator +(in Kelvin left, in Kelvin right) => new Kelvin(left.Value + right.Value);

        public static Kelvin operator -(in Kelvin left, in Kelvin right) => new Kelvin(left.Value - right.Value);

        public static Kelvin operator -(in Kelvin value) => new Kelvin(-value.Value);

        public static Kelvin operator *(in Kelvin value, double scale) => new Kelvin(value.Value * scale);

        public static Kelvin operator *(double scale, in Kelvin value) => new Kelvin(scale * value.Value);

        public static Kelvin operator /(in Kelvin value, double scale) => new Kelvin(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Kelvin left, in Kelvin right) => left.Value / right.Value;

        public static bool operator ==(in Kelvin left, in Kelvin right) => left.Equals(right);

        public static bool operator !=(in Kelvin left, in Kelvin right) => !left.Equals(right);

        public static bool operator <(in Kelvin left, in Kelvin right) => left.Value < right.Value;

        public static bool operator >(in Kelvin left, in Kelvin right) => left.Value > right.Value;

        public static bool operator <=(in Kelvin left, in Kelvin right) => left.Value <= right.Value;

        public static bool operator >=(in Kelvin left, in Kelvin right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Kelvin operator *(in Kelvin value, in NonNegativeScalar ratio) => new Kelvin(value.Value * ratio.Value);

        public static Kelvin operator *(in NonNegativeScalar ratio, in Kelvin value) => new Kelvin(ratio.Value * value.Value);
    }
}
