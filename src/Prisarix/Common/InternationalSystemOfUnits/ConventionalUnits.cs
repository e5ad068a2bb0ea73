/*
 * Holds a money amount as a decimal and gives it value semantics. Equality, hashing and ordering
 * all compare the decimal, and arithmetic builds new values without changing the operands. Amounts
 * add and subtract with each other, scale by a decimal or a double, and divide into a plain ratio.
 * Text is written with the invariant culture, so the decimal point does not depend on the user's
 * locale.
 */
using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// An amount of money in conventional units, kept as a decimal so that sums of prices stay
    /// exact. Scaling by a double goes through decimal.
    /// </summary>
    [Serializable]
    public readonly struct ConventionalUnits : IEquatable<ConventionalUnits>, IComparable<ConventionalUnits>
    {
        /// <summary>
        /// This is also what default(ConventionalUnits) holds, since the decimal field starts at
        /// zero.
        /// </summary>
        public static readonly ConventionalUnits Zero = new ConventionalUnits(0m);

        public static readonly ConventionalUnits MaxValue = new ConventionalUnits(decimal.MaxValue);

        public static readonly ConventionalUnits MinValue = new ConventionalUnits(decimal.MinValue);

        /// <summary>
        /// Internal, so only this assembly reads the raw amount. Decimal keeps trailing zeros, so
        /// 5.0 and 5.00 are equal and hash the same, yet ToString prints them differently.
        /// </summary>
        internal readonly decimal Value;

        internal ConventionalUnits(decimal value)
        {
            Value = value;
        }

        public bool Equals(ConventionalUnits other) => Value == other.Value;

        public override bool Equals(object obj) => obj is ConventionalUnits other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(ConventionalUnits other) => Value.CompareTo(other.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Decimal arithmetic throws OverflowException instead of wrapping, so a sum that passes
        /// MaxValue fails rather than giving a wrong amount.
        /// </summary>
        public static ConventionalUnits operator +(ConventionalUnits left, ConventionalUnits right) => new ConventionalUnits(left.Value + right.Value);

        public static ConventionalUnits operator -(ConventionalUnits left, ConventionalUnits right) => new ConventionalUnits(left.Value - right.Value);

        public static ConventionalUnits operator -(ConventionalUnits value) => new ConventionalUnits(-value.Value);

        public static ConventionalUnits operator *(ConventionalUnits value, decimal scale) => new ConventionalUnits(value.Value * scale);

        public static ConventionalUnits operator *(decimal scale, ConventionalUnits value) => new ConventionalUnits(scale * value.Value);

        /// <summary>
        /// The double is cast to decimal first, which throws OverflowException for NaN, infinity or
        /// a magnitude beyond decimal; 10.00 times 0.5 gives 5.000.
        /// </summary>
        public static ConventionalUnits operator *(ConventionalUnits value, double scale) => new ConventionalUnits(value.Value * (decimal)scale);

        public static ConventionalUnits operator *(double scale, ConventionalUnits value) => new ConventionalUnits((decimal)scale * value.Value);

        public static ConventionalUnits operator /(ConventionalUnits value, decimal scale) => new ConventionalUnits(value.Value / scale);

        /// <summary>
        /// A zero divisor throws DivideByZeroException, as decimal division does, and the double
        /// form also fails at the cast on NaN or infinity.
        /// </summary>
        public static ConventionalUnits operator /(ConventionalUnits value, double scale) => new ConventionalUnits(value.Value / (decimal)scale);

        /// <summary>
        /// The ratio of two amounts is a plain number.
        /// </summary>
        public static decimal operator /(ConventionalUnits left, ConventionalUnits right) => left.Value / right.Value;

        public static bool operator ==(ConventionalUnits left, ConventionalUnits right) => left.Equals(right);

        public static bool operator !=(ConventionalUnits left, ConventionalUnits right) => !left.Equals(right);

        public static bool operator <(ConventionalUnits left, ConventionalUnits right) => left.Value < right.Value;

        public static bool operator >(ConventionalUnits left, ConventionalUnits right) => left.Value > right.Value;

        public static bool operator <=(ConventionalUnits left, ConventionalUnits right) => left.Value <= right.Value;

        public static bool operator >=(ConventionalUnits left, ConventionalUnits right) => left.Value >= right.Value;
    }
}
