/*
 * Wraps a double that has been checked to lie between 0 and 1, so code receiving the type needs no
 * range test. Values come only from the two factories, which share IsValid, and from the Zero and
 * One fields. The default struct holds 0, which is inside the range. Equality, hashing and
 * ordering use the double, and an explicit cast reads it back.
 */
using System;
using System.Globalization;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// A dimensionless number from 0 to 1 inclusive (an efficiency or a power factor). Create it through
    /// <see cref="Access.ValueObjectsAccess.ZeroToOneScalar"/>; a cast to double reads the number.
    /// </summary>
    [Serializable]
    public readonly struct ZeroToOneScalar : IEquatable<ZeroToOneScalar>, IComparable<ZeroToOneScalar>
    {
        public static readonly ZeroToOneScalar Zero = new ZeroToOneScalar(0);

        public static readonly ZeroToOneScalar One = new ZeroToOneScalar(1);

        internal readonly double Value;

        private ZeroToOneScalar(double value)
        {
            Value = value;
        }

        /// <summary>
        /// True when the number is from 0 to 1 (NaN is not).
        /// </summary>
        internal static bool IsValid(double value) => value >= 0 && value <= 1;

        public static ZeroToOneScalar CreateOrThrow(double value)
        {
            if (!IsValid(value))
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, "The number must be from 0 to 1.");
            }

            return new ZeroToOneScalar(value);
        }

        public static bool TryCreate(double value, out ZeroToOneScalar scalar)
        {
            if (!IsValid(value))
            {
                // On failure scalar still gets the valid Zero, so ignoring the result never leaves
                // an out-of-range value.
                scalar = Zero;
                return false;
            }

            scalar = new ZeroToOneScalar(value);
            return true;
        }

        /// <summary>
        /// double.Equals is exact, so 0.1 + 0.2 does not equal a scalar made from 0.3.
        /// </summary>
        public bool Equals(ZeroToOneScalar other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is ZeroToOneScalar other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public int CompareTo(ZeroToOneScalar other) => Value.CompareTo(other.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        public static explicit operator double(ZeroToOneScalar scalar) => scalar.Value;

        public static bool operator ==(ZeroToOneScalar left, ZeroToOneScalar right) => left.Equals(right);

        public static bool operator !=(ZeroToOneScalar left, ZeroToOneScalar right) => !left.Equals(right);
    }
}
