using System.Collections.Generic;
using Prisarix.Electrica.Calc;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The power calculations of an Electrica object as its panels, checks and reports read them:
    /// the calculation members that <see cref="IPowerCalcObject"/> implementations keep explicit,
    /// and the one calculation the results are taken from.
    /// </summary>
    public static class PowerCalcObjectExtensions
    {
        /// <summary>
        /// The calculations of the object's full data: the data whose setting raises
        /// <see cref="IPowerCalcObject.OnRecalculate"/> (the emergency-mode data of the section
        /// calculation).
        /// </summary>
        public static IReadOnlyList<EtPowerCalcItem> GetPowerCalculations(this IPowerCalcObject calcObject)
        {
            return calcObject.GetPowerCalculations(ElPowerCalculator.CalcMode.EMERGENCY);
        }

        /// <summary>
        /// The calculation of one technological mode and season; null while the data of
        /// <paramref name="sectionEmergencyMode"/> has not been calculated.
        /// </summary>
        public static EtPowerCalcItem GetPowerCalculation(this IPowerCalcObject calcObject, PowerCalculationMode techEmergencyMode,
            PowerCalculationSeason season, ElPowerCalculator.CalcMode sectionEmergencyMode)
        {
            return calcObject.GetPowerCalculation(techEmergencyMode, season, sectionEmergencyMode);
        }

        /// <summary>
        /// True once both the full data and the section data of the object have been calculated.
        /// </summary>
        public static bool IsSectionCalculationData(this IPowerCalcObject calcObject)
        {
            return calcObject.IsSectionCalculationData();
        }

        /// <summary>
        /// The calculation of the list with the largest design current (the first on a tie), as the
        /// Electrica result it is: a tree item that carries the calculated powers and currents.
        /// Throws on an empty list or on an item that is not such a result.
        /// </summary>
        public static CaePcData GetMaxCalculationData(this IReadOnlyList<EtPowerCalcItem> calculations)
        {
            return calculations.GetMaxCalculationData<CaePcData>();
        }
    }
}
