/*
 * Wraps a double that has been checked to be zero or more, so code receiving the type needs no
 * sign test. The only ways to get a value are the two factories, which share IsValid, and the Zero
 * and One fields. The default struct also holds 0, which keeps the rule. Equality, hashing and
 * ordering use the double, and an explicit cast reads it back.
 */
using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A dimensionless number that is never negative (a ratio or a factor). Create it through
    /// <see cref="Access.ValueObjectsAccess.NonNegativeScalar"/>; a cast to double reads the number.
    /// </summary>
    [Serializable]
    public readonly struct NonNegativeScalar : IEquatable<NonNegativeScalar>, IComparable<NonNegativeScalar>
    {
        public static readonly NonNegativeScalar Zero = new NonNegativeScalar(0);

        public static readonly NonNegativeScalar One = new NonNegativeScalar(1);

        internal readonly double Value;

        private NonNegativeScalar(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when the number is not negative (NaN is not).
        /// </summary>
        internal static bool IsValid(double value) => value >= 0;

        public static NonNegativeScalar CreateOrThrow(double value)
        {
            if (!IsValid(value))
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, "The number must be not negative.");
            }

            return new NonNegativeScalar(value);
        }

        public static bool TryCreate(double value, out NonNegativeScalar scalar)
        {
            if (!IsValid(value))
            {
                // On failure scalar still gets a valid value, Zero, so a caller that ignores the
                // result never holds a negative.
                scalar = Zero;
                return false;
            }

            scalar = new NonNegativeScalar(value);
            return true;
        }

        public bool Equals(NonNegativeScalar other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is NonNegativeScalar other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(NonNegativeScalar other) => Value.CompareTo(other.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Explicit, so reading the number out is a visible step; no conversion goes the other way,
        /// because one would skip the check.
        /// </summary>
        public static explicit operator double(NonNegativeScalar scalar) => scalar.Value;

        public static bool operator ==(NonNegativeScalar left, NonNegativeScalar right) => left.Equals(right);

        public static bool operator !=(NonNegativeScalar left, NonNegativeScalar right) => !left.Equals(right);
    }
}
