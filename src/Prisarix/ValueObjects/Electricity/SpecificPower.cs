/*
 * Represents power per unit area in watts per square metre as an immutable, finite, non-negative
 * value. It is produced by Power divided by Square or by the factories, and it converts between
 * per-square-metre and per-square-foot.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Удельная мощность (Вт/м2) - отношение потребляемой мощности освещения Р к освещаемой площади S.
    /// </summary>
    [PublicAPI]
    public sealed class SpecificPower : ValueInInternationalSystemOfUnits
    {
        #region Static

        /// <summary>
        /// Square feet in one square metre, rounded to four decimals. Multiplying a per-square-foot
        /// value by it gives the per-square-metre value.
        /// </summary>
        private const Double SquareFeetInSquareMeters = 10.7639;

        #endregion

        #region Private readonly fields

        private readonly Double _valueInWattsPerSquareMeter;

        #endregion

        #region Constructors

        private SpecificPower(Double valueInWattsPerSquareMeter)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInWattsPerSquareMeter, nameof(valueInWattsPerSquareMeter));
            // Negative or non-finite inputs from either factory throw before they are stored.
            ThrowIf.Argument.Negative(valueInWattsPerSquareMeter, nameof(valueInWattsPerSquareMeter));

            _valueInWattsPerSquareMeter = valueInWattsPerSquareMeter;
        }

        #endregion

        #region Public methods

        public static SpecificPower FromWattsPerSquareMeter(Double valueInWattsPerSquareMeter)
            => new SpecificPower(valueInWattsPerSquareMeter);

        /// <summary>
        /// 1 W/ft² becomes 10.7639 W/m².
        /// </summary>
        public static SpecificPower FromWattsPerSquareFeet(Double valueInWattsPerSquareFeet)
            => new SpecificPower(valueInWattsPerSquareFeet * SquareFeetInSquareMeters);

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInWattsPerSquareMeter;

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.WattPerSquareMeter GetValueInWattsPerSquareMeter()
            => new Prisarix.ValueObjects.Units.WattPerSquareMeter(_valueInWattsPerSquareMeter);

        /// <summary>
        /// Inverse of the factory: 10.7639 W/m² is reported as 1 W/ft².
        /// </summary>
        public Prisarix.ValueObjects.Units.WattPerSquareFeet GetValueInWattsPerSquareFeet()
            => new Prisarix.ValueObjects.Units.WattPerSquareFeet(_valueInWattsPerSquareMeter / SquareFeetInSquareMeters);

        #endregion
    }
}
