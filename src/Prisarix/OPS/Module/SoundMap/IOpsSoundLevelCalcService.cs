/*
 * Declares a single operation that computes a sound map for one Acad contour. It returns nothing,
 * so any result is left to the side effects of the implementation.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using OpsSoundLevelData = Prisarix.OPS.Module.SoundMap.SoundMapData;

namespace Prisarix.OPS.Module.SoundMap;

public interface IOpsSoundLevelCalcService
{
    /// <summary>
    /// Calculates the sound map for the given contour.
    /// </summary>
    void CalculateSoundMap(IAcadContour contour);
}
