/*
 * Declares a per-floor range query that returns success and passes the minimum and maximum out.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.SoundMap;

public interface IOpsSoundMapFloorRangeProvider
{
    bool GetRange(IBuildingModelFloorContour floor, out double minValue, out double maxValue);
}
