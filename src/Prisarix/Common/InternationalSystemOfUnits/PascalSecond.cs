using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A dynamic viscosity in pascal seconds. The value is kept in the SI unit (Pa·s); values come from arithmetic on
    /// other units. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct PascalSecond : IEquatable<PascalSecond>, IComparable<PascalSecond>, IComparable
    {
        public static readonly PascalSecond Zero = new PascalSecond(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 Pa·s.
        /// </summary>
        public static readonly PascalSecond Epsilon = new PascalSecond(1e-9);

        public static readonly PascalSecond MaxValue = new PascalSecond(double.MaxValue);

        internal readonly double Value;

        internal PascalSecond(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in PascalSecond other, in PascalSecond epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in PascalSecond other, in PascalSecond epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in PascalSecond other, in PascalSecond epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in PascalSecond other, in PascalSecond epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in PascalSecond other, in PascalSecond epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(PascalSecond other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is PascalSecond other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(PascalSecond other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is PascalSecond other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(PascalSecond)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " Pa·s";

        public static PascalSecond operator +(in PascalSecond left, in PascalSecond right) => new PascalSecond(left.Value + right.Value);

        public static PascalSecond operator -(in PascalSecond left, in PascalSecond right) => new PascalSecond(left.Value - right.Value);

        public static PascalSecond operator -(in PascalSecond value) => new PascalSecond(-value.Value);

        public static PascalSecond operator *(in PascalSecond value, double scale) => new PascalSecond(value.Value * scale);

        public static PascalSecond operator *(double scale, in PascalSecond value) => new PascalSecond(scale * value.Value);

        public static PascalSecond operator /(in PascalSecond value, double scale) => new PascalSecond(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in PascalSecond left, in PascalSecond right) => left.Value / right.Value;

        public static bool operator ==(in PascalSecond left, in PascalSecond right) => left.Equals(right);

        public static bool operator !=(in PascalSecond left, in PascalSecond right) => !left.Equals(right);

        public static bool operator <(in PascalSecond left, in PascalSecond right) => left.Value < right.Value;

        public static bool operator >(in PascalSecond left, in PascalSecond right) => left.Value > right.Value;

        public static bool operator <=(in PascalSecond left, in PascalSecond right) => left.Value <= right.Value;

        public static bool operator >=(in PascalSecond left, in PascalSecond right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static PascalSecond operator *(in PascalSecond value, in NonNegativeScalar ratio) => new PascalSecond(value.Value * ratio.Value);

        public static PascalSecond operator *(in NonNegativeScalar ratio, in PascalSecond value) => new PascalSecond(ratio.Value * value.Value);

        public static SquareMeterPerSecond operator /(in PascalSecond left, in KilogramPerCubicMeter right) => new SquareMeterPerSecond(left.Value / right.Value);

        public static KilogramPerCubicMeter operator /(in PascalSecond left, in SquareMeterPerSecond right) => new KilogramPerCubicMeter(left.Value / right.Value);

        public static Pascal operator /(in PascalSecond left, in Second right) => new Pascal(left.Value / right.Value);
    }
}
