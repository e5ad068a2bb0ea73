/*
 * Dot-field result data for sound maps, configured with SoundMapSettings.
 */
using Prisarix.CAE.DotFields;

namespace Prisarix.OPS.Module.SoundMap;

public sealed class SoundMapResultData : DotFieldResultData
{
    public SoundMapResultData(SoundMapSettings settings) : base(settings)
    {
    }
}
