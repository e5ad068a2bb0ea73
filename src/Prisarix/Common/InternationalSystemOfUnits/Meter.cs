using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A length in metres. The value is kept in the SI unit (m); create and read it through
    /// <see cref="Access.ValueObjectsAccess.Meter"/>. Comparisons take an explicit tolerance.
    /// </summary>
    [Serializable]
    public readonly struct Meter : IEquatable<Meter>, IComparable<Meter>, IComparable
    {
        public static readonly Meter Zero = new Meter(0);

        /// <summary>
        /// The default tolerance for comparisons: 0.1 mm (PositionWithEpsilonComparer requires it).
        /// </summary>
        public static readonly Meter Epsilon = new Meter(1e-4);

        public static readonly Meter MaxValue = new Meter(double.MaxValue);

        public static readonly Meter MinValue = new Meter(double.MinValue);

        internal readonly double Value;

        internal Meter(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when this is below other by more than epsilon.
        /// </summary>
        public bool LessThan(in Meter other, in Meter epsilon) => Value < other.Value - epsilon.Value;

        /// <summary>
        /// True when this is not above other by more than epsilon.
        /// </summary>
        public bool LessThanOrEqual(in Meter other, in Meter epsilon) => Value <= other.Value + epsilon.Value;

        /// <summary>
        /// True when this is above other by more than epsilon.
        /// </summary>
        public bool GreaterThan(in Meter other, in Meter epsilon) => Value > other.Value + epsilon.Value;

        /// <summary>
        /// True when this is not below other by more than epsilon.
        /// </summary>
        public bool GreaterThanOrEqual(in Meter other, in Meter epsilon) => Value >= other.Value - epsilon.Value;

        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public bool Equals(in Meter other, in Meter epsilon) => Math.Abs(Value - other.Value) <= epsilon.Value;

        /// <summary>
        /// Exact comparison; use the overload with a tolerance for computed values.
        /// </summary>
        public bool Equals(Meter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Meter other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(Meter other) => Value.CompareTo(other.Value);

        int IComparable.CompareTo(object obj)
        {
            if (obj is Meter other)
            {
                return CompareTo(other);
            }

            throw new ArgumentException($"The object is not a {nameof(Meter)}.", nameof(obj));
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + " m";

        public static Meter Min(in Meter left, in Meter right) => left.Value <= right.Value ? left : right;

        public static Meter Max(in Meter left, in Meter right) => left.Value >= right.Value ? left : right;

        public static Meter Abs(in Meter value) => new Meter(Math.Abs(value.Value));

        public static Meter operator +(in Meter left, in Meter right) => new Meter(left.Value + right.Value);

        public static Meter operator -(in Meter left, in Meter right) => new Meter(left.Value - right.Value);

        public static Meter operator -(in Meter value) => new Meter(-value.Value);

        public static Meter operator *(in Meter value, double scale) => new Meter(value.Value * scale);

        public static Meter operator *(double scale, in Meter value) => new Meter(scale * value.Value);

        public static Meter operator /(in Meter value, double scale) => new Meter(value.Value / scale);

        /// <summary>
        /// The ratio of two values of the same unit is a plain number.
        /// </summary>
        public static double operator /(in Meter left, in Meter right) => left.Value / right.Value;

        public static bool operator ==(in Meter left, in Meter right) => left.Equals(right);

        public static bool operator !=(in Meter left, in Meter right) => !left.Equals(right);

        public static bool operator <(in Meter left, in Meter right) => left.Value < right.Value;

        public static bool operator >(in Meter left, in Meter right) => left.Value > right.Value;

        public static bool operator <=(in Meter left, in Meter right) => left.Value <= right.Value;

        public static bool operator >=(in Meter left, in Meter right) => left.Value >= right.Value;

        /// <summary>
        /// Scaling by a non-negative ratio keeps the unit.
        /// </summary>
        public static Meter operator *(in Meter value, in NonNegativeScalar ratio) => new Meter(value.Value * ratio.Value);

        public static Meter operator *(in NonNegativeScalar ratio, in Meter value) => new Meter(ratio.Value * value.Value);

        public static SquareMeter operator *(in Meter left, in Meter right) => new SquareMeter(left.Value * right.Value);

        public static CubicMeter operator *(in Meter left, in SquareMeter right) => new CubicMeter(left.Value * right.Value);

        public static MeterPerSecond operator /(in Meter left, in Second right) => new MeterPerSecond(left.Value / right.Value);

        public static Second operator /(in Meter left, in MeterPerSecond right) => new Second(left.Value / right.Value);

        public static Kilogram operator *(in Meter left, in KilogramPerMeter right) => new Kilogram(left.Value * right.Value);

        public static Ohm operator *(in Meter left, in OhmPerMeter right) => new Ohm(left.Value * right.Value);

        public static Pascal operator *(in Meter left, in PascalPerMeter right) => new Pascal(left.Value * right.Value);

        public static SquareMeterPerSecond operator *(in Meter left, in MeterPerSecond right) => new SquareMeterPerSecond(left.Value * right.Value);
    }
}
