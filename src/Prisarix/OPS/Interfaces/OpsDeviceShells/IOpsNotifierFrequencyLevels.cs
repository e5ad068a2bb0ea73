/*
 * Per-frequency sound lookups: each method takes a SoundFrequency and returns a double.
 */
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    public interface IOpsNotifierFrequencyLevels
    {

        double GetSoundAt3Meters(SoundFrequency frequency);
        double GetSoundMax(SoundFrequency frequency);
        double GetSoundL(SoundFrequency frequency);

    }

}
