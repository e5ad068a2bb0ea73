using System.Collections.Generic;
using System.Linq;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

namespace Prisarix.OPS.Module.PointSensorZones.ZoneBuilder
{
    /// <summary>
    /// Fire zones of the whole net, one set a floor, and the zone each device belongs to.
    /// </summary>
    public sealed class OpsNetFireZones
    {
        private readonly List<FloorFireZones> _floorsZones;
        private readonly Dictionary<IOpsDevice, FloorFireZone> _deviceZones = new Dictionary<IOpsDevice, FloorFireZone>();
        private readonly Dictionary<OpsFpsInstPlace, FloorFireZone> _outOfRoomZones = new Dictionary<OpsFpsInstPlace, FloorFireZone>();

        public OpsNetFireZones(IEnumerable<FloorFireZones> floorsZones)
        {
            Guard.ThrowIf.Argument.IsNull(floorsZones, nameof(floorsZones));
            _floorsZones = floorsZones.ToList();

            // A device that lies in several zones belongs to the first one met: floors in build
            // order, then main, ceiling and floor zones.
            foreach (var floorZones in _floorsZones)
            {
                foreach (var zone in floorZones.MainZones.Values
                             .Concat(floorZones.CeilZones.Values)
                             .Concat(floorZones.FloorZones.Values))
                {
                    foreach (var device in zone.GetDevices<IOpsDevice>())
                    {
                        if (!_deviceZones.ContainsKey(device))
                            _deviceZones.Add(device, zone);
                    }
                }
            }
        }

        /// <summary>
        /// Zones of every floor; rooms that lie on no floor share the set with the default id.
        /// </summary>
        public IReadOnlyList<FloorFireZones> FloorsZones => _floorsZones;

        /// <summary>
        /// The zone the device lies in. A device outside every room zone gets the zone without a room
        /// of its install place (HasRoom is false), the same object for all such devices, so
        /// comparing zones of devices stays meaningful.
        /// </summary>
        public FloorFireZone GetDeviceFloorFireZone(IOpsDevice device)
        {
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));
            if (_deviceZones.TryGetValue(device, out var zone))
                return zone;

            var instPlace = device is IOpsFirePointZoneDevice zoneDevice
                ? zoneDevice.InstalationPlace
                : OpsFpsInstPlace.Room;
            if (!_outOfRoomZones.TryGetValue(instPlace, out zone))
            {
                zone = new FloorFireZone(null, string.Empty, instPlace);
                _outOfRoomZones.Add(instPlace, zone);
            }

            return zone;
        }

        /// <summary>
        /// The distinct zones of the sensors, in the order the sensors first reach them.
        /// </summary>
        public IReadOnlyList<FloorFireZone> GetFireZoneForSensor(IEnumerable<IOpsFirePointSensor> sensors)
        {
            Guard.ThrowIf.Argument.IsNull(sensors, nameof(sensors));
            return sensors
                .Select(sensor => GetDeviceFloorFireZone(sensor))
                .Distinct()
                .ToList();
        }
    }
}
