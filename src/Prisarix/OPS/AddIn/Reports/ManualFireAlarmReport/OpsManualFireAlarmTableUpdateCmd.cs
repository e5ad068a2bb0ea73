/*
 * Rebuilds a manual fire alarm report as a tree of documents: the root report's child documents
 * are removed, then one child is created and saved for each building and one grandchild for each
 * of its floors. Rows are gathered per floor from manual fire alarm sensors inside room contours
 * and grouped by fire zone and annunciator database name. Each building table receives all of its
 * floors' rows, and the root table receives all buildings' rows. The Solution Explorer tree's
 * selection and expansion state is saved before the rebuild and loaded afterwards. Every table's
 * rows are sorted by the report's sorting type before the table is built.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad.Net;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.Report._Common;
using Prisarix.Extensions;
using Prisarix.OPS.AddIn.Reports.FireZoneReport;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using static Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using TreeControl = Prisarix.Studio.Forms.TreeControl;
using Prisarix.Acad;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

internal sealed class OpsManualFireAlarmTableUpdateCmd : DocReportCommand<OpsManualFireAlarmReport>
{
    private readonly IAcadNetFactory _netFactory;

    private readonly IRoomNumeratorService _roomNumeratorService;

    public OpsManualFireAlarmTableUpdateCmd(
        ICaeApplication caeApplication,
        Prisarix.Platform.PlatformIfaces.IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings,
        IAcadNetFactory netFactory,
        IRoomNumeratorService roomNumeratorService)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // Both services are checked here, so a null dependency fails at construction rather than
        // partway through a rebuild.
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(roomNumeratorService);

        _netFactory = netFactory;
        _roomNumeratorService = roomNumeratorService;
    }

    protected override bool OnlyForRootDocument => true;

    public override void DoImpl()
    {
        // The tree is found by its bar caption; a missing studio, bar or non-tree control yields
        // null, which the guard turns into an exception.
        TreeControl? tree =
            CaeApplication.Studio
                ?.Bars["Solution Explorer"]?.Control as TreeControl;

        Guard.ThrowIf.Variable.IsNull(tree);

        // The state is saved before the children are cleared and recreated, so the new nodes can
        // be restored to the previous expansion afterwards.
        tree.SaveSelectedItemsExpandState();

        // Nothing is rebuilt unless the command's object is a report document that is itself the
        // root, but the tree state is still loaded afterwards.
        if (TryGetRootDocument(out var rootReportDocument, out IDocument? rootDocument))
        {
            PurgeDocument(rootDocument);
            CreateReport(rootReportDocument, rootDocument);
        }

        tree.LoadSelectedItemsExpandState();
    }

    /// <summary>
    /// Open documents are closed first, then the tree is walked breadth-first. For root→B1→F1: root
    /// queues B1 and is cleared, B1 queues F1 and is cleared, F1 has no children. Each document's
    /// children are queued before its list is cleared so that deeper levels are still reached.
    /// </summary>
    private void PurgeDocument(IDocument rootDocument)
    {
        CloseAllDocument(rootDocument);

        var nodes = new Queue<IDocument>();
        nodes.Enqueue(rootDocument);

        while (nodes.TryDequeue(out var current))
        {
            foreach (var child in current.Children.OfType<IDocument>())
            {
                nodes.Enqueue(child);
            }

            current.Children.Clear();
        }
    }

    /// <summary>
    /// When this returns false, either out value may be null, and callers must not use them.
    /// </summary>
    private bool TryGetRootDocument(out ReportDocument? rootReportDocument, out IDocument? rootDocument)
    {
        rootReportDocument = DocumentObject;
        rootDocument = rootReportDocument?.Document;

        return rootReportDocument is not null && rootDocument is { IsRootDocument: true };
    }

    private void CreateReport(ReportDocument rootReportDocument, IDocument rootDocument)
    {
        // The report's own document type is reused, so every building and floor child has the same
        // kind as the root.
        var docType = CaeApplication.Studio?.DocTypes[typeof(OpsManualFireAlarmReport)];
        Guard.ThrowIf.Variable.IsNull(docType);

        if (rootDocument.Object is OpsManualFireAlarmReport docReport)
        {
            // Children are saved in the root file's directory and take its extension.
            string path = rootDocument.Path ?? string.Empty;
            string directory = Path.GetDirectoryName(path)!;
            string extension = Path.GetExtension(path);

            // The returned list holds every building's rows, so the root table is the
            // concatenation of all floor tables.
            var report = CreateBuildingsReport(rootDocument, docType, rootReportDocument.GetConfigItem(), directory, extension);
            docReport.Report = BuildDocument(report);
            // Raised after the report is replaced so the change is observed.
            rootReportDocument.OnChange();
        }
    }

    private List<OpsManualFireAlarmTableRecord> CreateBuildingsReport(
        IDocument rootDocument, IDocumentType documentType, Config config, string directory, string extension)
    {
        // A new net is loaded on each run, and buildings are read from it rather than from an
        // earlier state.
        var net = _netFactory.NewNet();
        net.Load();

        var buildings = _roomNumeratorService.GetBuildings(net);
        var reports = new List<OpsManualFireAlarmTableRecord>();

        foreach (var building in buildings)
        {
            // A child document is created and saved even when its object is not this report type;
            // it is then saved with no table filled in.
            var buildingDocument = CreateChild(documentType, rootDocument, config);

            if (buildingDocument.Object is OpsManualFireAlarmReport buildingReport)
            {
                var records = CreateFloorsReport(building, buildingDocument, documentType, config, directory, extension);
                reports.AddRange(records);

                buildingReport.Report = BuildDocument(records);
                buildingReport.OnChange();
            }

            // Unused buildings share one localized "no building" name. Others are named from the
            // building name plus the index, e.g. index 2 with ".xml" gives the building name
            // followed by "2.xml".
            var path = building.IsUnused ? PathCombiner.Combine(
                directory,
                NoBuildingName.GetLocalizedString() + extension) : PathCombiner.Combine(
                directory,
                BuildingName.GetLocalizedString() + building.BuildingIndex + extension);
            buildingDocument.SaveAs(path);
        }

        return reports;
    }

    private List<OpsManualFireAlarmTableRecord> CreateFloorsReport(
        BuildingWrp building, IDocument buildingDocument, IDocumentType documentType, Config config, string directory, string extension)
    {
        // Floors are the building's contour tree items whose real object is a floor contour; other
        // children are skipped.
        var floors = building.Children
            .OfType<AcadContourTreeItem>()
            .Select(c => c.RealObject)
            .OfType<IBuildingModelFloorContour>();

        var reports = new List<OpsManualFireAlarmTableRecord>();

        foreach (var floor in floors)
        {
            var floorDocument = CreateChild(documentType, buildingDocument, config);

            if (floorDocument.Object is OpsManualFireAlarmReport floorReport)
            {
                var records = GetFloorRecords(floor);
                reports.AddRange(records);

                floorReport.Report = BuildDocument(records);
                floorReport.OnChange();
            }

            // The floor file name chains the building name, building index, floor name and floor
            // number. Building 1, floor 3 gives building name, "1", floor name, "3", then the
            // extension.
            string path = PathCombiner.Combine(
                directory,
                BuildingName.GetLocalizedString() + building.BuildingIndex +
                FloorName.GetLocalizedString() + floor.RoomFloor + extension);
            floorDocument.SaveAs(path);
        }

        return reports;
    }

    private List<OpsManualFireAlarmTableRecord> GetFloorRecords(IBuildingModelFloorContour floor)
    {
        var rooms = floor.AreaObjects.OfType<IRoomContour>();
        var reports = new List<OpsManualFireAlarmTableRecord>();

        // Each manual alarm sensor is paired with every room whose area objects contain it, so a
        // sensor listed in two rooms yields two pairs.
        var devicesWithRooms = rooms
            .SelectMany(r => r.AreaObjects
                .OfType<OpsFirePointSensor>()
                .Where(IsManualFireAlarm)
                .WhereNotNull()
                .Select(d => new DeviceWithRooms(d, r)))
            .ToList();

        // GroupedDevices is a record, so keys compare by value; sensors with no zone and no
        // database name fall into one shared group.
        var groups = devicesWithRooms.GroupBy(d => new GroupedDevices(d?.Device.ManualFireAlarmFireZone, d?.Device.Db?.DbName));

        foreach (var group in groups)
        {
            // Rooms are deduplicated because several sensors in one room give repeated pairs.
            // Devices keep one entry per pair.
            var uniqueRooms = group.Select(d => d.Room).ToHashSet().ToList();
            var uniqueDevices = group.Select(d => d.Device).ToList();
            var report = CreateRoomRecord(floor, group.Key.FireZone, group.Key.DeviceName, uniqueRooms, uniqueDevices);

            reports.Add(report);
        }

        return reports;
    }

    /// <summary>
    /// Room names are sorted, but descriptions keep set order. An empty or null zone becomes the
    /// localized no-data text. Device labels are ordered with StringNumberComparer.
    /// </summary>
    private OpsManualFireAlarmTableRecord CreateRoomRecord(IBuildingModelFloorContour floor , string? fireZone, string? deviceName, IReadOnlyCollection<IRoomContour> rooms, IReadOnlyCollection<OpsFirePointSensor> devices) =>

        new()
        {
            LevelNumber = floor.RoomFloor.ToString(),
            Rooms = string.Join(", ", rooms.OrderBy(r => r.RoomName).Select(r => r.RoomName)),
            RoomsNames = string.Join(", ", rooms.ToHashSet().Select(r => r.RoomDescription)),
            FireZone = string.IsNullOrEmpty(fireZone)
                ? NoData.GetLocalizedString()
                : fireZone,
            Annunciator = deviceName,
            AnnunciatorCount = devices.Count.ToString(),
            DeviceNumbers = string.Join(", ", devices.OrderBy(
                d => d.Label, new StringNumberComparer()).Select(d => d.Label))

        };

    private sealed record DeviceWithRooms(OpsFirePointSensor Device, IRoomContour Room);

    private sealed record GroupedDevices(string? FireZone, string? DeviceName);

    /// <summary>
    /// A sensor counts as a manual alarm only when its Db is a DbOpsFirePointSensor of type
    /// ManualFireAlarm; a null Db or any other type returns false.
    /// </summary>
    private static bool IsManualFireAlarm(IOpsFirePointSensor sensor) =>
        sensor.Db is DbOpsFirePointSensor {FirePointSensorType: OpsFirePointSensorTypeEnum.ManualFireAlarm};

    private DocReport BuildDocument(List<OpsManualFireAlarmTableRecord> records)
    {
        // The list is sorted in place. Building and root lists are therefore reordered after their
        // children's tables were built from them.
        SortRecords(records);

        var pattern = GetPattern();

        var builder = new DocBuilder();
        return builder.BuildDocument(records, pattern, DocumentTypeName);
    }

    private void SortRecords(List<OpsManualFireAlarmTableRecord> records)
    {
        // A null DocumentObject or an unmatched sorting type gives no comparer, so rows keep their
        // collection order.
        IComparer<OpsManualFireAlarmTableRecord>? comparer = DocumentObject?.SortingType switch
        {
            FireZoneSorterType.ByZone => new OpsManualFireAlarmByZoneComparer(),
            FireZoneSorterType.ByRoom => new OpsManualFireAlarmByRoomComparer(),
            _ => null
        };

        if (comparer != null)
        {
            records.Sort(comparer);
        }
    }
}
