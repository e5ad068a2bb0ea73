/*
 * Rebuilds the notifier-by-fire-zone report as a tree of documents: one child per building and one
 * grandchild per floor, each saved next to the root file, with the root holding every record.
 * DoImpl loads the drawing's notifiers into a set, clears the root's existing children, and hands
 * the set down through CreateReport, CreateBuildingsReport, CreateFloorsReport and
 * GetFloorRecords. GetFloorRecords removes each notifier it places on a floor from that shared
 * set, so CreateMissedRecords, which runs last, reports only the notifiers no floor contained.
 * Records are sorted by the configured comparer before each document is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Forms.Docking;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Utils;
using Studio.Kit.FormsToWpf;

namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;

internal sealed class OpsNotifierFireZoneTableUpdateCmd :
    DocReportCommand<OpsNotifierFireZoneReport>
{
    /// <summary>
    /// Used twice per run: DoImpl and CreateBuildingsReport each create and load their own net.
    /// </summary>
    private readonly IAcadNetFactory _netFactory;
    private readonly IRoomNumeratorService _roomNumeratorService;

    public OpsNotifierFireZoneTableUpdateCmd(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings,
        IAcadNetFactory netFactory,
        IRoomNumeratorService roomNumeratorService) :
        base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // Both extra dependencies are rejected when null, before any field is assigned.
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(roomNumeratorService);
        _netFactory = netFactory;
        _roomNumeratorService = roomNumeratorService;
    }

    /// <summary>
    /// Set to true, matching TryGetRootDocument, which also requires the report's document to be
    /// the root.
    /// </summary>
    protected override bool OnlyForRootDocument => true;

    public override void DoImpl()
    {
        // Получаем все датчики из чертежа
        var net = _netFactory.NewNet();
        // The net must be loaded before GetNodes can return the drawing's notifiers.
        net.Load();
        // The set compares notifiers by Acad id, so the later Remove calls match on id, not on
        // object reference.
        var notifiers = net
            .GetNodes<OpsNotifier>()
            .ToHashSet(new AcadIdEqualityComparer<OpsNotifier>());
        // Получаем корневой документ куда общий для всех зданий отчет запишем
        var tree = ((IStudioProvider)CaeApplication).Studio?.Bars["Solution Explorer"]?
            .Control as TreeControl;
        Guard.ThrowIf.Variable.IsNull(tree);
        // Rebuilding the document children changes the Solution Explorer tree, so its expand state
        // is saved here and restored after the report is built.
        tree.SaveSelectedItemsExpandState();
        if (TryGetRootDocument(out var rootReportDoc, out var rootDocument))
        {
            // Old building and floor documents are cleared before new ones are created, so a rerun
            // does not leave earlier children under the root.
            PurgeDocument(rootDocument);
            CreateReport(rootReportDoc, rootDocument, notifiers);
        }

        tree.LoadSelectedItemsExpandState();
    }

    private void PurgeDocument(IDocument rootDocument)
    {
        base.CloseAllDocument(rootDocument);
        var queue = new Queue<IDocument>();
        queue.Enqueue(rootDocument);
        // Breadth-first walk: each document's children are queued before its list is cleared, so
        // all descendants are reached.
        while (queue.TryDequeue(out var document))
        {
            foreach (var child in document.Children.OfType<IDocument>())
            {
                queue.Enqueue(child);
            }

            document.Children.Clear();
        }
    }

    private bool TryGetRootDocument(out ReportDocument rootReportDocument, out IDocument rootDocument)
    {
        rootReportDocument = DocumentObject;
        rootDocument = rootReportDocument?.Document;
        // False when either the report or its document is null, or when the document is not the
        // root; DoImpl then skips the rebuild.
        return rootReportDocument != null && rootDocument != null && rootDocument.IsRootDocument;
    }

    private void CreateReport(
        ReportDocument rootReportDocument,
        IDocument rootDocument,
        HashSet<OpsNotifier> notifiers)
    {
        var docType = ((IStudioProvider)CaeApplication).Studio?.DocTypes[typeof(OpsNotifierFireZoneReport)];
        Guard.ThrowIf.Variable.IsNull(docType);
        if (rootDocument.Object is OpsNotifierFireZoneReport rootFireZoneReport)
        {
            // A root with no path yields a null directory, which is still passed on to the
            // file-name builders below.
            var rootFilePath = rootDocument.Path ?? string.Empty;
            var directory = System.IO.Path.GetDirectoryName(rootFilePath);
            var extension = System.IO.Path.GetExtension(rootFilePath);
            var records = CreateBuildingsReport(rootDocument, docType!, rootReportDocument.GetConfigItem(),
                directory!, extension!, notifiers);
            // Must run after CreateBuildingsReport, because only the notifiers that no floor
            // removed from the set are left here.
            records.AddRange(CreateMissedRecords(notifiers));
            // BuildDocument sorts this combined list in place, so the root report is ordered only
            // by the chosen comparer, not by building.
            rootFireZoneReport.Report = BuildDocument(records);

            rootReportDocument.OnChange();
        }
    }

    private List<OpsNotifierFireZoneTableRecord> CreateMissedRecords(HashSet<OpsNotifier> notifiers)
    {
        var records = new List<OpsNotifierFireZoneTableRecord>();
        // Leftover notifiers get one record per device type, with no floor and no rooms, so their
        // level and rooms are empty and their fire zone shows the NoData text.
        foreach (var grouping in notifiers.GroupBy(n => ((IDbOpsDevice)n.Db)?.DbName))
        {
            var deviceName = grouping.Key;
            var devices = grouping.ToList();
            records.Add(CreateRoomRecord(null, null, deviceName!, Array.Empty<IRoomContour>(), devices));
        }

        return records;
    }

    private List<OpsNotifierFireZoneTableRecord> CreateBuildingsReport(
        IDocument rootDocument,
        IDocumentType documentType,
        Config config,
        string directory,
        string extension,
        HashSet<OpsNotifier> notifiers)
    {
        var net = _netFactory.NewNet();
        net.Load();
        var buildings = _roomNumeratorService.GetBuildings(net);
        var records = new List<OpsNotifierFireZoneTableRecord>();
        foreach (var building in buildings)
        {
            // Each building gets its own child of the root, created even when it has no floors.
            var buildingDoc = CreateChild(documentType, rootDocument, config);
            if (buildingDoc.Object is OpsNotifierFireZoneReport fireZoneReport)
            {
                var buildingRecords = CreateFloorsReport(building, buildingDoc, documentType, config, directory,
                    extension, notifiers);
                records.AddRange(buildingRecords);
                fireZoneReport.Report = BuildDocument(buildingRecords);
                fireZoneReport.OnChange();
            }

            // Unused buildings share one name without an index; the others are named by the
            // localized building word plus BuildingIndex, e.g. index 2 gives that word, 2 and the
            // root's extension.
            var filePath = building.IsUnused
                ? PathCombiner.Combine(directory,
                    $"{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.NoBuildingName)}{extension}")
                : PathCombiner.Combine(directory,
                    $"{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.BuildingName)}{building.BuildingIndex}{extension}");
            // Здесь не SaveAsync потому что он изменяет объект для сохранения на ново-созданный
            buildingDoc.SaveAs(filePath);
        }

        return records;
    }

    private List<OpsNotifierFireZoneTableRecord> CreateFloorsReport(BuildingWrp building, IDocument buildingDocument,
        IDocumentType documentType, Config config, string directory, string extension, HashSet<OpsNotifier> notifiers)
    {
        // Only tree items whose real object is a floor contour count as floors; other children are
        // skipped.
        var floors = building.Children
            .OfType<AcadContourTreeItem>()
            .Select(c => c.RealObject)
            .OfType<IBuildingModelFloorContour>();

        var records = new List<OpsNotifierFireZoneTableRecord>();
        foreach (var floor in floors)
        {
            var floorDocument = CreateChild(documentType, buildingDocument, config);
            if (floorDocument.Object is OpsNotifierFireZoneReport report)
            {
                var floorRecords = GetFloorRecords(floor, notifiers);
                records.AddRange(floorRecords);
                report.Report = BuildDocument(floorRecords);
                report.OnChange();
            }

            // The floor file name joins building index and floor number, so floor 3 of building 2
            // is the building word, 2, the floor word, 3 and the extension.
            var filePath = PathCombiner.Combine(directory,
                $"{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.BuildingName)}{building.BuildingIndex}{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.FloorName)}{floor.RoomFloor}{extension}");
            // Здесь не SaveAsync потому что он изменяет объект для сохранения на ново-созданный
            floorDocument.SaveAs(filePath);
        }

        return records;
    }

    private List<OpsNotifierFireZoneTableRecord> GetFloorRecords(IBuildingModelFloorContour floor,
        HashSet<OpsNotifier> notifiers)
    {
        var records = new List<OpsNotifierFireZoneTableRecord>();
        var devicesList = floor.AreaObjects
            .OfType<OpsNotifier>()
            .ToList();
        // Notifiers and rooms are both read from the floor's area objects, and room membership is
        // then read from each room's own area objects.
        var roomsList = floor.AreaObjects
            .OfType<IRoomContour>()
            .ToList();
        var roomDevices = roomsList
            .SelectMany(r => r.AreaObjects.OfType<OpsNotifier>())
            .ToList();
        // Floor notifiers that lie in no room on the floor, matched by Acad id; they are paired
        // with a null room below.
        var notInRoom = devicesList
            .Except(roomDevices, new AcadIdEqualityComparer<OpsNotifier>());

        // A notifier inside two rooms yields two pairs, one per room. Pairs are grouped by room
        // name, the room's first warning-and-evacuation fire zone, and the device type name; the
        // record's value equality merges equal keys, e.g. two type-X notifiers in room 101 of zone
        // Z1 become one record with count 2.
        var groupedDevices = roomsList
            .SelectMany(r => r.AreaObjects.OfType<OpsNotifier>()
                .Select(n => new DeviceWithRooms(n, r)))
            .Concat(notInRoom
                .Select(n => new DeviceWithRooms(n, null)))
            .GroupBy(d => new GroupedDevices(d?.Room?.RoomName, d.Room?.GetExtension<OpsRoomExtension>()?
                    .FireZones
                    .FirstOrDefault(fz => fz.ZoneType == FireProtectionZoneTypesProvider.WarningAndEvacuationSystem)
                    ?.ZoneName,
                ((IDbOpsDevice)d.Device.Db)?.DbName!));
        foreach (var grouping in groupedDevices)
        {
            // Distinct non-null rooms of the group; a group of notifiers outside any room gets an
            // empty list.
            var rooms = grouping.SelectNotNull(d => d?.Room).ToHashSet().ToList();
            var devices = grouping.Select(d => d.Device).ToList();
            foreach (var device in devices)
            {
                // Removal from the shared set marks these notifiers as placed, so
                // CreateMissedRecords will not report them again.
                notifiers.Remove(device);
            }

            var record = CreateRoomRecord(floor, grouping.Key.FireZone, grouping.Key.DeviceName, rooms, devices);
            records.Add(record);
        }

        return records;
    }

    private OpsNotifierFireZoneTableRecord CreateRoomRecord(
        IBuildingModelFloorContour? floor,
        string? fireZone,
        string deviceName,
        IReadOnlyCollection<IRoomContour> rooms,
        IReadOnlyCollection<OpsNotifier> devices)
    {
        // Rooms are sorted by name, descriptions are taken from distinct rooms in their given
        // order, and device labels are ordered with StringNumberComparer; all lists are joined
        // with a comma and a space.
        return new OpsNotifierFireZoneTableRecord
        {
            LevelNumber = floor == null ? "" : floor.RoomFloor.ToString(),
            Rooms = string.Join(", ", rooms
                .OrderBy(r => r.RoomName)
                .Select(r => r.RoomName)),
            RoomsNames = string.Join(", ", rooms
                .ToHashSet()
                .Select(r => r.RoomDescription)),
            FireZone = string.IsNullOrEmpty(fireZone)
                ? LocalizationManagerExtension
                    .GetLocalizedString(CaeProjectLocalizationDictionary.NoData)
                : fireZone,
            Annunciator = deviceName,
            AnnunciatorCount = devices.Count.ToString(),
            DeviceNumbers = string.Join(", ", devices
                .OrderBy(d => d.Label, new StringNumberComparer())
                .Select(d => d.Label))
        };
    }

    private DocReport BuildDocument(List<OpsNotifierFireZoneTableRecord> records)
    {
        SortRecords(records);
        var pattern = GetPattern();
        // The pattern and type name come from the base command and are the same for root, building
        // and floor documents.
        return new DocBuilder().BuildDocument(records, pattern, base.DocumentTypeName);
    }

    private void SortRecords(List<OpsNotifierFireZoneTableRecord> records)
    {
        IComparer<OpsNotifierFireZoneTableRecord>? comparer = null;
        // The sorting type is read from the root report object; when it is null or any other
        // value, the comparer stays null and records keep their build order.
        comparer = DocumentObject?.SortingType switch
        {
            NotifierFireZoneSorterType.ByRoom => new OpsNotifierFireZoneByRoomComparer(),
            NotifierFireZoneSorterType.ByZone => new OpsNotifierFireZoneByZoneComparer(),
            _ => comparer
        };
        if (comparer != null)
        {
            records.Sort(comparer);
        }
    }

    /// <summary>
    /// Pairs one notifier with one room it lies in, or with null when it lies in no room on the
    /// floor.
    /// </summary>
    private sealed record DeviceWithRooms(OpsNotifier Device, IRoomContour? Room);

    /// <summary>
    /// Grouping key for GetFloorRecords; as a record it compares by value, so devices with equal
    /// room name, zone and type fall into one group.
    /// </summary>
    private sealed record GroupedDevices(string? RoomName, string? FireZone, string DeviceName);
}
