/*
 * Wraps an apparent power in volt-amperes that must be finite and non-negative. FromVoltAmperes is
 * the only way to create one, because the constructor is private. The guards run once at
 * construction and the field is readonly, so every instance stays in that range.
 * GetValueInVoltAmperes returns the raw number in a VoltAmper struct.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Electricity
{
    [PublicAPI]
    public sealed class ApparentPower : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInVoltAmperes;

        private ApparentPower(double valueInVoltAmperes)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInVoltAmperes, nameof(valueInVoltAmperes));
            ThrowIf.Argument.Negative(valueInVoltAmperes, nameof(valueInVoltAmperes));
            _valueInVoltAmperes = valueInVoltAmperes;
        }

        [PublicAPI]
        public static ApparentPower FromVoltAmperes(double valueInVoltAmperes)
        {
            return new ApparentPower(valueInVoltAmperes);
        }

        protected internal override double ValueInSI => _valueInVoltAmperes;

        /// <summary>
        /// Tolerance comparison that is true when the absolute gap is at most epsilon, e.g. 230 and
        /// 230.4 VA with epsilon 0.5 VA give true. A null epsilon or other throws.
        /// </summary>
        [PublicAPI]
        public bool Equals(ApparentPower other, ApparentPower epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(other, nameof(other));
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        [PublicAPI]
        public VoltAmper GetValueInVoltAmperes()
        {
            return new VoltAmper(_valueInVoltAmperes);
        }
    }
}
