using System;

namespace Prisarix.Piping.Common.Calc
{
    /// <summary>
    /// Класс расчета потерь на насосе
    /// </summary>
    public static class PumpHeadCalculator
    {
        /// <summary>
        /// Выполняет расчет потерь на насосе
        /// </summary>
        /// <param name="systemHead">Потери в системе</param>
        /// <param name="givenHead">Заданные потери на насосе</param>
        /// <param name="safeCoefficientInPercents">Коэффициент запаса</param>
        /// <returns>Возвращает разницу потерь на насосе, если система потерь больше заданных. Иначе - 0 - тогда насос выбирается по проекту.</returns>
        public static double Calculate(double systemHead, double givenHead, double safeCoefficientInPercents)
        {
            if (systemHead <= givenHead)
                return 0.0;

            // Only the shortfall over the given head is scaled by the safety margin. Example: 12
            // against 10 with a 10 % margin gives 2.2.
            return Math.Round((systemHead - givenHead) * (1 + safeCoefficientInPercents / 100.0), 2);
        }
    }
}
