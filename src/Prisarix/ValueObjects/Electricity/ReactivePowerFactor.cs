/*
 * Holds a reactive power factor as a share, with percent conversion in both directions. Unlike the
 * sibling value types, its constructor applies no guard, so any Double is stored, including
 * negative, infinite or NaN values. Power multiplies by it through ValueInSI.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     коэффициент реактивной мощности,
    /// </summary>
    /// <remarks>
    ///     это конструктив определяется по формуле cos φ:
    /// </remarks>
    [PublicAPI]
    public sealed class ReactivePowerFactor : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        private readonly Double _valueInParts;

        #endregion

        #region Constructors

        private ReactivePowerFactor(Double valueInParts)
        {
            _valueInParts = valueInParts;
        }

        #endregion

        #region Public methods

        public static ReactivePowerFactor FromParts(Double valueInParts)
            => new ReactivePowerFactor(valueInParts);

        /// <summary>
        /// 60 percent becomes 0.6 parts, and GetValueInPercents multiplies it back to 60.
        /// </summary>
        public static ReactivePowerFactor FromPercents(Double valueInPercents)
            => new ReactivePowerFactor(valueInPercents / 100);

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInParts;

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Part GetValueInParts()
            => new Prisarix.ValueObjects.Units.Part(_valueInParts);

        public Prisarix.ValueObjects.Units.Percent GetValueInPercents()
            => new Prisarix.ValueObjects.Units.Percent(_valueInParts * 100);

        #endregion
    }
}
