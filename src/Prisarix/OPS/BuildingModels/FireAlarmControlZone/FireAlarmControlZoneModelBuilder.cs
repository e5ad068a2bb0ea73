/*
 * Turns the rooms of a net into buildings, floors, fire alarm control zones and rooms. Flatten
 * expands each room into one record per distinct zone name, together with its floor contour if it
 * has one. Build groups the records that have a floor into buildings and the rest into zone
 * groups. Each level is sorted: buildings by index, floors by RoomFloor, zones and rooms by name.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Kit.Reflection;
using Prisarix.Common.Guard;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

public sealed class FireAlarmControlZoneModelBuilder
{
    public static FireAlarmControlZoneEntryProjection Build(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // Materialised because both queries below enumerate it; otherwise the net would be walked
        // twice.
        var flat = Flatten(net).ToList();
        var buildings = flat
            .Where(e => e.Floor is not null)
            .GroupBy(e => e.Floor!.BuildingIndex)
            .OrderBy(g => g.Key)
            .Select(BuildBuildingEntry)
            .ToList();
        var undefined = flat
            .Where(e => e.Floor is null)
            .GroupBy(e => e.Zone)
            .OrderBy(g => g.Key)
            .Select(BuildFireAlarmControlZoneEntry)
            .ToList();
        return new(buildings, undefined);
    }

    /// <summary>
    /// A room with zones A, A and B yields two records, A and B, so it is listed under both zones;
    /// a room with no extension or no zone list yields none and appears nowhere.
    /// </summary>
    private static IEnumerable<FlatEntry> Flatten(IAcadNet net)
    {
        foreach (var room in net.GetNodes<IRoomContour>())
        {
            var floor = room.GetContour<IBuildingModelFloorContour>();
            var ext = room.GetExtension<OpsRoomExtension>();
            var zones = ext?.AllRoomFireZones;
            if (zones is not null)
            {
                foreach (var zone in zones.DistinctBy(z => z.FireZoneName))
                {
                    Guard.ThrowIf.Argument.IsNull(zone);
                    yield return new(room, floor, zone.FireZoneName);
                }
            }
        }
    }

    private static BuildingEntry BuildBuildingEntry(IGrouping<int, FlatEntry> group)
    {
        // Groups by the floor contour object itself, so floors are told apart by that type's
        // equality.
        var floors = group
            .GroupBy(e => e.Floor!)
            .OrderBy(g => g.Key.RoomFloor)
            .Select(BuildFloorEntry)
            .ToList();
        return new(group.Key, floors);
    }

    private static FloorEntry BuildFloorEntry(IGrouping<IBuildingModelFloorContour, FlatEntry> group)
    {
        var zones = group
            .GroupBy(e => e.Zone)
            .OrderBy(g => g.Key)
            .Select(BuildFireAlarmControlZoneEntry)
            .ToList();
        return new(group.Key, zones);
    }

    private static FireAlarmControlZoneEntry BuildFireAlarmControlZoneEntry(IGrouping<string, FlatEntry> group)
    {
        var rooms = group
            .Select(e => e.Room)
            .OrderBy(r => r.RoomName)
            .ToList();
        return new(group.Key, rooms);
    }

    private sealed record FlatEntry(IRoomContour Room, IBuildingModelFloorContour? Floor, string Zone);
}
