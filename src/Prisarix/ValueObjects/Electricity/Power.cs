/*
 * Represents power in watts as an immutable, finite, non-negative value and connects it to the
 * other electrical types. Factories convert from kilowatts or give zero. Operators scale by
 * factors and counts, add and subtract, and divide into Efficiency, Current or SpecificPower, each
 * result passing through a guarded constructor. GetReactivePower derives reactive power from
 * active power and the power factor.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Мощность.
    /// </summary>
    [PublicAPI]
    public sealed class Power : ValueInInternationalSystemOfUnits
    {
        #region Static

        /// <summary>
        /// Shared by FromKiloWatts and GetValueInKiloWatts so the two conversions stay inverse: 1.5
        /// kW becomes 1500 W and back.
        /// </summary>
        private const Int32 WattsInKiloWatt = 1000;

        #endregion

        #region Private readonly fields

        private readonly Double _valueInWatts;

        #endregion

        #region Constructors

        private Power(Double valueInWatts)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInWatts, nameof(valueInWatts));
            // Because negative watts throw here, a subtraction whose second operand is larger
            // fails at construction.
            ThrowIf.Argument.Negative(valueInWatts, nameof(valueInWatts));

            _valueInWatts = valueInWatts;
        }

        #endregion

        #region Public methods

        public static Power FromWatts(Double valueInWatts)
            => new Power(valueInWatts);

        public static Power FromKiloWatts(Double valueInKiloWatts)
            => new Power(valueInKiloWatts * WattsInKiloWatt);

        public static Power ZeroPower()
            => new Power(0.0);

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInWatts;

        #endregion

        #region Multiplication operators

        // Реактивная мощность
        public static Power operator *(Power first, ReactivePowerFactor second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Scales the power by the factor's share: 1000 W × 0.6 gives 600 W.
            return FromWatts(first.ValueInSI * second.ValueInSI);
        }

        public static Power operator *(Power first, Efficiency second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromWatts(first.ValueInSI * second.ValueInSI);
        }

        public static Power operator *(Power first, Count second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromWatts(first.ValueInSI * second.ValueInSI);
        }

        /// <summary>
        /// This scalar overload checks only the Power. A negative multiplier yields a negative
        /// result, which throws.
        /// </summary>
        public static Power operator *(Power first, Double second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromWatts(first.ValueInSI * second);
        }

        #endregion

        #region Addition operators

        // Суммарная мощность
        public static Power operator +(Power first, Power second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromWatts(first.ValueInSI + second.ValueInSI);
        }

        public static Power operator -(Power first, Power second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // 1000 W − 400 W gives 600 W, while 400 W − 1000 W throws because the result is
            // negative.
            return FromWatts(first.ValueInSI - second.ValueInSI);
        }

        #endregion

        #region Division operators

        public static Power operator /(Power first, Efficiency second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Divides out an efficiency to get input power: 900 W / 0.9 gives 1000 W.
            return FromWatts(first.ValueInSI / second.ValueInSI);
        }

        // Коэффициент полезного действия
        public static Efficiency operator /(Power first, Power second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Returns the ratio of two powers as an Efficiency: 450 W / 500 W gives 0.9 parts.
            return Efficiency.FromParts(first.ValueInSI / second.ValueInSI);
        }

        // Расчетный ток
        public static Current operator /(Power power, Voltage voltage)
        {
            ThrowIf.Argument.IsNull(voltage, nameof(voltage));
            ThrowIf.Argument.IsNull(power, nameof(power));

            // Derives current from power over voltage: 2200 W / 220 V gives 10 A.
            return Current.FromAmperes(power.ValueInSI / voltage.ValueInSI);
        }

        public static SpecificPower operator /(Power power, Square square)
        {
            ThrowIf.Argument.IsNull(square, nameof(square));
            ThrowIf.Argument.IsNull(power, nameof(power));

            // An area that IsZero treats as zero within 0.00001 is refused before dividing, so no
            // infinite specific power is attempted.
            if (square.ValueInSI.IsZero(0.00001))
            {
                throw new ArgumentException("Square value must be positive");
            }

            // For example, 300 W over 20 m² gives 15 W/m².
            return SpecificPower.FromWattsPerSquareMeter(power.ValueInSI / square.ValueInSI);
        }

        #endregion

        #region Equality members

        public Boolean Equals(Power other, Power epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(other, nameof(other));

            // Compares in watts against the tolerance: 1000 W and 1004 W with epsilon 5 W are
            // equal.
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Watt GetValueInWatts()
            => new Prisarix.ValueObjects.Units.Watt(_valueInWatts);

        public Prisarix.ValueObjects.Units.KiloWatt GetValueInKiloWatts()
            => new Prisarix.ValueObjects.Units.KiloWatt(_valueInWatts / WattsInKiloWatt);

        #endregion

        /// <summary>
        /// Computes sqrt(S² − P²), where S = P / cos φ. For example, P = 800 W and cos φ = 0.8 give
        /// S = 1000 W; then 1000000 − 640000 = 360000, and the result is 600 W.
        /// </summary>
        public static Power GetReactivePower(Power activePower, Efficiency cosinePhi)
        {
            ThrowIf.Argument.IsNull(activePower, nameof(activePower));
            ThrowIf.Argument.IsNull(cosinePhi, nameof(cosinePhi));

            // A zero factor short-circuits to zero power, so the division below never divides by
            // zero.
            if (cosinePhi.IsZero())
            {
                return ZeroPower();
            }

            var powerCos = Math.Pow((activePower / cosinePhi).GetValueInWatts().Value, 2);
            var powerActive = Math.Pow(activePower.GetValueInWatts().Value, 2);
            // If the factor were above one, S² − P² would be negative, Math.Sqrt would return NaN
            // and FromWatts would throw.
            var value = Math.Sqrt(powerCos - powerActive);

            return FromWatts(value);
        }
    }
}
