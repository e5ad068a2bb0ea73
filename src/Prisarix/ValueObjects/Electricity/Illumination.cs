/*
 * Models illuminance in lux as an immutable, finite, non-negative value and links it to luminous
 * flux and area. Values enter through FromLux or the lumens-per-square-foot factory, and both end
 * in the guarded constructor. Multiplying by a Square yields a LuminousFlux, and LuminousFlux
 * divided by a Square yields an Illumination back. Dividing two illuminations yields an
 * Efficiency.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Отражает освещенность участка поверхности, которую измеряют в люксах (лк/lx).
    /// </summary>
    /// <remarks>
    ///     Один люкс эквивалентен единице светового потока, который равномерно распределен на поверхности площадью 1 квадратный метр.
    /// </remarks>
    [PublicAPI]
    public sealed class Illumination : ValueInInternationalSystemOfUnits
    {
        #region Static

        /// <summary>
        /// One lumen per square foot is about 10.764 lux, the number of square feet in a square
        /// metre. The factor is used in both directions.
        /// </summary>
        private const Double LumensOnSquareFeetToLux = 10.763910416709722;

        #endregion

        #region Private readonly fields

        private readonly Double _valueInLux;

        #endregion

        #region Constructors

        private Illumination(Double valueInLux)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInLux, nameof(valueInLux));
            // Negative illuminance is rejected here, so any sum or product that goes below zero
            // fails at construction.
            ThrowIf.Argument.Negative(valueInLux, nameof(valueInLux));

            _valueInLux = valueInLux;
        }

        #endregion

        #region Public methods

        public static Illumination FromLux(Double valueInLux)
            => new Illumination(valueInLux);

        /// <summary>
        /// Scales the input into lux: 10 lm/ft² becomes about 107.64 lx.
        /// </summary>
        [PublicAPI]
        public static Illumination FromLumensToOnSquareFeet(Double valueInLumensToOnSquareFeet)
            => FromLux(valueInLumensToOnSquareFeet * LumensOnSquareFeetToLux);

        protected internal override Double ValueInSI => _valueInLux;

        // Вычисление светового потока
        public static LuminousFlux operator *(Square first, Illumination second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Area in m² times lux gives lumens: 20 m² at 300 lx is 6000 lm. The mirrored overload
            // below gives the same result with the operands swapped.
            return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
        }

        public static LuminousFlux operator *(Illumination first, Square second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
        }

        public static Illumination operator +(Illumination first, Illumination second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            ThrowIf.Argument.IsNull(second, nameof(second));

            return FromLux(first.ValueInSI + second.ValueInSI);
        }

        public static Efficiency operator /(Illumination first, Illumination second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            ThrowIf.Argument.IsNull(second, nameof(second));

            // Only a share no greater than one is allowed. For example, 200 lx / 400 lx passes and
            // gives 0.5 parts, while 400 / 200 throws.
            if (first > second)
            {
                throw new ArgumentException("dividend must be lower then divisor");
            }

            return Efficiency.FromParts(first.ValueInSI / second.ValueInSI);
        }

        #endregion

        #region Equality members

        [PublicAPI]
        public Boolean Equals(Illumination illumination, Illumination epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(illumination, nameof(illumination));

            // Compares raw lux values against the tolerance: 300 and 302 with epsilon 5 are equal.
            return Math.Abs(_valueInLux - illumination._valueInLux) <= epsilon._valueInLux;
        }

        #endregion

        #region Conversion methods

        [PublicAPI]
        public Prisarix.ValueObjects.Units.Lux GetValueInLux()
            => new Prisarix.ValueObjects.Units.Lux(_valueInLux);

        /// <summary>
        /// Inverse of the factory: 107.64 lx gives back about 10 lm/ft².
        /// </summary>
        [PublicAPI]
        public Prisarix.ValueObjects.Units.LumensToSquareFeet GetValueInLumensToSquareFeet()
            => new Prisarix.ValueObjects.Units.LumensToSquareFeet(_valueInLux / LumensOnSquareFeetToLux);

        #endregion
    }
}
