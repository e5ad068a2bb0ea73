/*
 * Picks the entry with the largest IcalcResult and throws if the list is null, empty, or no entry
 * beats double.MinValue.
 */
using Prisarix.Electrica.Calc;
using System.Collections.Generic;

namespace Prisarix.Electrica.Module;

internal static class PcDataExtensions
{
    internal static PcData GetMaxData(this IReadOnlyList<PcData> calculateData)
    {
        Guard.ThrowIf.Argument.IsNull(calculateData, nameof(calculateData));

        PcData currentData = null;
        var maxIcalc = double.MinValue;

        foreach (var data in calculateData)
        {
            // The strict comparison keeps the first of equal maxima, and a NaN result never wins.
            if (data.IcalcResult > maxIcalc)
            {
                maxIcalc = data.IcalcResult;
                currentData = data;
            }
        }

        Guard.ThrowIf.Variable.IsNull(currentData, nameof(currentData));

        return currentData;
    }
}
