/*
 * Holds one floor and its device count; a new instance already counts one device, so the first
 * placement needs no increment.
 */
using Prisarix.Acad.BuildingModel;

namespace Prisarix.Heating.Nets.Module
{
    public sealed class FloorDeviceCount
    {
        public FloorDeviceCount(IBuildingModelFloorContour floor)
        {
            FloorContour = floor;
            DeviceCount = 1;
        }

        public IBuildingModelFloorContour FloorContour { get; }

        public int DeviceCount { get; private set; }

        public void IncrementCount()
        {
            ++DeviceCount;
        }
    }
}
