/*
 * Counts how many times one device node item is placed on each floor, keeping one counter per
 * distinct floor as judged by FloorContourEqualityComparer. Floors, FloorDeviceCounts and
 * TotalCount all read that same list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.HtDeviceNodes;

namespace Prisarix.Heating.Nets.Module
{
    public sealed class DeviceItemOnFloor
    {
        public HtDeviceNodeItemBase Device { get; }

        private readonly List<FloorDeviceCount> _countsOnFloor = new();
        
        /// <summary>
        /// This constructor leaves Device null.
        /// </summary>
        public DeviceItemOnFloor()
        {
        }

        public DeviceItemOnFloor(HtDeviceNodeItemBase device)
        {
            Device = device;
        }

        public void AddOneToFloor(IBuildingModelFloorContour floor)
        {
            FloorContourEqualityComparer floorComparer = new();
            // A linear search matches on building index and room floor; for example, adding floor
            // A twice and floor B once gives counts 2 and 1, and TotalCount 3.
            FloorDeviceCount? countByFloor = _countsOnFloor.FirstOrDefault(t => floorComparer.Equals(t.FloorContour, floor));
            if (countByFloor == null)
                _countsOnFloor.Add(new(floor));
            else
                countByFloor.IncrementCount();
        }

        public IEnumerable<IBuildingModelFloorContour> Floors => _countsOnFloor.Select(t => t.FloorContour);

        public IEnumerable<FloorDeviceCount> FloorDeviceCounts => _countsOnFloor;

        public int TotalCount => _countsOnFloor.Select(t => t.DeviceCount).Sum();
    }
}
