/*
 * Represents luminous flux in lumens as an immutable, finite, non-negative value. It connects the
 * lighting types: dividing by a Square gives an Illumination, dividing by another flux gives a
 * plain ratio, and multiplying by a Count scales it for several sources. Each typed result passes
 * through FromLumens or Illumination.FromLux, so negative, infinite or NaN results are rejected.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Отражает световой поток, который измеряют в люменах.
    /// </summary>
    /// <remarks>
    ///     Один люмен соответствует световому потоку 1 кандела * 1 стерадиан.
    /// </remarks>
    [PublicAPI]
    public sealed class LuminousFlux : ValueInInternationalSystemOfUnits
    {
        #region Static

        private const Double LumensInKiloLumen = 1000.0;

        #endregion

        #region Private readonly fields

        private readonly Double _valueInLumens;

        #endregion

        #region Constructors

        private LuminousFlux(Double valueInLumens)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInLumens, nameof(valueInLumens));
            // Negative flux is refused, so no operator here can produce a negative instance.
            ThrowIf.Argument.Negative(valueInLumens, nameof(valueInLumens));

            _valueInLumens = valueInLumens;
        }

        #endregion

        #region Public methods

        public static LuminousFlux FromLumens(Double lumens)
            => new LuminousFlux(lumens);

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInLumens;

        #endregion

        #region Division operators

        public static Double operator /(LuminousFlux first, LuminousFlux second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Returns a plain Double, with no zero check on the divisor: 500 lm / 1000 lm gives
            // 0.5.
            return first.ValueInSI / second.ValueInSI;
        }

        public static LuminousFlux operator +(LuminousFlux first, LuminousFlux second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromLumens(first.ValueInSI + second.ValueInSI);
        }

        // Вычисление освещенности по нормам
        public static Illumination operator /(LuminousFlux first, Square second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Flux over area in m² gives lux: 6000 lm / 20 m² gives 300 lx. A zero area yields
            // infinity or NaN, which the Illumination constructor rejects.
            return Illumination.FromLux(first.ValueInSI / second.ValueInSI);
        }

        public static LuminousFlux operator *(LuminousFlux first, Count second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // The Count contributes through its ValueInSI: 1200 lm times 4 gives 4800 lm.
            return FromLumens(first.ValueInSI * second.ValueInSI);
        }

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Lumen GetValueInLumens()
            => new Prisarix.ValueObjects.Units.Lumen(_valueInLumens);

        /// <summary>
        /// Reports the value in kilolumens, so 2500 lm becomes 2.5 klm.
        /// LuminousIntensity.GetTotalLuminousIntensity relies on this conversion.
        /// </summary>
        public Prisarix.ValueObjects.Units.KiloLumen GetValueInKiloLumens()
            => new Prisarix.ValueObjects.Units.KiloLumen(_valueInLumens / LumensInKiloLumen);

        #endregion
    }
}
