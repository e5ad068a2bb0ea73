/*
 * Base for quantity value objects that hold one double in SI units and build equality, ordering,
 * hashing and text output on that number. Subclasses supply ValueInSI, and the interface view
 * reads the same property. Equals, CompareTo, GetHashCode and the comparison operators all work on
 * that one value, so objects that compare equal also hash equally. Null handling differs by
 * member: == and != accept nulls, while the ordering operators and CompareTo run null guards on
 * their arguments first.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Guard;

namespace Prisarix.ValueObjects.Common
{
    [Serializable]
    [PublicAPI]
    public abstract class ValueInInternationalSystemOfUnits : IValueInInternationalSystemOfUnits, IEquatable<ValueInInternationalSystemOfUnits>, IComparable<ValueInInternationalSystemOfUnits>
    {
        /// <summary>
        /// Protected internal so code in this assembly, such as ValueObjectsMath, can read it,
        /// while outside callers use the interface or the typed getters of subclasses.
        /// </summary>
        protected internal abstract double ValueInSI { get; }

        /// <summary>
        /// The explicit implementation makes the protected internal value public when the object is
        /// used through IValueInInternationalSystemOfUnits.
        /// </summary>
        double IValueInInternationalSystemOfUnits.ValueInSI => ValueInSI;

        public string ToStringForSerialize() => ValueInSI.ToInvariantString();

        public bool IsZero() => ValueInSI.IsZero();

        public bool NegativeOrZero() => ValueInSI.NegativeOrZero();

        public bool PositiveOrZero() => ValueInSI.PositiveOrZero();

        public static bool operator ==(
            ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second) =>
            first?.Equals(second) ?? (object) second == null;

        public static bool operator !=(
            ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second) =>
            !(first == second);

        public static bool operator >(ValueInInternationalSystemOfUnits first,
                                      ValueInInternationalSystemOfUnits second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return first!.ValueInSI > second!.ValueInSI;
        }

        public static bool operator <(ValueInInternationalSystemOfUnits first,
                                      ValueInInternationalSystemOfUnits second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return first!.ValueInSI < second!.ValueInSI;
        }

        public static bool operator >=(ValueInInternationalSystemOfUnits first,
                                       ValueInInternationalSystemOfUnits second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            // Since constructors reject NaN, not-less-than is the same as greater-or-equal; the
            // null guards run again inside the < operator.
            return !(first < second);
        }

        public static bool operator <=(ValueInInternationalSystemOfUnits first,
                                       ValueInInternationalSystemOfUnits second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return !(first > second);
        }


        public override bool Equals(object obj) => Equals(obj as ValueInInternationalSystemOfUnits);

        public bool Equals(ValueInInternationalSystemOfUnits other)
        {
            if ((object) other == null)
            {
                return false;
            }

            // ReferenceEquals is only a shortcut, so two distinct instances that both hold 2.5 are
            // still equal.
            return ReferenceEquals(this, other) || ValueInSI.Equals(other.ValueInSI);
        }

        public override int GetHashCode() => ValueInSI.GetHashCode();

        public int CompareTo(ValueInInternationalSystemOfUnits other)
        {
            ThrowIf.Argument.IsNull(other, nameof(other));
            return ValueInSI.CompareTo(other!.ValueInSI);
        }

        public override string ToString() => ValueInSI.ToString(CultureInfo.InvariantCulture);
    }
}
