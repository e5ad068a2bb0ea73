/*
 * Picks which upper position a lower bridge connects to.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.NetBuilder;

public static class VerticalStructureBridgeMatcher
{
    /// <summary>
    /// Scans the upper positions after aboveIndex for the first one equal to belowRealPosition and
    /// returns its index. Otherwise it returns aboveIndex + 1, which may equal the list count.
    /// Example: aboveIndex 1 with positions [a, b, null, c] and below c gives 3.
    /// </summary>
    public static int ChooseBelowIndex(
        int aboveIndex,
        Point3d? belowRealPosition,
        IReadOnlyList<Point3d?> upRealPositions)
    {
        if (belowRealPosition is not null)
        {
            for (var upIndex = aboveIndex + 1; upIndex < upRealPositions.Count; upIndex++)
            {
                if (upRealPositions[upIndex] is { } position
                    && position == belowRealPosition.Value)
                {
                    return upIndex;
                }
            }
        }

        return aboveIndex + 1;
    }
}
