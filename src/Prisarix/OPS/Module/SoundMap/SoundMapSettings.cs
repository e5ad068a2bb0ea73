/*
 * Dot-field settings for sound maps: at most 10,000 points and a minimum step of 50.
 */
using Prisarix.CAE.DotFields;

namespace Prisarix.OPS.Module.SoundMap;

public sealed class SoundMapSettings : DotFieldSettings
{
    public override int GetMaxDotFieldPoints()
    {
        return 10_000;
    }

    protected override double GetMinStep()
    {
        return 50;
    }
}
