using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A luminous flux in lumens. The value is kept in the SI unit (lm); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Lumen"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Lumen : IEquatable<Lumen>, IComparable<Lumen>, IComparable
    {
        public static readonly Lumen Zero = new Lumen(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 lm.
        /// </summary>
        public static readonly Lumen Epsilon = new Lumen(1e-9);

        public static readonly Lumen MaxValue = new Lumen(double.MaxValue);

        internal readonly double Value;

        internal Lumen(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Lumen other, in Lumen epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Lumen other, in Lumen epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Lumen other, in Lumen epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Lumen other, in Lumen epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Lumen other, in Lumen epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Lumen other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Lumen other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Lumen other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Lumen other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Lumen)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " lm";

        public static Lumen operator +(in Lumen left, in Lumen right) => new Lumen(left.Value + right.Value);

        public static Lumen operator -(in Lumen left, in Lumen right) => new Lumen(left.Value - right.Value);

        public static Lumen operator -(in Lumen value) => new Lumen(-value.Value);

        public static Lumen operator *(in Lumen value, double scale) => new Lumen(value.Value * scale);

        public static Lumen operator *(double scale, in Lumen value) => new Lumen(scale * value.Value);

        public static Lumen operator /(in Lumen value, double scale) => new Lumen(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Lumen left, in Lumen right) => left.Value / right.Value;

        public static bool operator ==(in Lumen left, in Lumen right) => left.Equals(right);

        public static bool operator !=(in Lumen left, in Lumen right) => !left.Equals(right);

        public static bool operator <(in Lumen left, in Lumen right) => left.Value < right.Value;

        public static bool operator >(in Lumen left, in Lumen right) => left.Value > right.Value;

        public static bool operator <=(in Lumen left, in Lumen right) => left.Value <= right.Value;

        public static bool operator >=(in Lumen left, in Lumen right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Lumen operator *(in Lumen value, in NonNegativeScalar ratio) => new Lumen(value.Value * ratio.Value);

        public static Lumen operator *(in NonNegativeScalar ratio, in Lumen value) => new Lumen(ratio.Value * value.Value);
    }
}
