/*
 * Declares sound map calculation: from map data and a contour ray hit tester it returns levels
 * keyed by sound frequency.
 */
using Prisarix.Acad.RayTracing;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Module.SoundMap;

public interface IOpsSoundMapCalculator
{
    ConstantDictionary<SoundFrequency, SoundMapFrequencyLevels> Calculate(
        SoundMapData soundMapData,
        IContourRayHitTester hitTester);
}
