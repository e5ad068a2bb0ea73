using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Enums;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.PointSensorZones.ZoneBuilder
{
    /// <summary>
    /// Builds the fire zones of a net from the rooms' fire zone settings: the zone pieces of every
    /// room (room volume, space above the false ceiling, space under the raised floor) are gathered
    /// by zone name, floor by floor.
    /// </summary>
    public sealed class OpsFireZoneBuilder
    {
        public OpsNetFireZones BuildFireZones(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            var floors = new List<FloorZonesBuilder>();
            var floorsById = new Dictionary<GlobalId, FloorZonesBuilder>();

            foreach (var contour in net.GetNodes<IRoomContour>())
            {
                // Rooms without the fire alarm extension hold no zone settings.
                var extension = contour.GetExtension<OpsRoomExtension>();
                if (extension == null)
                    continue;

                var floorId = contour.GetContour<IBuildingModelFloorContour>()?.AcId ?? default;
                if (!floorsById.TryGetValue(floorId, out var floor))
                {
                    floor = new FloorZonesBuilder(floorId);
                    floorsById.Add(floorId, floor);
                    floors.Add(floor);
                }

                var room = new OpsRoom(contour, extension);
                floor.AddRoomZones(room, floor.MainZones, OpsFpsInstPlace.Room, extension.RoomFireZones);
                floor.AddRoomZones(room, floor.CeilZones, OpsFpsInstPlace.Ceil, extension.CeilFireZones);
                floor.AddRoomZones(room, floor.FloorZones, OpsFpsInstPlace.Floor, extension.FloorFireZones);
            }

            var floorsZones = new List<FloorFireZones>(floors.Count);
            foreach (var floor in floors)
                floorsZones.Add(new FloorFireZones(floor.Id, floor.MainZones, floor.CeilZones, floor.FloorZones));

            return new OpsNetFireZones(floorsZones);
        }

        private sealed class FloorZonesBuilder
        {
            public FloorZonesBuilder(GlobalId id)
            {
                Id = id;
            }

            public GlobalId Id { get; }
            public Dictionary<string, FloorFireZone> MainZones { get; } = new Dictionary<string, FloorFireZone>();
            public Dictionary<string, FloorFireZone> CeilZones { get; } = new Dictionary<string, FloorFireZone>();
            public Dictionary<string, FloorFireZone> FloorZones { get; } = new Dictionary<string, FloorFireZone>();

            /// <summary>
            /// Pieces with the same zone name on one floor and install place make one zone; the room
            /// that brings a name first becomes the zone's main room.
            /// </summary>
            public void AddRoomZones(OpsRoom room, Dictionary<string, FloorFireZone> zones, OpsFpsInstPlace instPlace,
                IEnumerable<OpsRoomFireZonePrpWrapper> roomZones)
            {
                foreach (var roomZone in roomZones)
                {
                    var zoneName = roomZone.FireZoneName ?? string.Empty;
                    if (!zones.TryGetValue(zoneName, out var zone))
                    {
                        zone = new FloorFireZone(room, zoneName, instPlace);
                        zones.Add(zoneName, zone);
                    }

                    zone.AddRoomZone(room, roomZone);
                }
            }
        }
    }
}
