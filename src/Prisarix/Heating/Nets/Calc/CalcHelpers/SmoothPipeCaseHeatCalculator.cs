/*
 * Sizes and rates a heating device made of a bank of primary pipes plus a discharge pipe. Pipe
 * data comes from IDbPipeUtils, full lengths in metres from ISmoothPipesCaseParamsCalculator, and
 * per-metre losses or temperature drops from IHeatLossCalculator. CalcHeatLoss combines these and
 * is shared by CalculateHeat and both auto-selection searches. AutoSelectByHeat picks a search by
 * the device's select type, and the search writes PipesCount or PrimaryPipeLength back to the
 * device only when its result differs. Several methods return 0 or false instead of throwing when
 * a pipe id does not resolve.
 */
using System;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Calc;
using Prisarix.Heating.Nets.Calc.CalcHelpers;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {
    [Component]
    internal class SmoothPipeCaseHeatCalculator : ISmoothPipeCaseHeatCalculator {

        #region CTOR

        /// <summary>
        /// Dependencies are stored as given, with no null checks.
        /// </summary>
        public SmoothPipeCaseHeatCalculator(ISmoothPipesCaseParamsCalculator paramsCalculator, IHeatLossCalculator heatLossCalculator,
                                            IDbPipeUtils pipeUtils) {
            _paramsCalculator = paramsCalculator;
            _heatLossCalculator = heatLossCalculator;
            _pipeUtils = pipeUtils;
        }

        #endregion

        #region Поля

        /// <summary>
        /// Step by which the primary pipe length grows during auto-selection.
        /// </summary>
        private const double PrimaryPipeLengthMultiplicity = 100d;

        private readonly ISmoothPipesCaseParamsCalculator _paramsCalculator;
        private readonly IHeatLossCalculator _heatLossCalculator;
        private readonly IDbPipeUtils _pipeUtils;

        #endregion

        #region Методы

        /// <summary>
        /// This is the midpoint between the inlet and outlet temperatures. For example, an inlet of
        /// 80 with a drop of 10 gives 75.
        /// </summary>
        public double CalcAverageTemperature(double inTemperature, double temperatureLoss) {
            return inTemperature - temperatureLoss / 2;
        }

        /// <summary>
        /// Reads AverageTemperature and AirTemperature from the device model, so they must be set
        /// before this is called. Only the primary pipe's diameter and material are used, and the
        /// discharge pipe plays no part here.
        /// </summary>
        public double CalcHeatFlowDensity(SmoothPipesCaseCalcDeviceModelObject smoothPipesCaseCalcDevice) {
            var primaryPipe = smoothPipesCaseCalcDevice.PrimaryPipe;
            if (primaryPipe == null)
                return 0;

            return _heatLossCalculator.CalcLinearQLossPerM2(primaryPipe.BiggestDiameter, smoothPipesCaseCalcDevice.AverageTemperature,
                smoothPipesCaseCalcDevice.AirTemperature, primaryPipe.PipeMaterial.GetEmissivity());
        }

        /// <summary>
        /// The temperature drop is the sum over the primary and discharge pipes. Both drops are
        /// computed from the same inlet temperature, not chained.
        /// </summary>
        public double CalcTemperatureLoss(SmoothPipesCase smoothPipesCase, double coolantFlow, double curTemperature, double airTemperature) {
            // Lengths come from the overloads that take the whole case, so they reflect the
            // device's stored count and lengths.
            var primaryPipe = _pipeUtils.GetPipe(smoothPipesCase.PrimaryPipeId);
            var secondPipe = _pipeUtils.GetPipe(smoothPipesCase.DischargePipeId);
            if (primaryPipe == null || secondPipe == null)
                return 0;
            var primaryPipeLength = _paramsCalculator.PrimaryPipeFullLengthInM(smoothPipesCase);
            var secondPipeLength = _paramsCalculator.SecondPipeFullLengthInM(smoothPipesCase);
            var dQPrimaryPipe = _heatLossCalculator.CalcDeltaT(primaryPipe.BiggestDiameter, curTemperature, airTemperature,
                primaryPipeLength, coolantFlow, primaryPipe.PipeMaterial.GetEmissivity());
            var dQSecondPipePipe = _heatLossCalculator.CalcDeltaT(secondPipe.BiggestDiameter, curTemperature, airTemperature,
                secondPipeLength, coolantFlow, secondPipe.PipeMaterial.GetEmissivity());
            return dQPrimaryPipe + dQSecondPipePipe;
        }

        /// <summary>
        /// The result tells the caller whether the device was modified by the search.
        /// </summary>
        public bool AutoSelectByHeat(double realHeat, double averageTemperature, double airTemperature,
            SmoothPipesCase heatingDevice) {
            switch (heatingDevice.SelectType) {
                case SmoothPipesCaseSelectType.PipesCount:
                    return AutoSelectByPipesCount(
                        realHeat, averageTemperature, airTemperature, heatingDevice);
                case SmoothPipesCaseSelectType.PipeLength:
                    return AutoSelectByPipeLength(
                        realHeat, averageTemperature, airTemperature, heatingDevice);
                default:
                    // Any select type other than these two is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Расчет теплоотдачи дежурного прибора
        /// </summary>
        /// <param name="smoothPipesCase">Прибор</param>
        /// <returns>Теплоотдача</returns>
        public double CalculateHeat(SmoothPipesCase smoothPipesCase, double coolantTemperature, double airTemperature) {
            // Uses the device's stored PipesCount and PrimaryPipeLength, whereas the search
            // methods pass trial values through the same CalcHeatLoss.
            Guard.ThrowIf.Argument.IsNull(smoothPipesCase, nameof(smoothPipesCase));
            return CalcHeatLoss(coolantTemperature, airTemperature, smoothPipesCase, smoothPipesCase.PipesCount, smoothPipesCase.PrimaryPipeLength);
        }

        /// <summary>
        /// Расчет теплопотерь
        /// </summary>
        /// <param name="tTube">Температура газовоздушного потока в трубе</param>
        /// <param name="tAir">Температура наружного воздуха</param>
        /// <param name="smoothPipeCase">Прибор</param>
        /// <param name="pipesCount">Количество труб</param>
        /// <param name="pipeLength"> длина основной трубы</param>
        /// <returns>Теплопотери</returns>
        private double CalcHeatLoss(double tTube, double tAir, SmoothPipesCase smoothPipeCase, int pipesCount, double pipeLength) {
            var primaryPipe = _pipeUtils.GetPipe(smoothPipeCase.PrimaryPipeId);
            var secondPipe = _pipeUtils.GetPipe(smoothPipeCase.DischargePipeId);
            // Returns 0 if either pipe cannot be resolved.
            if (primaryPipe == null || secondPipe == null)
                return 0;
            // The discharge length depends on pipe count and primary length as well as its own
            // length and spacing, so a trial count or length changes both loss terms.
            var primaryPipeLength =
                _paramsCalculator.PrimaryPipeFullLengthInM(
                    pipesCount, pipeLength);
            var secondPipeLength =
                _paramsCalculator.SecondPipeFullLengthInM(
                    pipesCount, smoothPipeCase.DischargePipeLength, pipeLength, smoothPipeCase.DistanceBetweenPipes);
            // Each term is the per-metre loss for that pipe's diameter and emissivity times its
            // full length. Both pipes use the same tube temperature.
            var dQPrimaryPipe = _heatLossCalculator.CalcLinearQLossPerM(primaryPipe.BiggestDiameter, tTube, tAir, primaryPipe.PipeMaterial.GetEmissivity()) * primaryPipeLength;
            var dQSecondPipePipe = _heatLossCalculator.CalcLinearQLossPerM(secondPipe.BiggestDiameter, tTube, tAir, secondPipe.PipeMaterial.GetEmissivity()) * secondPipeLength;
            return dQPrimaryPipe + dQSecondPipePipe;
        }

        /// <summary>
        /// Increases the pipe count from 1 until the output exceeds the required heat, or until it
        /// stops growing, which guards against an endless loop. If nothing exceeds it, the count
        /// stops at the first plateau.
        /// </summary>
        private bool AutoSelectByPipesCount(double heat, double tTube, double tAir, SmoothPipesCase smoothPipeCase) {
            var primaryPipe = _pipeUtils.GetPipe(smoothPipeCase.PrimaryPipeId);
            var secondPipe = _pipeUtils.GetPipe(smoothPipeCase.DischargePipeId);
            if (primaryPipe == null || secondPipe == null)
                return false;
            // The search starts at a single pipe. If one pipe already exceeds the required heat,
            // count stays 1.
            int count = 1;
            // Starting at -1 means the first pass stops on the plateau check only if the computed
            // heat itself equals -1.
            var previousHeat = -1d;
            while (true) {
                var currentHeat = CalcHeatLoss(tTube, tAir, smoothPipeCase, count, smoothPipeCase.PrimaryPipeLength);
                // For example, with a required 1000 and outputs of 400, 700 and 1050 for counts 1
                // to 3, the loop breaks at count 3. On a plateau, count is the first value whose
                // output matched the previous one.
                if (currentHeat > heat || currentHeat.EqualsWithEpsilon(previousHeat))
                    break;
                previousHeat = currentHeat;
                count++;
            }

            // Returns true only when the selected count differs from the stored one, so an
            // unchanged device reports no modification.
            var retValue = count != smoothPipeCase.PipesCount;
            if (retValue) {
                smoothPipeCase.PipesCount = count;
            }
            return retValue;
        }

        /// <summary>
        /// Same search over the primary pipe length, starting at 500 and stepping by 100, with the
        /// pipe count held fixed.
        /// </summary>
        private bool AutoSelectByPipeLength(double heat, double tTube, double tAir, SmoothPipesCase smoothPipeCase) {
            var primaryPipe = _pipeUtils.GetPipe(smoothPipeCase.PrimaryPipeId);
            var secondPipe = _pipeUtils.GetPipe(smoothPipeCase.DischargePipeId);
            if (primaryPipe == null || secondPipe == null)
                return false;
            var pipeLength = 500d;//the smallest length of pipe
            // For example, with a required 1000 and outputs of 800, 960 and 1120 at 500, 600 and
            // 700, the loop breaks at 700 and that length is stored.
            var previousHeat = -1d;
            while (true) {
                var currentHeat = CalcHeatLoss(tTube, tAir, smoothPipeCase, smoothPipeCase.PipesCount, pipeLength);
                // Unlike the count search, the stored PipesCount is held fixed, so the result
                // depends on the count chosen earlier.
                if (currentHeat > heat || currentHeat.EqualsWithEpsilon(previousHeat))
                    break;
                previousHeat = currentHeat;
                pipeLength += PrimaryPipeLengthMultiplicity;
            }

            // Returns true only when the stored length actually changed, so callers can tell
            // whether the device was modified.
            var retValue = !pipeLength.EqualsWithEpsilon(smoothPipeCase.PrimaryPipeLength);
            if (retValue) {
                smoothPipeCase.PrimaryPipeLength = pipeLength;
            }
            return retValue;
        }
        #endregion

        /// <summary>
        /// Gives the excess of average over air temperature, clamped at zero. For example, an
        /// average of 70 with air at 20 gives 50, while an average of 15 with air at 20 gives 0.
        /// </summary>
        public double CalcHeatLoad(double avgTemperature, double airTemperature) {
            if (avgTemperature < airTemperature) {
                return 0;
            }

            return avgTemperature - airTemperature;
        }
        /// <summary>
        /// Area is required heat divided by heat flow density. For example, 600 over 300 gives 2. A
        /// zero or negative input returns 0, which avoids dividing by zero and a negative area.
        /// </summary>
        public double CalculateArea(double heatFlowDensity, double heat) {
            if (heatFlowDensity <= 0 || heat <= 0) {
                return 0;
            }

            return heat / heatFlowDensity;
        }
    }
}
