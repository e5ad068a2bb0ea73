/*
 * Represents luminous intensity in candelas as an immutable, finite, non-negative value. Besides
 * addition and ratio, it scales an intensity given per kilolumen by a total flux to get the
 * intensity of the whole source.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Отражает силу света
    /// </summary>
    /// <remarks>
    ///     Количественная характеристика плотности светового потока в каком-либо направлении.
    /// </remarks>
    [PublicAPI]
    public sealed class LuminousIntensity : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        private readonly Double _valueInCandelas;

        #endregion

        #region Constructors

        private LuminousIntensity(Double valueInCandelas)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInCandelas, nameof(valueInCandelas));
            // Negative candelas throw, which also guards the results of addition and of
            // GetTotalLuminousIntensity.
            ThrowIf.Argument.Negative(valueInCandelas, nameof(valueInCandelas));

            _valueInCandelas = valueInCandelas;
        }

        #endregion

        #region Public methods

        public static LuminousIntensity FromCandelas(Double candelas)
            => new LuminousIntensity(candelas);

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInCandelas;

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Candela GetValueInCandelas()
            => new Prisarix.ValueObjects.Units.Candela(_valueInCandelas);

        #endregion

        #region Operators

        /// <summary>
        /// Adds the candela values: 100 cd + 50 cd gives 150 cd.
        /// </summary>
        public static LuminousIntensity operator +(LuminousIntensity first, LuminousIntensity second)
            => FromCandelas(first.ValueInSI + second.ValueInSI);

        /// <summary>
        /// Returns a plain ratio: 300 cd / 150 cd gives 2.0.
        /// </summary>
        public static Double operator /(LuminousIntensity first, LuminousIntensity second)
            => first.ValueInSI / second.ValueInSI;
        #endregion

        #region Static methods
        /// <summary>
        /// Reads the first argument as candelas per 1000 lm and multiplies it by the flux in
        /// kilolumens. For example, 200 cd with 3000 lm (3 klm) gives 600 cd.
        /// </summary>
        public static LuminousIntensity GetTotalLuminousIntensity(LuminousIntensity intensityToKiloLumen, LuminousFlux totalFlux)
        {
            ThrowIf.Argument.IsNull(intensityToKiloLumen, nameof(intensityToKiloLumen));
            ThrowIf.Argument.IsNull(totalFlux, nameof(totalFlux));

            return FromCandelas(intensityToKiloLumen.GetValueInCandelas().Value * totalFlux.GetValueInKiloLumens().Value);
        }
        #endregion
    }
}
