/*
 * Turns a scalar field and a set of illumination levels into per-level contours. The levels are
 * copied and sorted, and their illumination values become the thresholds for one marching-squares
 * pass over the field. The i-th contour set returned is paired with the i-th sorted level and its
 * colour. An empty level list gives the shared empty result without touching the field.
 */
using Prisarix.CAE.Isolines;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.Utils;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    public static class IsolineBuilder
    {
        public static LpmAreaIsolines Build([NotNull] MarchingSquaresField field,
                                            [NotNull] IReadOnlyList<IlluminationItem> levels)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));
            Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));

            if (levels.Count == 0)
                return LpmAreaIsolines.Empty;

            var sortedLevels = new List<IlluminationItem>(levels);
            // The sort works on a copy, so the caller's list keeps its order. The order comes from
            // the comparison defined by IlluminationItem.
            sortedLevels.Sort();

            var thresholds = new double[sortedLevels.Count];
            for (int i = 0; i < sortedLevels.Count; i++)
                thresholds[i] = sortedLevels[i].Illumination;

            // The pairing below relies on the result list lining up index for index with the
            // thresholds array.
            var level2dLoops = MarchingSquaresAlgorithm.ExtractContours(field, thresholds);

            var isolineLevels = new IsolineLevel[sortedLevels.Count];
            for (int i = 0; i < sortedLevels.Count; i++)
            {
                var item = sortedLevels[i];
                isolineLevels[i] = new IsolineLevel(new IsolineLevelInfo(item.Illumination, item.IlluminationColor), level2dLoops[i]);
            }

            return new LpmAreaIsolines(isolineLevels);
        }
    }
}
