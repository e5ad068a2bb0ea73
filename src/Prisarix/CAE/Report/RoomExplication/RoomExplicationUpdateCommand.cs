/*
 * Rebuilds the room explication report from the drawing net. Rooms and floors are loaded first
 * through the room numerator service. An area tree grouped by building and floor is then built.
 * Each floor node receives one record per room contour it holds, in sorted order. Rooms that no
 * floor contains are sorted and added afterwards without a target node. Every record is created
 * through an overridable factory method.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;

#pragma warning disable CS1591

namespace Prisarix.CAE.Report.RoomExplication;

/// <summary>
/// Команда обновления Экспликации
/// </summary>
public class RoomExplicationUpdateCommand : ReportAreaDocumentCommand<RoomExplication, RoomExplicationRecord>
{
    private readonly IRoomNumeratorService _roomNumeratorService;

    public RoomExplicationUpdateCommand
    (
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IRoomNumeratorService roomNumeratorService,
        IDocReportSettingsService docReportSettings,
        IAcadNetFactory netFactory
    ) : base(caeApplication, messageBoxOutput, docReportSettings, netFactory)
    {
        // A null service makes construction fail at once rather than later in LoadNet.
        Guard.ThrowIf.Argument.IsNull(roomNumeratorService, nameof(roomNumeratorService));
        _roomNumeratorService = roomNumeratorService;
    }

    protected override bool OnlyForRootDocument => true;

    protected override void LoadNet(IAcadNet net)
    {
        _roomNumeratorService.LoadRoomsAndFloors(net);
    }

    protected override ReportAreaTree<RoomExplicationRecord> BuildAreaTree(IAcadNet net)
    {
        return ReportAreaTreeBuilder.BuildByBuildingAndFloor<RoomExplicationRecord>(
            net,
            CaeProjectLocalizationDictionary.БезКонтура.GetLocalizedString());
    }

    protected override ReportAreaDocumentSettings<RoomExplicationRecord> CreateSettings(ReportDocument rootReport)
    {
        var docFactory = new DocBuilderReportFactory<RoomExplicationRecord>(
            GetPattern(),
            rootReport.DocumentTypeName);

        // Documents are named by AncestorChainNaming and produced for every tree node, not just a
        // subset.
        return new ReportAreaDocumentSettings<RoomExplicationRecord>(
            docFactory,
            AncestorChainNaming.Instance,
            ReportAreaDocumentScope.AllNodes);
    }

    protected override IReadOnlyList<RoomExplicationRecord> FillAreaTree(
        ReportAreaTree<RoomExplicationRecord> areaTree,
        IAcadNet net,
        ReportAreaDocumentSettings<RoomExplicationRecord> settings)
    {
        // Floors are filled first and rooms outside all floors are added second, so those rooms
        // come at the end of the document.
        areaTree.FillFromContours<IBuildingModelFloorContour>(GetFloorRecords);

        AddRoomsOutsideFloors(net, areaTree);

        return null;
    }

    [ItemNotNull]
    private List<RoomExplicationRecord> GetFloorRecords([NotNull] IBuildingModelFloorContour floor)
    {
        // Only area objects that are RoomContour instances count; any other area objects on the
        // floor are ignored.
        var rooms = floor
            .AreaObjects
            .OfType<RoomContour>();

        return CreateRecords(SortedRooms(rooms));
    }

    private void AddRoomsOutsideFloors([NotNull] IAcadNet net, [NotNull] ReportAreaTree<RoomExplicationRecord> areaTree)
    {
        var roomsOutsideFloors = RoomsOutsideFloors(net);

        var sortedRooms = SortedRooms(roomsOutsideFloors);

        foreach (var record in CreateRecords(sortedRooms))
        {
            // Null is passed as the node because these rooms belong to no floor.
            areaTree.AddToNodeOrUnattached(null, record);
        }
    }

    [NotNull]
    private static IEnumerable<RoomContour> RoomsOutsideFloors([NotNull] IAcadNet net)
    {
        // В каждой зоне должны быть этажи, если попадаются помещения которые не в зонах, выодим их в конец документа
        var roomsOnFloors = new HashSet<IRoomContour>();

        // A room listed on several floors is stored in the set only once.
        foreach (var floor in net.GetNodes<IBuildingModelFloorContour>())
        {
            foreach (var room in floor.AreaObjects.OfType<IRoomContour>())
            {
                roomsOnFloors.Add(room);
            }
        }

        // The filter is lazy and runs when SortedRooms copies it to a list. Example: the floors
        // hold rooms A and B, the net has A, B and C, and the result is C.
        return net.
            GetNodes<RoomContour>().
            Where(room => roomsOnFloors.Contains(room) == false);
    }

    [NotNull]
    private static List<RoomContour> SortedRooms([ItemNotNull] IEnumerable<RoomContour> rooms)
    {
        // Copying first leaves the input untouched and makes any deferred query run exactly once.
        var list = rooms.ToList();

        // Sorts the copy in place, using whatever element ordering InsertionSort applies to
        // RoomContour.
        list.InsertionSort();
        return list;
    }

    [ItemNotNull]
    private List<RoomExplicationRecord> CreateRecords([ItemNotNull] IReadOnlyList<RoomContour> rooms)
    {
        // The capacity equals the room count because exactly one record is made per room, in room
        // order.
        var records = new List<RoomExplicationRecord>(rooms.Count);

        foreach (var room in rooms)
        {
            var record = GetNewExplicationRecord();
            record.Room = room;
            records.Add(record);
        }

        return records;
    }

    [NotNull]
    protected virtual RoomExplicationRecord GetNewExplicationRecord()
    {
        return new RoomExplicationRecord();
    }
}
