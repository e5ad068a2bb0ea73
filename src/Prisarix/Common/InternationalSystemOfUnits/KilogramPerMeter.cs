using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A linear mass in kilograms per metre. The value is kept in the SI unit (kg/m); create and read it through
    /// <see cref="Access.ValueObjectsAccess.KilogramPerMeter"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct KilogramPerMeter : IEquatable<KilogramPerMeter>, IComparable<KilogramPerMeter>, IComparable
    {
        public static readonly KilogramPerMeter Zero = new KilogramPerMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 kg/m.
        /// </summary>
        public static readonly KilogramPerMeter Epsilon = new KilogramPerMeter(1e-9);

        public static readonly KilogramPerMeter MaxValue = new KilogramPerMeter(double.MaxValue);

        internal readonly double Value;

        internal KilogramPerMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in KilogramPerMeter other, in KilogramPerMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in KilogramPerMeter other, in KilogramPerMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in KilogramPerMeter other, in KilogramPerMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in KilogramPerMeter other, in KilogramPerMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in KilogramPerMeter other, in KilogramPerMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(KilogramPerMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is KilogramPerMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(KilogramPerMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is KilogramPerMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(KilogramPerMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " kg/m";

        public static KilogramPerMeter operator +(in KilogramPerMeter left, in KilogramPerMeter right) => new KilogramPerMeter(left.Value + right.Value);

        public static KilogramPerMeter operator -(in KilogramPerMeter left, in KilogramPerMeter right) => new KilogramPerMeter(left.Value - right.Value);

        public static KilogramPerMeter operator -(in KilogramPerMeter value) => new KilogramPerMeter(-value.Value);

        public static KilogramPerMeter operator *(in KilogramPerMeter value, double scale) => new KilogramPerMeter(value.Value * scale);

        public static KilogramPerMeter operator *(double scale, in KilogramPerMeter value) => new KilogramPerMeter(scale * value.Value);

        public static KilogramPerMeter operator /(in KilogramPerMeter value, double scale) => new KilogramPerMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in KilogramPerMeter left, in KilogramPerMeter right) => left.Value / right.Value;

        public static bool operator ==(in KilogramPerMeter left, in KilogramPerMeter right) => left.Equals(right);

        public static bool operator !=(in KilogramPerMeter left, in KilogramPerMeter right) => !left.Equals(right);

        public static bool operator <(in KilogramPerMeter left, in KilogramPerMeter right) => left.Value < right.Value;

        public static bool operator >(in KilogramPerMeter left, in KilogramPerMeter right) => left.Value > right.Value;

        public static bool operator <=(in KilogramPerMeter left, in KilogramPerMeter right) => left.Value <= right.Value;

        public static bool operator >=(in KilogramPerMeter left, in KilogramPerMeter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static KilogramPerMeter operator *(in KilogramPerMeter value, in NonNegativeScalar ratio) => new KilogramPerMeter(value.Value * ratio.Value);

        public static KilogramPerMeter operator *(in NonNegativeScalar ratio, in KilogramPerMeter value) => new KilogramPerMeter(ratio.Value * value.Value);

        public static Kilogram operator *(in KilogramPerMeter left, in Meter right) => new Kilogram(left.Value * right.Value);
    }
}
