/*
 * Rebuilds a tree of remote-start device reports under the root report document. It first clears
 * the document's existing children, then loads a fresh building-model net. It creates one child
 * report per building, and under each building one grandchild report per floor. Each child is
 * saved as a file beside the root. The root report receives the combined rows of all buildings.
 * Rows come from remote-start fire point sensors found inside rooms, grouped per device database
 * name, fire zone type, fire zone and room. Each report's rows are sorted by the command
 * document's sorting type before its document is built.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Module.FireProtectionZone;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Utils;
using Studio.Kit.FormsToWpf;

#endregion

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport;

public sealed class RemoteStartDeviceTableUpdateCmd : DocReportCommand<RemoteStartDeviceReport>
{
    private readonly IAcadNetFactory _netFactory;
    private readonly IRoomNumeratorService _roomNumeratorService;
    /// <summary>
    /// Null until CreateBuildingsReport builds it over the loaded net; CreateRoomRecord
    /// dereferences it with the null-forgiving operator, so records must only be created after that
    /// point.
    /// </summary>
    private OpsRoomNamesByFireZoneHelper? _fireZoneHelper;

    public RemoteStartDeviceTableUpdateCmd(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings,
        IAcadNetFactory netFactory,
        IRoomNumeratorService roomNumeratorService
    )
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(
            roomNumeratorService,
            nameof(roomNumeratorService)
        );
        _netFactory = netFactory;
        _roomNumeratorService = roomNumeratorService;
    }

    protected override bool OnlyForRootDocument => true;

    public override void DoImpl()
    {
        var studio = CaeApplication.Studio;
        // Looks up the Solution Explorer tree by its bar name and throws if it is absent, because
        // its expand state is saved before the rebuild and restored after it.
        var tree = studio?.Bars["Solution Explorer"]?.Control as TreeControl;
        Guard.ThrowIf.Variable.IsNull(tree, nameof(tree));
        tree.SaveSelectedItemsExpandState();
        // Runs the purge and rebuild only when the command's document and its underlying document
        // exist and are the root; otherwise only the tree state is saved and reloaded.
        if (TryGetRootDocument(out var reportDocument, out var rootDocument))
        {
            PurgeDocument(rootDocument);
            CreateReport(reportDocument, rootDocument);
        }

        tree.LoadSelectedItemsExpandState();
    }

    /// <summary>
    /// Closes all documents under the root, then walks the child tree breadth-first, clearing every
    /// level.
    /// </summary>
    private void PurgeDocument(IDocument rootDocument)
    {
        CloseAllDocument(rootDocument);
        Queue<IDocument> documentTree = new Queue<IDocument>();
        documentTree.Enqueue(rootDocument);
        while (documentTree.TryDequeue(out var currentDocument))
        {
            foreach (var child in currentDocument.Children.OfType<IDocument>())
            {
                documentTree.Enqueue(child);
            }

            // Children are queued before this clear, so grandchildren are still visited and
            // cleared after their parent list is emptied.
            currentDocument.Children.Clear();
        }
    }

    private bool TryGetRootDocument(
        out ReportDocument? rootReportDocument,
        out IDocument? rootDocument
    )
    {
        rootReportDocument = DocumentObject;
        rootDocument = rootReportDocument?.Document;
        return rootReportDocument is not null && rootDocument is not null
            && rootDocument.IsRootDocument;
    }

    private void CreateReport(ReportDocument rootReportDocument, IDocument rootDocument)
    {
        var studio = CaeApplication.Studio;
        var docType = studio?.DocTypes[typeof(RemoteStartDeviceReport)];
        Guard.ThrowIf.Variable.IsNull(docType, nameof(docType));

        if (rootDocument.Object is RemoteStartDeviceReport devicesReport)
        {
            // A null path becomes empty. For a root path "D:\Reports\Root.rpt", the directory is
            // "D:\Reports" and the extension is ".rpt", and all child files reuse both.
            var rootPath = rootDocument.Path ?? String.Empty;
            var directory = Path.GetDirectoryName(rootPath);
            var extension = Path.GetExtension(rootPath);
            var records = CreateBuildingsReport(
                rootDocument,
                docType,
                rootReportDocument.GetConfigItem(),
                directory!,
                extension
            );
            // The root report holds every record of every building; BuildDocument sorts this list
            // in place.
            devicesReport.Report = BuildDocument(records);
            rootReportDocument.OnChange();
        }
    }

    private List<RemoteStartDeviceTableRecord> CreateBuildingsReport(
        IDocument rootDocument,
        IDocumentType documentType,
        Config config,
        string directory,
        string extension
    )
    {
        // A new net is loaded on each run, so the building list and fire zone room names reflect
        // the current model.
        var net = _netFactory.NewNet();
        net.Load();
        _fireZoneHelper = new OpsRoomNamesByFireZoneHelper(net);
        var buildings = _roomNumeratorService.GetBuildings(net);
        var records = new List<RemoteStartDeviceTableRecord>();

        foreach (var building in buildings)
        {
            var curDocument = CreateChild(documentType, rootDocument, config);
            // The file is saved after this block even when the child's object is not a
            // RemoteStartDeviceReport; only its report content is skipped.
            if (curDocument.Object is RemoteStartDeviceReport devicesReport)
            {
                var rec = CreateFloorsReport(building, curDocument, documentType, config, directory, extension);
                records.AddRange(rec);
                devicesReport.Report = BuildDocument(rec);
                devicesReport.OnChange();
            }

            // An unused building gets the localized ArrangeDevices name. Otherwise the name is the
            // localized Building word plus the index, so index 2 gives "<Building>2.rpt".
            var filePath = building.IsUnused
                ? PathCombiner.Combine(
                    directory,
                    CaeProjectLocalizationDictionary.ArrangeDevices.GetLocalizedString() + extension
                )
                : PathCombiner.Combine(
                    directory,
                    CaeProjectLocalizationDictionary.Building.GetLocalizedString()
                        + building.BuildingIndex.ToString()
                        + extension
                );
            curDocument.SaveAs(filePath);
        }

        return records;
    }

    private List<RemoteStartDeviceTableRecord> CreateFloorsReport(
        BuildingWrp building,
        IDocument buildingDocument,
        IDocumentType documentType,
        Config config,
        string directory,
        string extension
    )
    {
        // Only building children wrapped as AcadContourTreeItem whose real object is a floor
        // contour count as floors; other children are ignored.
        var floors = building.Children.OfType<AcadContourTreeItem>()
            .Select(c => c.RealObject)
            .OfType<IBuildingModelFloorContour>();

        var records = new List<RemoteStartDeviceTableRecord>();
        foreach (var floor in floors)
        {
            var curDocument = CreateChild(documentType, buildingDocument, config);
            if (curDocument.Object is RemoteStartDeviceReport devicesReport)
            {
                var floorRecords = GetFloorRecords(floor);
                records.AddRange(floorRecords);
                devicesReport.Report = BuildDocument(floorRecords);
                devicesReport.OnChange();
            }

            // The parts are concatenated without separators. Building 1, floor 3 gives
            // "<Building>1<Floor>3" plus the extension, so two floors with the same RoomFloor
            // value in one building map to the same path.
            var filePath = PathCombiner.Combine(
                directory,
                CaeProjectLocalizationDictionary.Building.GetLocalizedString()
                    + building.BuildingIndex.ToString()
                    + CaeProjectLocalizationDictionary.Floor.GetLocalizedString()
                    + floor.RoomFloor.ToString()
                    + extension
            );
            curDocument.SaveAs(filePath);
        }
        return records;
    }

    private List<RemoteStartDeviceTableRecord> GetFloorRecords(IBuildingModelFloorContour floor)
    {
        var rooms = floor.AreaObjects.OfType<IRoomContour>();
        var records = new List<RemoteStartDeviceTableRecord>();
        // Sensors are taken per room, so a sensor listed in two rooms' area objects appears once
        // in each room's group. The grouping key is a record, so groups merge by value equality of
        // its four strings.
        var groupedDevices = rooms.SelectMany(r =>
                r.AreaObjects.OfType<OpsFirePointSensor>()
                    .Where(IsRemoteStartDevice)
                    .WhereNotNull()
                    .Select(d => new DeviceWithRooms(d, r))
            )
            .ToList()
            .GroupBy(d => new GroupedDevices(
                d?.Device.Db?.DbName,
                d.Device.FireProtectionZoneType,
                d.Device.FireProtectionZone,
                d.Room.RoomName
            )
        );

        foreach (var group in groupedDevices)
        {
            var devices = group.Select(d => d.Device).ToList();
            // The key's DeviceName holds the sensor's database name, and it becomes the record's
            // device type column.
            var groupRecord = CreateRoomRecord(floor, group.Key.FireZoneType, group.Key.FireZone, group.Key.DeviceName, group.Key.RoomName, devices);
            records.Add(groupRecord);
        }
        return records;
    }

    /// <summary>
    /// Pairs a sensor with the room it was found in, so the room name is part of the grouping key.
    /// </summary>
    private sealed record DeviceWithRooms(OpsFirePointSensor? Device, IRoomContour Room);

    /// <summary>
    /// Value-equal key for grouping. Null members compare equal to each other, so sensors without a
    /// database or zone share a group within the same room.
    /// </summary>
    private sealed record GroupedDevices(
        string? DeviceName,
        string? FireZoneType,
        string? FireZone,
        string? RoomName
    );

    /// <summary>
    /// Builds one table row per group. A blank zone shows the localized None text. The zone's room
    /// list is filled only when both zone and zone type are non-blank. Room names and sensor labels
    /// are ordered with StringNumberComparer and joined with ", ".
    /// </summary>
    private RemoteStartDeviceTableRecord CreateRoomRecord(
        IBuildingModelFloorContour floor,
        string? fireZoneType,
        string? fireZone,
        string? deviceName,
        string room,
        IReadOnlyCollection<OpsFirePointSensor> devices
    )
    {
        return new RemoteStartDeviceTableRecord
        {
            FireZone = string.IsNullOrWhiteSpace(fireZone)
                ? CaeProjectLocalizationDictionary.None.GetLocalizedString()
                : fireZone,
            FireZoneType = fireZoneType,
            FireZoneRoomNumbers =
                string.IsNullOrWhiteSpace(fireZone) || string.IsNullOrWhiteSpace(fireZoneType)
                    ? string.Empty
                    : string.Join(", ",
                        _fireZoneHelper!.GetRoomNamesByFireZone(fireZoneType, fireZone)
                            .OrderBy(r => r, new StringNumberComparer())
                    ),
            Designation = string.Join(", ",
                devices.OrderBy(d => d.Label, new StringNumberComparer()).Select(d => d.Label)
            ),
            DeviceType = string.IsNullOrWhiteSpace(deviceName)
                ? CaeProjectLocalizationDictionary.None.GetLocalizedString()
                : deviceName,
            RoomNumber = room,
        };
    }

    /// <summary>
    /// A sensor with no database entry yields a null type, so the pattern fails and it is excluded.
    /// </summary>
    private static bool IsRemoteStartDevice(IOpsFirePointSensor sensor)
    {
        return sensor.Db?.FirePointSensorType
            is Prisarix.OPS.Db.Enums.OpsFirePointSensorTypeEnum.RemoteStart;
    }

    /// <summary>
    /// Sorts the given list in place, so callers' lists are reordered too. It throws when
    /// GetPattern returns null.
    /// </summary>
    private DocReport? BuildDocument(List<RemoteStartDeviceTableRecord> records)
    {
        SortRecords(records);
        var fileName = GetPattern();
        Guard.ThrowIf.Variable.IsNull(fileName, nameof(fileName));
        return new DocBuilder().BuildDocument(
            records,
            fileName,
            DocumentTypeName
        );
    }

    private void SortRecords(List<RemoteStartDeviceTableRecord> records)
    {
        // The sort order is read from the command's document and applied alike to root, building
        // and floor reports. A null or unrecognised sorting type leaves rows in collection order:
        // building, then floor, then group order.
        var comparer = DocumentObject?.SortingType switch
        {
            RemoteStartDeviceSortingType.ByRoom => (IComparer<RemoteStartDeviceTableRecord>)
                new RemoteStartDeviceTableRecordByRoomComparer(),
            RemoteStartDeviceSortingType.ByZone => (IComparer<RemoteStartDeviceTableRecord>)
                new RemoteStartDeviceTableRecordByFireZoneComparer(),
            _ => null,
        };
        if (comparer is not null)
        {
            // List.Sort is not stable, so rows that the comparer ranks as equal may change
            // relative order.
            records.Sort(comparer);
        }
    }
}
