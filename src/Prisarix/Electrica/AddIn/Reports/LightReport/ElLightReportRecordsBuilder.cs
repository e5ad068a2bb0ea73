/*
 * Collects lighting report rows for a drawing net. Rooms are found through the room numerator's
 * buildings: directly under an unused building, or under each floor of a used one. Lighting zones
 * are taken from the net, and their floor contour supplies the building and floor numbers. For
 * each area a working row is always created, and AddRecords decides from the requested modes and
 * the area's emergency fixtures which rows enter the list, each carrying fixture summaries grouped
 * by DbId.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.LightReport;

[Component]
public sealed class ElLightReportRecordsBuilder : IElLightReportRecordsBuilder
{
    private readonly IRoomNumeratorService _roomNumeratorService;

    public ElLightReportRecordsBuilder([NotNull] IRoomNumeratorService roomNumeratorService)
    {
        Guard.ThrowIf.Argument.IsNull(roomNumeratorService, nameof(roomNumeratorService));
        _roomNumeratorService = roomNumeratorService;
    }

    public ReadOnlyList<ElLightReportRecord> BuildRecords(IAcadNet net, ElLightReportModes modes)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        // An empty mode set is treated as both modes, so a caller passing default gets working and
        // emergency rows.
        ElLightReportModes reportModes = ModesToShow(modes);
        // Row order: every room of every building first, then every zone. An area's emergency row
        // comes right after its working row.
        var records = new List<ElLightReportRecord>();

        foreach (BuildingWrp building in _roomNumeratorService.GetBuildings(net))
        {
            foreach (RoomContour room in GetRooms(building))
            {
                AddRecords(
                    records,
                    ElLightReportRecordFactory.CreateForRoom(room, room.BuildingIndex, room.RoomFloor),
                    room,
                    reportModes);
            }
        }

        foreach (LightingAreaContour zone in net.GetNodes<LightingAreaContour>())
        {
            // A zone outside any floor contour gets null building and floor numbers.
            IBuildingModelFloorContour? floor = zone.GetContour<IBuildingModelFloorContour>();
            AddRecords(
                records,
                ElLightReportRecordFactory.CreateForZone(zone, floor?.BuildingIndex, floor?.RoomFloor),
                zone,
                reportModes);
        }

        return records;
    }

    private static ElLightReportModes ModesToShow(ElLightReportModes modes)
    {
        return modes == default
            ? ElLightReportModes.WorkingMode | ElLightReportModes.EmergencyMode
            : modes;
    }

    private static IEnumerable<RoomContour> GetRooms(BuildingWrp building)
    {
        // An unused building holds room items directly; a used one holds floor composites whose
        // children are the rooms.
        return building.IsUnused
            ? GetRoomContours(building.Children)
            : building.Children
                .OfType<ItemComposite>()
                .SelectMany(floor => GetRoomContours(floor.Children));
    }

    private static IEnumerable<RoomContour> GetRoomContours(System.Collections.IEnumerable treeItems)
    {
        // Only contour tree items whose real object is a RoomContour count; other items are
        // skipped.
        return treeItems
            .OfType<AcadContourTreeItem>()
            .Select(item => item.RealObject)
            .OfType<RoomContour>();
    }

    private static void AddRecords(
        List<ElLightReportRecord> records,
        ElLightReportRecord record,
        IAreaContour contour,
        ElLightReportModes modes)
    {
        // Materialized once, because both the working row and the emergency filter use it.
        List<ElLighting> lightings = contour.AreaObjects.OfType<ElLighting>().ToList();
        bool hasWorkingMode = Includes(modes, ElLightReportModes.WorkingMode);
        // Without working mode the row is not added, but it still serves as the source that
        // CreateForEmergencyModeOnly copies below.
        if (hasWorkingMode)
        {
            FillLightData(record, lightings);
            records.Add(record);
        }

        if (!Includes(modes, ElLightReportModes.EmergencyMode))
        {
            return;
        }

        List<ElLighting> emergencyLightings = lightings.Where(IsEmergencyMode).ToList();
        // Areas with no emergency fixtures get no emergency row.
        if (emergencyLightings.Count == 0)
        {
            return;
        }

        // When a working row is present, the slim row goes under it. Otherwise the emergency row
        // must carry the name, area and other data itself.
        ElLightReportRecord emergencyRecord = hasWorkingMode
            ? ElLightReportRecordFactory.CreateForEmergencyModeUnder(record)
            : ElLightReportRecordFactory.CreateForEmergencyModeOnly(record);
        FillLightData(emergencyRecord, emergencyLightings);
        records.Add(emergencyRecord);
    }

    private static bool Includes(ElLightReportModes modes, ElLightReportModes mode)
    {
        // Every bit of mode must be set, so WorkingMode alone does not include EmergencyMode.
        return (modes & mode) == mode;
    }

    private static bool IsEmergencyMode(ElLighting lighting)
    {
        // Both independent and dependent emergency fixtures count.
        return lighting.WorkMode == ElLtWorkMode.EmergencyIndependent ||
               lighting.WorkMode == ElLtWorkMode.EmergencyDependent;
    }

    private static void FillLightData(ElLightReportRecord record, IEnumerable<ElLighting> lightings)
    {
        // One light data entry per DbId, carrying the group's first fixture and the group size.
        foreach (IGrouping<int, ElLighting> group in lightings.GroupBy(x => x.DbId))
        {
            // Heights are made distinct and sorted high to low. For example, fixtures at 2500,
            // 3000 and 2500 give a count of 3 and the list 3000, 2500.
            var mountingHeights = group.Select(x => x.MountingHeightMm).Distinct().ToList();
            mountingHeights.Sort();
            mountingHeights.Reverse();
            record.LightData.Add(new ElLightData(group.First(), group.Count(), mountingHeights));
        }
    }
}
