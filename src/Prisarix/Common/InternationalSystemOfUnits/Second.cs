using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A time in seconds. The value is kept in the SI unit (s); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Second"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Second : IEquatable<Second>, IComparable<Second>, IComparable
    {
        public static readonly Second Zero = new Second(0);

        /// <summary>
        /// The default tolerance for comparisons: 1e-9 s.
        /// </summary>
        public static readonly Second Epsilon = new Second(1e-9);

        public static readonly Second MaxValue = new Second(double.MaxValue);

        internal readonly double Value;

        internal Second(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Second other, in Second epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Second other, in Second epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Second other, in Second epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Second other, in Second epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Second other, in Second epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Second other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Second other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Second other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Second other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Second)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " s";

        public static Second operator +(in Second left, in Second right) => new Second(left.Value + right.Value);

        public static Second operator -(in Second left, in Second right) => new Second(left.Value - right.Value);

        public static Second operator -(in Second value) => new Second(-value.Value);

        public static Second operator *(in Second value, double scale) => new Second(value.Value * scale);

        public static Second operator *(double scale, in Second value) => new Second(scale * value.Value);

        public static Second operator /(in Second value, double scale) => new Second(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Second left, in Second right) => left.Value / right.Value;

        public static bool operator ==(in Second left, in Second right) => left.Equals(right);

        public static bool operator !=(in Second left, in Second right) => !left.Equals(right);

        public static bool operator <(in Second left, in Second right) => left.Value < right.Value;

        public static bool operator >(in Second left, in Second right) => left.Value > right.Value;

        public static bool operator <=(in Second left, in Second right) => left.Value <= right.Value;

        public static bool operator >=(in Second left, in Second right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Second operator *(in Second value, in NonNegativeScalar ratio) => new Second(value.Value * ratio.Value);

        public static Second operator *(in NonNegativeScalar ratio, in Second value) => new Second(ratio.Value * value.Value);

        public static DateTime operator +(DateTime dateTime, in Second time) => dateTime.AddSeconds(time.Value);

        public static DateTime operator +(in Second time, DateTime dateTime) => dateTime.AddSeconds(time.Value);

        public static DateTime operator -(DateTime dateTime, in Second time) => dateTime.AddSeconds(-time.Value);

        public static Meter operator *(in Second left, in MeterPerSecond right) => new Meter(left.Value * right.Value);

        public static CubicMeter operator *(in Second left, in CubicMeterPerSecond right) => new CubicMeter(left.Value * right.Value);

        public static PascalSecond operator *(in Second left, in Pascal right) => new PascalSecond(left.Value * right.Value);
    }
}
