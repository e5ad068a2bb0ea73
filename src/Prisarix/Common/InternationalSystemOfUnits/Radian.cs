using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A plane angle in radians. The value is kept in the SI unit (rad); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Radian"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Radian : IEquatable<Radian>, IComparable<Radian>, IComparable
    {
        public static readonly Radian Zero = new Radian(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 rad.
        /// </summary>
        public static readonly Radian Epsilon = new Radian(1e-9);

        public static readonly Radian MaxValue = new Radian(double.MaxValue);

        public static readonly Radian MinValue = new Radian(double.MinValue);

        public static readonly Radian Pi = new Radian(Math.PI);

        public static readonly Radian TwoPi = new Radian(2 * Math.PI);

        public static readonly Radian HalfPi = new Radian(Math.PI / 2);

        public static readonly Radian QuarterPi = new Radian(Math.PI / 4);

        public static readonly Radian PiAndHalf = new Radian(3 * Math.PI / 2);

        internal readonly double Value;

        internal Radian(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Radian other, in Radian epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Radian other, in Radian epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Radian other, in Radian epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Radian other, in Radian epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Radian other, in Radian epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Radian other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Radian other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Radian other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Radian other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Radian)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " rad";

        public static Radian operator +(in Radian left, in Radian right) => new Radian(left.Value + right.Value);

        public static Radian operator -(in Radian left, in Radian right) => new Radian(left.Value - right.Value);

        public static Radian operator -(in Radian value) => new Radian(-value.Value);

        public static Radian operator *(in Radian value, double scale) => new Radian(value.Value * scale);

        public static Radian operator *(double scale, in Radian value) => new Radian(scale * value.Value);

        public static Radian operator /(in Radian value, double scale) => new Radian(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Radian left, in Radian right) => left.Value / right.Value;

        public static bool operator ==(in Radian left, in Radian right) => left.Equals(right);

        public static bool operator !=(in Radian left, in Radian right) => !left.Equals(right);

        public static bool operator <(in Radian left, in Radian right) => left.Value < right.Value;

        public static bool operator >(in Radian left, in Radian right) => left.Value > right.Value;

        public static bool operator <=(in Radian left, in Radian right) => left.Value <= right.Value;

        public static bool operator >=(in Radian left, in Radian right) => left.Value >= right.Value;

        public static double Sin(in Radian angle) => Math.Sin(angle.Value);

        public static double Cos(in Radian angle) => Math.Cos(angle.Value);

        public static double Tan(in Radian angle) => Math.Tan(angle.Value);

        public static Radian Asin(double value) => new Radian(Math.Asin(value));

        public static Radian Acos(double value) => new Radian(Math.Acos(value));

        public static Radian Atan(double value) => new Radian(Math.Atan(value));

        public static Radian Atan2(double y, double x) => new Radian(Math.Atan2(y, x));

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Radian operator *(in Radian value, in NonNegativeScalar ratio) => new Radian(value.Value * ratio.Value);

        public static Radian operator *(in NonNegativeScalar ratio, in Radian value) => new Radian(ratio.Value * value.Value);
    }
}
