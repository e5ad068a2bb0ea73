using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A density in kilograms per cubic metre. The value is kept in the SI unit (kg/m³); create and read it through
    /// <see cref="Access.ValueObjectsAccess.KilogramPerCubicMeter"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct KilogramPerCubicMeter : IEquatable<KilogramPerCubicMeter>, IComparable<KilogramPerCubicMeter>, IComparable
    {
        public static readonly KilogramPerCubicMeter Zero = new KilogramPerCubicMeter(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 kg/m³.
        /// </summary>
        public static readonly KilogramPerCubicMeter Epsilon = new KilogramPerCubicMeter(1e-9);

        public static readonly KilogramPerCubicMeter MaxValue = new KilogramPerCubicMeter(double.MaxValue);

        internal readonly double Value;

        internal KilogramPerCubicMeter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in KilogramPerCubicMeter other, in KilogramPerCubicMeter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in KilogramPerCubicMeter other, in KilogramPerCubicMeter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in KilogramPerCubicMeter other, in KilogramPerCubicMeter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in KilogramPerCubicMeter other, in KilogramPerCubicMeter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in KilogramPerCubicMeter other, in KilogramPerCubicMeter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(KilogramPerCubicMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is KilogramPerCubicMeter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(KilogramPerCubicMeter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is KilogramPerCubicMeter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(KilogramPerCubicMeter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " kg/m³";

        public static KilogramPerCubicMeter operator +(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => new KilogramPerCubicMeter(left.Value + right.Value);

        public static KilogramPerCubicMeter operator -(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => new KilogramPerCubicMeter(left.Value - right.Value);

        public static KilogramPerCubicMeter operator -(in KilogramPerCubicMeter value) => new KilogramPerCubicMeter(-value.Value);

        public static KilogramPerCubicMeter operator *(in KilogramPerCubicMeter value, double scale) => new KilogramPerCubicMeter(value.Value * scale);

        public static KilogramPerCubicMeter operator *(double scale, in KilogramPerCubicMeter value) => new KilogramPerCubicMeter(scale * value.Value);

        public static KilogramPerCubicMeter operator /(in KilogramPerCubicMeter value, double scale) => new KilogramPerCubicMeter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => left.Value / right.Value;

        public static bool operator ==(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => left.Equals(right);

        public static bool operator !=(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => !left.Equals(right);

        public static bool operator <(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => left.Value < right.Value;

        public static bool operator >(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => left.Value > right.Value;

        public static bool operator <=(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => left.Value <= right.Value;

        public static bool operator >=(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static KilogramPerCubicMeter operator *(in KilogramPerCubicMeter value, in NonNegativeScalar ratio) => new KilogramPerCubicMeter(value.Value * ratio.Value);

        public static KilogramPerCubicMeter operator *(in NonNegativeScalar ratio, in KilogramPerCubicMeter value) => new KilogramPerCubicMeter(ratio.Value * value.Value);

        public static Kilogram operator *(in KilogramPerCubicMeter left, in CubicMeter right) => new Kilogram(left.Value * right.Value);

        public static KilogramPerMeter operator *(in KilogramPerCubicMeter left, in SquareMeter right) => new KilogramPerMeter(left.Value * right.Value);

        public static PascalSecond operator *(in KilogramPerCubicMeter left, in SquareMeterPerSecond right) => new PascalSecond(left.Value * right.Value);
    }
}
