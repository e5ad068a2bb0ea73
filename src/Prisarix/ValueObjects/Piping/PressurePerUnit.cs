/*
 * Holds a pressure gradient in pascals per meter that must pass PositiveOrZero, checked by
 * Validate from the private constructor. Addition and subtraction go through FromPaPerM, so
 * subtracting a larger right operand throws ArgumentException. Multiplying by a Distance converts
 * back to a Pressure, the inverse of dividing a Pressure by a Distance. Equals compares through
 * Difference.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class PressurePerUnit : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInPaPerM;

        private PressurePerUnit(double valueInPaPerMPerM)
        {
            Validate(valueInPaPerMPerM);
            _valueInPaPerM = valueInPaPerMPerM;
        }

        /// <summary>
        /// The exception message includes the rejected number.
        /// </summary>
        private static void Validate(double value)
        {
            if (value.PositiveOrZero() == false)
                throw new ArgumentException($"invalid pressure per unit value {value}");
        }

        public static PressurePerUnit FromPaPerM(double valueInPaPerMeter)
        {
            return new PressurePerUnit(valueInPaPerMeter);
        }

        protected internal override double ValueInSI => _valueInPaPerM;

        /// <summary>
        /// Subtracts the smaller value from the larger, so the intermediate result never fails
        /// validation, e.g. 5 and 8 Pa/m give 3 Pa/m.
        /// </summary>
        [Pure]
        public PressurePerUnit Difference(PressurePerUnit other)
        {
            ThrowIf.Argument.IsNull(other, nameof(other));
            return this > other ? this - other : other - this;
        }

        public static PressurePerUnit operator +(PressurePerUnit first, PressurePerUnit second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromPaPerM(first._valueInPaPerM + second._valueInPaPerM);
        }

        public static PressurePerUnit operator -(PressurePerUnit first, PressurePerUnit second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromPaPerM(first._valueInPaPerM - second._valueInPaPerM);
        }

        /// <summary>
        /// Multiplies by the length in meters, e.g. 120 Pa/m over 50 m gives 6000 Pa.
        /// </summary>
        public static Pressure operator *(PressurePerUnit pressurePerUnit, Common.Distance length)
        {
            ThrowIf.Argument.IsNull(length, nameof(length));
            ThrowIf.Argument.IsNull(pressurePerUnit, nameof(pressurePerUnit));
            return Pressure.FromPa(pressurePerUnit._valueInPaPerM * length.GetValueInM().Value);
        }

        /// <summary>
        /// A null epsilon or pressure throws. Otherwise the result is true when the gap is within
        /// epsilon.
        /// </summary>
        public bool Equals(PressurePerUnit pressure, PressurePerUnit epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(pressure, nameof(pressure));
            return Difference(pressure) <= epsilon;
        }

        public PascalPerMeter GetValueInPaPerM()
        {
            return new PascalPerMeter(_valueInPaPerM);
        }
    }
}
