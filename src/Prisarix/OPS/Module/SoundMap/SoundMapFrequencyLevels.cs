/*
 * Holds one frequency's levels, aligned by index with the map's result points, and finds the
 * smallest and largest positive level.
 */
using System.Collections.Immutable;
using Prisarix.CAE.DotFields;

namespace Prisarix.OPS.Module.SoundMap;

public sealed class SoundMapFrequencyLevels
{
    public ImmutableArray<double> PointLevels { get; }

    public SoundMapFrequencyLevels(ImmutableArray<double> pointLevels)
    {
        PointLevels = pointLevels;
    }

    public bool TryGetAudibleRange(out double minimum, out double maximum)
    {
        minimum = double.MaxValue;
        maximum = double.MinValue;
         
        foreach (var item in PointLevels)
        {
            // Zero and negative levels are skipped. NaN fails every comparison below, so it is
            // skipped too.
            if (item <= 0)
            {
                continue;
            }

            if (item < minimum)
            {
                minimum = item;
            }

            if (item > maximum)
            {
                maximum = item;
            }
        }

        // Still true when no level was positive, in which case both outputs become 0 and false is
        // returned. Example: [0, 62.5, 80] gives 62.5 and 80.
        if (minimum > maximum)
        {
            minimum = 0;
            maximum = 0;

            return false;
        }

        return true;
    }
}
