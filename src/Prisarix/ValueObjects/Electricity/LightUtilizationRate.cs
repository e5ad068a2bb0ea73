/*
 * Represents the utilization factor of luminous flux as a share, allowed from 0 to 1.5, and
 * applies it to LuminousFlux. Every factory, Parse and the arithmetic operators route through the
 * private constructor, so each result is re-checked against that range. Multiplying by a flux
 * scales the lumens and returns a new LuminousFlux.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Коэффициент использования светового потока.
    /// </summary>
    [PublicAPI]
    public sealed class LightUtilizationRate : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        private readonly Double _valueInParts;

        #endregion

        #region Constructors

        private LightUtilizationRate(Double valueInParts)
        {
            // The range test is done by the InInterval extension, with 0.00001 passed as its third
            // argument. Values outside the range throw ArgumentException.
            if (!valueInParts.InInterval(0, 1.5, 0.00001))
            {
                throw new ArgumentException("efficiency value must be from 0 to 1.5");
            }

            _valueInParts = valueInParts;
        }

        #endregion

        #region Public methods

        [PublicAPI]
        public static LightUtilizationRate FromParts(Double valueInParts)
            => new LightUtilizationRate(valueInParts);

        /// <summary>
        /// Percent input is divided by 100: 80 becomes 0.8.
        /// </summary>
        public static LightUtilizationRate FromPercents(Double valueInPercents)
            => new LightUtilizationRate(valueInPercents / 100);

        public static LightUtilizationRate Parse(String stringValue)
        {
            ThrowIf.Argument.IsNull(stringValue, nameof(stringValue));

            // Parsed text is read as a share, not a percent: "0.8" gives 0.8.
            return FromParts(DoubleParser.Parse(stringValue));
        }

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInParts;

        #endregion

        #region Operators

        // Вычисление требуемого светового потока
        public static LuminousFlux operator *(LightUtilizationRate first, LuminousFlux second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Scales lumens by the share: 0.5 × 1000 lm gives 500 lm. The mirrored overload below
            // is the same with the operands swapped.
            return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
        }

        public static LuminousFlux operator *(LuminousFlux first, LightUtilizationRate second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return LuminousFlux.FromLumens(first.ValueInSI * second.ValueInSI);
        }

        public static LightUtilizationRate operator +(LightUtilizationRate first, LightUtilizationRate second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // The sum is re-validated. For example, 0.6 + 0.5 gives 1.1, but 0.9 + 0.8 gives 1.7
            // and throws.
            return FromParts(first._valueInParts + second._valueInParts);
        }

        public static LightUtilizationRate operator *(Double first, LightUtilizationRate second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));

            // Only the rate is null-checked because the scalar is a value type: 2 × 0.6 gives 1.2.
            return FromParts(first * second._valueInParts);
        }
        #endregion

        #region Conversions methods

        public Prisarix.ValueObjects.Units.Part GetValueInParts()
            => new Prisarix.ValueObjects.Units.Part(_valueInParts);

        /// <summary>
        /// A share of 0.8 is reported as 80 percent.
        /// </summary>
        public Prisarix.ValueObjects.Units.Percent GetValueInPercents()
            => new Prisarix.ValueObjects.Units.Percent(_valueInParts * 100);

        #endregion
    }
}
