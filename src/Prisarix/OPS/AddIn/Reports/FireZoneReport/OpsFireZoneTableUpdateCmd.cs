/*
 * Rebuilds the fire zone report as a tree of documents: the root report gets one child per used
 * building, and each building child gets one child per floor contour. The command loads the net,
 * routes its wires, builds fire zones and reads buildings, then walks the buildings and their
 * floors, turning each floor's fire zones into rows grouped by annunciator. Floor rows feed three
 * reports at once: the floor document, the building document and the root document, so each level
 * lists everything below it. Every report is sorted by the root document's SortingType before
 * DocBuilder lays it out against the pattern.
 */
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
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Module;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport
{
    internal sealed class OpsFireZoneTableUpdateCmd : DocReportCommand<OpsFireZoneReport>
    {
        private readonly IAcadNetFactory _netFactory;
        private readonly IOpsBusNetBuilder _opsBusNetBuilder;
        private readonly IRoomNumeratorService _roomNumeratorService;

        public OpsFireZoneTableUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory,
            IOpsBusNetBuilder opsBusNetBuilder, IRoomNumeratorService roomNumeratorService)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            // A null for any of these three services throws before the fields are set.
            Guard.ThrowIf.Argument.IsNull(roomNumeratorService, nameof(roomNumeratorService));
            Guard.ThrowIf.Argument.IsNull(opsBusNetBuilder, nameof(opsBusNetBuilder));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _netFactory = netFactory;
            _opsBusNetBuilder = opsBusNetBuilder;
            _roomNumeratorService = roomNumeratorService;
        }

        /// <summary>
        /// Set to true; DoImpl also returns early for documents whose parent is a solution
        /// document.
        /// </summary>
        protected override bool OnlyForRootDocument => true;

        public override void DoImpl()
        {
            // The Solution Explorer tree has to exist even when there is no document to fill. Its
            // expand state is saved here and restored after the children are recreated.
            var tree = CaeApplication.Studio?.Bars["Solution Explorer"]?.Control as TreeControl;
            Guard.ThrowIf.Variable.IsNull(tree, nameof(tree));
            tree.SaveSelectedItemsExpandState();

            var docReport = DocumentObject;
            if (docReport == null)
                return;

            if (docReport.Document?.Parent is Studio.Solution.IDocument)
                return; // fill children only from root document

            FillChildren(docReport);
            docReport.OnChange(); // не показывает документ - надо переключиться из какого-то дочернего на текущий - тогда покажет
            tree.LoadSelectedItemsExpandState();
        }

        private void FillChildren(ReportDocument rootDoc)
        {
            // Children are created with the document type registered for OpsFireZoneReport, and a
            // missing registration throws. Documents under the root are closed before the children
            // are rebuilt.
            var type = CaeApplication.Studio?.DocTypes[typeof(OpsFireZoneReport)];
            Guard.ThrowIf.Variable.IsNull(type, nameof(type));

            CloseAllDocument(rootDoc.Document);
            CreateFireZoneReport(type, rootDoc);
        }

        private void CreateFireZoneReport(IDocumentType type, ReportDocument rootDoc)
        {
            // Old children are removed before new ones are added, so repeated updates do not
            // accumulate documents.
            rootDoc.GetDocument().Children.Clear();

            // The net is loaded and its wires routed, and then fire zones and buildings are both
            // read from this same net.
            var net = _netFactory.NewNet();
            net.Load(false, null);
            _opsBusNetBuilder.RouteWires(net);
            var netFireZones = new OpsFireZoneBuilder().BuildFireZones(net);
            var buildings = _roomNumeratorService.GetBuildings(net);

            // A root without a path gives an empty string here; children are saved in the root's
            // folder and reuse its extension.
            var docPath = rootDoc.GetDocument().Path ?? string.Empty;

            var allRecords = new List<OpsFireZoneTableRecord>();

            foreach (var building in buildings)
            {
                if (building.IsUnused)
                    continue;

                // Example: for building index 2 the file name is the localized Building text
                // followed by 2 and the root's extension, placed in the root's folder.
                var newDocPath = PathCombiner.Combine(
                    Path.GetDirectoryName(docPath),
                    CaeProjectLocalizationDictionary.Building.GetLocalizedString() + building.BuildingIndex.ToString() +
                    Path.GetExtension(docPath));

                // The child is created before the type check; if its object is not an
                // OpsFireZoneReport, the building is skipped without being saved.
                var buildingReport = CreateChild(type, rootDoc.GetDocument(), rootDoc.GetConfigItem());
                var buildingDocObj = buildingReport.Object as OpsFireZoneReport;
                if (buildingDocObj == null)
                    continue;

                // Fills the floor children and the building's own report and appends the rows to
                // allRecords; only then is the building document refreshed, saved and titled with
                // its file name.
                CreateBuildingReport(netFireZones, type, building, buildingReport, allRecords, docPath, rootDoc.GetConfigItem());
                buildingDocObj.OnChange();
                buildingReport.SaveAs(newDocPath);
                buildingReport.Text = Path.GetFileNameWithoutExtension(newDocPath);
            }

            // The root report holds the rows of every floor of every used building.
            rootDoc.Report = GetReport(allRecords);
            rootDoc.OnChange();
        }

        private void CreateBuildingReport(OpsNetFireZones netFireZones, IDocumentType type, BuildingWrp building, IDocument root, List<OpsFireZoneTableRecord> allRecords,
            string docPath, CAE.Config configItem)
        {
            // Gathers rows of this building's floors only, while allRecords keeps accumulating
            // across buildings.
            var buildingRecords = new List<OpsFireZoneTableRecord>();

            foreach (var floor in building.Children)
            {
                // Only children that are contour tree items backed by a floor contour count as
                // floors; any other child is skipped.
                if (!(floor is AcadContourTreeItem acadContourTreeItem) ||
                    !(acadContourTreeItem.RealObject is IBuildingModelFloorContour floorContour))
                    continue;

                var floorNumber = floorContour.RoomFloor;
                var newFloorChildDocument = CreateChild(type, root, configItem);

                var floorDocObj = newFloorChildDocument.Object as OpsFireZoneReport;
                if (floorDocObj == null)
                    continue;

                // Example: building 2, floor 3 gives the localized Building text, 2, the localized
                // Floor text, 3 and the root's extension, in the root's folder.
                var floorDocPath = PathCombiner.Combine(
                    Path.GetDirectoryName(docPath),
                    CaeProjectLocalizationDictionary.Building.GetLocalizedString() + building.BuildingIndex +
                    CaeProjectLocalizationDictionary.Floor.GetLocalizedString() + floorNumber +
                    Path.GetExtension(docPath));

                // The same floor rows go into the floor report, the building list and the overall
                // list.
                var recordsOnFloor = GetRecords(netFireZones, floorContour.AcId);
                allRecords.AddRange(recordsOnFloor);
                buildingRecords.AddRange(recordsOnFloor);

                floorDocObj.Report = GetReport(recordsOnFloor);
                floorDocObj.OnChange();
                newFloorChildDocument.SaveAs(floorDocPath);
                newFloorChildDocument.Text = Path.GetFileNameWithoutExtension(floorDocPath);
            }

            // Here root is the building document, and its report shows the rows of all its floors;
            // a building with no matching floors gets a report built from an empty list.
            var buildingDocObj = root.Object as OpsFireZoneReport;
            if (buildingDocObj != null)
            {
                buildingDocObj.Report = GetReport(buildingRecords);
            }
        }

        private DocReport GetReport(IReadOnlyList<OpsFireZoneTableRecord> records)
        {
            // Rows are sorted first, then passed to DocBuilder with the pattern from GetPattern
            // and DocumentTypeName.
            var pattern = GetPattern();
            records = SortRecords(records);

            return new DocBuilder().BuildDocument(records, pattern, DocumentTypeName);
        }

        private IReadOnlyList<OpsFireZoneTableRecord> SortRecords(IReadOnlyList<OpsFireZoneTableRecord> records)
        {
            // ToList builds a new list, so sorting never reorders the caller's allRecords or
            // buildingRecords.
            var sorted = records.ToList();
            // The order comes from the command's own root document at every level. With no
            // document it defaults to ByZone, and any other enum value throws
            // ArgumentOutOfRangeException.
            var docType = DocumentObject?.SortingType ?? FireZoneSorterType.ByZone;

            IComparer<OpsFireZoneTableRecord> sorter = docType switch
            {
                FireZoneSorterType.ByRooms => new FireZoneByRoomsComparer(),
                FireZoneSorterType.ByZone => new FireZoneByNumberComparer(),
                _ => throw new ArgumentOutOfRangeException()
            };

            sorted.Sort(sorter);
            return sorted;
        }

        private IReadOnlyList<OpsFireZoneTableRecord> GetRecords(OpsNetFireZones netFireZones, GlobalId floorId)
        {
            // Floor zones are matched by the floor contour's AcId; a floor with no zones yields an
            // empty list, yet it still gets a floor document.
            var floorZones = netFireZones.FloorsZones.FirstOrDefault(x => x.Id == floorId);
            if (floorZones == null)
                return new List<OpsFireZoneTableRecord>();

            return GetRecords(floorZones);
        }

        private IReadOnlyList<OpsFireZoneTableRecord> GetRecords(FloorFireZones floorFireZones)
        {
            var res = new List<OpsFireZoneTableRecord>();

            foreach (var fireZone in floorFireZones.GetAllZones())
            {
                // Each zone contributes zero or more rows, one for each annunciator group.
                var fireZoneSensors = new FireZoneSensors(fireZone);
                res.AddRange(fireZoneSensors.GetRecords());
            }

            return res;
        }

        private sealed class FireZoneSensors
        {
            private FloorFireZone FireZone { get; }

            public FireZoneSensors(FloorFireZone fireZone)
            {
                Guard.ThrowIf.Argument.IsNull(fireZone, nameof(fireZone));
                FireZone = fireZone;
            }

            public IReadOnlyList<OpsFireZoneTableRecord> GetRecords()
            {  
                var res = new List<OpsFireZoneTableRecord>();
                // The zone's algorithm and the floor number come from the first room part whose
                // algorithm is not AlgorithmNo; a zone with no such part yields no rows.
                var roomPart = FireZone.RoomZoneParts.FirstOrDefault(r => r.Algorithm != OpsFpInstallAlgorithms.AlgorithmNo);
              

                if (roomPart == null) 
                {
                    return res;
                }  

                if (roomPart.Algorithm == OpsFpInstallAlgorithms.AlgorithmNo) 
                {
                    return res;
                }

                // Columns shared by every row of this zone.
                var baseRecord = new OpsFireZoneTableRecord
                {
                    FireZone = FireZone.ZoneName,
                    LevelNumber = roomPart.Room.Contour.RoomFloor.ToString(),
                    Rooms = FireZone.RoomNumbers,
                    RoomsNames = FireZone.RoomNames,
                    FireZoneAlgorithm = roomPart.Algorithm.GetStringValue()
                };
                
                // The first group fills baseRecord itself, and each later group gets a new record
                // constructed from baseRecord before its own columns are set. Devices whose Db or
                // DbName is null form one group with a null Annunciator. Example: sensors on
                // annunciators A, A and B give two rows, A with count 2 and both labels, and B
                // with count 1. A zone with no fire sensors yields no rows.
                var record = baseRecord;
                foreach (var group in FireZone.GetDevices<IOpsFireSensor>().GroupBy(device => device?.Db?.DbName))
                {
                    Guard.ThrowIf.Variable.IsNull(group, nameof(group));

                    record.Annunciator = group.Key;
                    // The count is stored as text, as are the other columns.
                    record.AnnunciatorCount = group.Count().ToString();
                    record.DeviceNumbers = GetSensorLabels(group);
                    res.Add(record);
                    record = new OpsFireZoneTableRecord(baseRecord);
                }

                return res;
            }

            private string GetSensorLabels(IEnumerable<IOpsFireSensor> sensors)
            {
                // Labels are joined with a comma and a space, in the group's order.
                return StringUtils.CombineStringsWithSeparator(sensors.Select(s => s.Label), ", ");
            }
        }
    }
}
