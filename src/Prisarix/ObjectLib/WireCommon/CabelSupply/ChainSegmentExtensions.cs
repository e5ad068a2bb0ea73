/*
 * Checks whether a chain segment adds no resistance; every one of its five resistance components
 * must test as zero.
 */
using static Prisarix.Extensions.DoubleExtensions;

namespace Prisarix.ObjectLib.WireCommon.CabelSupply;

public static class ChainSegmentExtensions
{
    public static bool IsZeroResistance(this IChainSegment segment)
    {
        return segment.X0.IsZero() && segment.X1.IsZero() && segment.R0.IsZero() && segment.R1.IsZero() && segment.ZNull.IsZero();
    }
}
