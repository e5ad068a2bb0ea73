using System.Collections.Generic;
using Prisarix.Electrica.Calc;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The load calculation a set of mode and season variants is summed up by.
    /// </summary>
    public static class PcDataListExtensions
    {
        /// <summary>
        /// The variant with the largest design current (the first on a tie): the one the totals,
        /// the board's written results and the report's closing summary are taken from. Throws on
        /// an empty list.
        /// </summary>
        public static PcData GetMaxData(this IReadOnlyList<PcData> calculations)
        {
            return new List<EtPowerCalcItem>(calculations).GetMaxCalculationData<PcData>();
        }
    }
}
