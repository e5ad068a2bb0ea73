using System;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Calc
{
    /// <inheritdoc />
    /// <summary>
    /// Класс для расчета потерь напора и KV для элемента арматуры
    /// </summary>
    [Component]
    sealed class FixturePressureLossAndKvCalculator : IFixturePressureLossAndKvCalculator
    {
        /// <inheritdoc />
        /// <summary>
        /// Расчитывает потери напора для указанного значения расхода и квт
        /// </summary>
        /// <param name="coolantFlow">расход</param>
        /// <param name="kv">квт</param>
        public double CalculatePressureLoss(double coolantFlow, double kv)
        {
            var retVal = 0.0;

            // A zero kv returns zero loss instead of dividing by zero. Example: flow 300 and kv 2
            // give (0.01·300/2)² = 2.25.
            if (!kv.IsZero())
                retVal = Math.Pow(0.01 * coolantFlow / kv, 2);

            return Math.Round(retVal, 2);
        }

        /// <inheritdoc />
        /// <summary>
        /// Расчитывает квт для указанного значения расхода и потерь напора
        /// </summary>
        /// <param name="coolantFlow">расход</param>
        /// <param name="pressureLoss">потери напора</param>
        public double CalculateKv(double coolantFlow, double pressureLoss)
        {
            var retVal = 0.0;

            // Inverse of the loss formula: a loss of 2.25 with flow 300 gives kv 2. A zero loss
            // returns 0.
            if (!pressureLoss.IsZero())
                retVal = 0.01 * coolantFlow / Math.Sqrt(pressureLoss);

            return Math.Round(retVal, 2);
        }
    }
}
