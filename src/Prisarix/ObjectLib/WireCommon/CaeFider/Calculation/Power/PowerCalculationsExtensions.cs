/*
 * Picks the item with the largest IcalcResult from a list of power calculations and returns it as
 * T. Every item must be both a T and an IPowerCalcData, or an ArgumentException is thrown. The
 * strict comparison keeps the first of several equal maxima. An empty list leaves no result, which
 * the final null guard rejects.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Calc;
using Prisarix.Et;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power
{
    public static class PowerCalculationsExtensions
    {
        public static T GetMaxCalculationData<T>(this IReadOnlyList<EtPowerCalcItem> calculations)
            where T : class
        {
            T? currentCalculation = default;
            double minIcalc = double.MinValue;
            foreach (var temp in calculations)
            {
                if (temp is not T calcItem)
                {
                    throw new ArgumentException($"Calculation data is not {typeof(T)}");
                }

                if (temp is not IPowerCalcData calcData)
                {
                    throw new ArgumentException($"Calculation data is not {typeof(IPowerCalcData)}");
                }

                if (calcData.IcalcResult > minIcalc)
                {
                    currentCalculation = calcItem;
                    minIcalc = calcData.IcalcResult;
                }
            }

            Guard.ThrowIf.Variable.IsNull(currentCalculation);
            return currentCalculation;
        }
    }
}
