using System;
using Prisarix.Extensions;
using Prisarix.WS.DbObjects;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {
    public static class RadiatorHeatCalculator {

        #region Методы

        /// <summary>
        /// Расчет средней температуры потока в приборе
        /// </summary>
        /// <param name="inTemperature">Температура теплоносителя на входе в элемент калькуляции</param>
        /// <param name="temperatureLoss">Потери температуры теплоносителя в элементе калькуляции</param>
        public static double CalcAverageTemperature(double inTemperature, double temperatureLoss) {
            // This is the arithmetic mean of inlet and outlet for a linear drop. For example, 90
            // in with a 20 loss gives 80.
            return inTemperature - temperatureLoss / 2;
        }

        /// <summary>
        /// Расчет потерь температуры теплоносителя в элементе калькуляции
        /// </summary>
        /// <returns>Потери температуры</returns>
        public static double CalcTemperatureLoss(double heat, double b1, double b2, double coolantFlow, double curTemperature, double airTemperature) {
            // Zero, negative or reversed conditions give no loss rather than a negative or
            // infinite one.
            if (coolantFlow < 0 ||
                coolantFlow.IsZero() ||
                curTemperature < 0 || curTemperature < airTemperature ||
                curTemperature.EqualsWithEpsilon(airTemperature)) {
                return 0;
            }

            // This is the inverse of the coolant flow formula: Δt = 3.6·Q·b1·b2 / (4.187·G).
            return ((heat * b1 * b2) * 3.6) / (4.187 * coolantFlow);
        }

        /// <summary>
        /// Расчет температурного напора
        /// </summary>
        /// <param name="avgTemperature">Средняя температура в приборе</param>
        /// <param name="airTemperature">Температура воздуха</param>
        /// <returns>Температурный напор</returns>
        public static double CalcHeatLoad(double avgTemperature, double airTemperature) {
            if (avgTemperature < airTemperature) {
                return 0;
            }

            return avgTemperature - airTemperature;
        }

        /// <summary>
        /// Расчет плотности теплового потока
        /// </summary>
        /// <param name="nominalHeatFlowDensity">Номинальная плотность теплового потока</param>
        /// <param name="heatLoad">Температурный напор</param>
        /// <param name="n">Степень показателя напора</param>
        /// <param name="coolantFlow">Фактический расход воды в приборе</param>
        /// <param name="p">Степень расхода воды</param>
        /// <returns>Плотность теплового потока</returns>
        public static double CalcHeatFlowDensity(double nominalHeatFlowDensity, double heatLoad, double n, double coolantFlow, double p) {
            if (nominalHeatFlowDensity < 0 || heatLoad < 0 || n < 0 || coolantFlow < 0 || p < 0) {
                return 0;
            }

            // Scaled to the nominal point of a 70 K head and a flow of 360. For example, a 35 K
            // head with n = 0.3 and a flow of 360 gives 0.5^1.3 ≈ 0.41 of nominal.
            return nominalHeatFlowDensity * Math.Pow((heatLoad / 70), 1 + n) * Math.Pow((coolantFlow / 360), p);
        }

        /// <summary>
        /// Рассчитывает теплоотдачу
        /// </summary>
        public static double CalcHeat(double nominalHeat, double workTemperature, double airTemperature, double n) {
            var heatLoad = CalcHeatLoad(workTemperature, airTemperature);
            // Uses the same 70 K nominal head as CalcHeatFlowDensity. Below air temperature the
            // head is 0, and so is the heat.
            return nominalHeat * Math.Pow(heatLoad / 70, 1 + n);
        }

        /// <summary>
        /// Расчет площади
        /// </summary>
        /// <param name="heatFlowDensity">Плотность теплового потока</param>
        /// <param name="heat">Фактическая теплоотдача</param>
        /// <returns>Расчетное значение площади</returns>
        public static double CalculateArea(double heatFlowDensity, double heat) {
            if (heatFlowDensity <= 0 || heat <= 0) {
                return 0;
            }

            return heat / heatFlowDensity;
        }
        #endregion
    }
}
