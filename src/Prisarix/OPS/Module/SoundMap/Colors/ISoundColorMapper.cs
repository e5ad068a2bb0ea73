/*
 * Extends the amplitude color provider with integer sound level bounds and a validity check for
 * one level.
 */
using System.Collections.Immutable;
using Prisarix.CAE.DotFields;

namespace Prisarix.OPS.Module.SoundMap.Colors;

public interface ISoundColorMapper: IDotFieldColorForAmplitudeProvider
{
    bool IsValidLevel(int soundLevel);
    int MinSoundLevel { get; }
    int MaxSoundLevel { get; }
}
