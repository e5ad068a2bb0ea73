/*
 * Names 1000 Hz as the reference band and lists the four distinct bands; Distinct drops the
 * repeats that the enum's aliases yield.
 */
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.OPS.Enums
{
    public static class SoundFrequencies
    {
        public const SoundFrequency Reference = SoundFrequency.Hz1000;
        public static readonly ImmutableArray<SoundFrequency> All = System.Enum.GetValues<SoundFrequency>().Distinct().ToImmutableArray();
    }
}
