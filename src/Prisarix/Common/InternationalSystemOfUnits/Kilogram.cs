using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A mass in kilograms. The value is kept in the SI unit (kg); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Kilogram"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Kilogram : IEquatable<Kilogram>, IComparable<Kilogram>, IComparable
    {
        public static readonly Kilogram Zero = new Kilogram(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 kg.
        /// </summary>
        public static readonly Kilogram Epsilon = new Kilogram(1e-9);

        public static readonly Kilogram MaxValue = new Kilogram(double.MaxValue);

        internal readonly double Value;

        internal Kilogram(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Kilogram other, in Kilogram epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Kilogram other, in Kilogram epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Kilogram other, in Kilogram epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Kilogram other, in Kilogram epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Kilogram other, in Kilogram epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Kilogram other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Kilogram other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Kilogram other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Kilogram other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Kilogram)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " kg";

        public static Kilogram operator +(in Kilogram left, in Kilogram right) => new Kilogram(left.Value + right.Value);

        public static Kilogram operator -(in Kilogram left, in Kilogram right) => new Kilogram(left.Value - right.Value);

        public static Kilogram operator -(in Kilogram value) => new Kilogram(-value.Value);

        public static Kilogram operator *(in Kilogram value, double scale) => new Kilogram(value.Value * scale);

        public static Kilogram operator *(double scale, in Kilogram value) => new Kilogram(scale * value.Value);

        public static Kilogram operator /(in Kilogram value, double scale) => new Kilogram(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Kilogram left, in Kilogram right) => left.Value / right.Value;

        public static bool operator ==(in Kilogram left, in Kilogram right) => left.Equals(right);

        public static bool operator !=(in Kilogram left, in Kilogram right) => !left.Equals(right);

        public static bool operator <(in Kilogram left, in Kilogram right) => left.Value < right.Value;

        public static bool operator >(in Kilogram left, in Kilogram right) => left.Value > right.Value;

        public static bool operator <=(in Kilogram left, in Kilogram right) => left.Value <= right.Value;

        public static bool operator >=(in Kilogram left, in Kilogram right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Kilogram operator *(in Kilogram value, in NonNegativeScalar ratio) => new Kilogram(value.Value * ratio.Value);

        public static Kilogram operator *(in NonNegativeScalar ratio, in Kilogram value) => new Kilogram(ratio.Value * value.Value);

        public static KilogramPerMeter operator /(in Kilogram left, in Meter right) => new KilogramPerMeter(left.Value / right.Value);

        public static KilogramPerCubicMeter operator /(in Kilogram left, in CubicMeter right) => new KilogramPerCubicMeter(left.Value / right.Value);

        public static Meter operator /(in Kilogram left, in KilogramPerMeter right) => new Meter(left.Value / right.Value);
    }
}
