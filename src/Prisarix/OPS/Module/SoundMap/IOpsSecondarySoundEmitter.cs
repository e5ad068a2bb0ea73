/*
 * Declares a sound emitter that also reports a source level for each frequency and acoustic mode.
 */
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.SoundMap;

public interface IOpsSecondarySoundEmitter : IOpsSoundEmitter
{
    double GetSourceLevel(SoundFrequency frequency, OpsAcousticMode mode);
}
