/*
 * Stores a resistivity in ohm-meters that must be finite and non-negative, created through
 * FromOhmMeters. The three multiplication operators scale by a double or int coefficient, from
 * either side. Each builds its result through FromOhmMeters, so every product is validated again.
 * A negative coefficient applied to a positive resistivity therefore throws.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Grounding
{
    [PublicAPI]
    public sealed class Resistivity : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInOhmMeters;

        private Resistivity(double valueInOhmMeters)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInOhmMeters, nameof(valueInOhmMeters));
            ThrowIf.Argument.Negative(valueInOhmMeters, nameof(valueInOhmMeters));
            _valueInOhmMeters = valueInOhmMeters;
        }

        [PublicAPI]
        public static Resistivity FromOhmMeters(double valueInOhmMeters)
        {
            return new Resistivity(valueInOhmMeters);
        }

        /// <summary>
        /// Coefficient on the left, e.g. 1.5 * 100 Ω·m gives 150 Ω·m.
        /// </summary>
        public static Resistivity operator *(double coefficient, Resistivity second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));

            return FromOhmMeters(coefficient * second.ValueInSI);
        }

        /// <summary>
        /// Integer overload, where the int is widened to double before the multiplication.
        /// </summary>
        public static Resistivity operator *(Resistivity first, int coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromOhmMeters(first.ValueInSI * coefficient);
        }

        public static Resistivity operator *(Resistivity first, double coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromOhmMeters(first.ValueInSI * coefficient);
        }

        protected internal override double ValueInSI => _valueInOhmMeters;

        /// <summary>
        /// Absolute-tolerance comparison. Epsilon is checked for null before other, and both must
        /// be non-null.
        /// </summary>
        public bool Equals(Resistivity other, Resistivity epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(other, nameof(other));
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        public OhmMeter GetValueInOhmMeters()
        {
            return new OhmMeter(_valueInOhmMeters);
        }
    }
}
