/*
 * Rebuilds the tree of device reports that sits beneath a root report document. DoImpl closes and
 * removes the root's existing children, then CreateReports collects device nodes from the service
 * and sorts them. It builds one sheet report listing all nodes, then a nested set of device list
 * reports: one for the whole project, one per building under it, and one per floor under each
 * building. Every child is saved as an XML file in the folder of the root's own file and is named
 * after its text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.DocumentReport;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.HtDeviceNodes;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Reports;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Heating.AddIn.Report.HeatingDeviceNodes
{
    /// <summary>
    /// The device node service is the only source of data, and the constructor's guard rejects a
    /// null service.
    /// </summary>
    public sealed class HtDeviceRootUpdateCmd : DocReportCommand<HtDeviceRootReport>
    {
        private readonly IHtDeviceNodeService _htDeviceNodeService;

        public HtDeviceRootUpdateCmd(ICaeApplication caeApplication,
            IMessageBox messageBoxOutput, 
            IHtDeviceNodeService deviceNodeService, 
            IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(deviceNodeService, nameof(deviceNodeService));

            _htDeviceNodeService = deviceNodeService;
        }

        public override void DoImpl()
        {
            // Only a top-level root regenerates. When this document sits under another document,
            // the command returns and leaves the existing children untouched.
            if (DocumentObject.Document.Parent is IDocument)
            {
                return;
            }
            // The old children are closed and dropped, and CreateReports then regenerates the
            // whole subtree from scratch.
            CloseAllDocument(DocumentObject.Document);
            DocumentObject.Document.Children.Clear();
            
            CreateReports();
        }

        /// <summary>
        /// Creates a device list report under currRoot and gives it records for the given floors.
        /// The full node list is passed through, and GetDeviceRecords pairs the nodes with those
        /// floors. Devices are set and OnChange is raised before Save, so the saved file holds the
        /// filled list.
        /// </summary>
        private IDocument CreateDevicesReport(ICollection<IBuildingModelFloorContour> floors, IDocument currRoot, string text, ICollection<DeviceItemOnFloor> nodes)
        {
            var devicesReport = CreateDevicesReport(currRoot, text);
            if (devicesReport.Object is HtProjectDeviceListReport report)
            {
                report.Devices = HtDeviceRootUpdateCmdHelper.GetDeviceRecords(floors, nodes);
                report.OnChange();
            }
            
            devicesReport.Save();
            return devicesReport;
        }

        /// <summary>
        /// A null or empty name falls back to the document type's name, which then serves as tree
        /// text, label and file name. For example, the name "X" with the root in folder F gives
        /// F/X.xml. All levels save into the root's folder whatever their place in the tree.
        /// </summary>
        private IDocument CreateDevicesReport(IDocument currRoot, string name)
        {
            var docType = CaeApplication.Studio.DocTypes[typeof(HtProjectDeviceListReport)];
            var doc = CreateChild(docType, currRoot, DocumentObject.ConfigItem);

            if ((doc.Object is HtProjectDeviceListReport report) == false)
            {
                return null;
            }

            var docName = string.IsNullOrEmpty(name) ? doc.DocType.Name : name;
            doc.Text = docName;
            report.DocumentLabel = docName;
            // GetDirectoryName can return null, for example for a root path; it becomes an empty
            // folder, so the file name is used on its own.
            var folder = Path.GetDirectoryName(DocumentObject.Document.Path) ?? "";
            doc.SaveAs(PathCombiner.Combine(folder, docName + ".xml"));
            return doc;
        }

        private IDocument CreateSheetReport()
        {
            var docType = CaeApplication.Studio.DocTypes[typeof(HtDeviceNodeListReport)];
            var doc = CreateChild(docType, Document, DocumentObject.ConfigItem);
            doc.Text = doc.DocType.Name;
            if (doc.Object is HtDeviceNodeListReport sheetReport)
            {
                sheetReport.DocumentLabel = doc.DocType.Name;
            }
            var folder = Path.GetDirectoryName(DocumentObject.Document.Path) ?? "";
            doc.SaveAs(PathCombiner.Combine(folder, doc.Text + ".xml"));
            return doc;
        }

        /// <summary>
        /// Turns the nodes into records and renders them through the report pattern into the
        /// sheet's Report. OnChange then signals that the report content has been replaced.
        /// </summary>
        private void BuildSheetReport(ReportDocument sheetReport, ICollection<DeviceItemOnFloor> nodes)
        {
            var records = HtDeviceRootUpdateCmdHelper.GetRecords(nodes);
            var docBuilder = new DocBuilder();
            sheetReport.Report = docBuilder.BuildDocument(records, GetPattern(), DocumentTypeName);
            sheetReport.OnChange();
        }

        private void CreateReports()
        {
            // Sorting by device with HtDeviceNodeComparer sets the row order used by the sheet and
            // by every device list.
            var nodes = _htDeviceNodeService
                .CollectHtDeviceNodes()
                .OrderBy(t => t.Device, new HtDeviceNodeComparer())
                .ToList();
            
            var sheetDoc = CreateSheetReport();
            BuildSheetReport((sheetDoc.Object as HtDeviceNodeListReport), nodes);
            sheetDoc.Save();
            
            var floors = HtDeviceRootUpdateCmdHelper.GetFloors(nodes);

            // The null name makes the project-level report fall back to the document type's name.
            var devicesReport = CreateDevicesReport(floors, Document, null, nodes);
            // Building indices come in the order their floors first appear. For floors (building
            // 1, floor 1), (1, 2) and (2, 1), the tree is project, then building 1 with floors 1
            // and 2, then building 2 with floor 1.
            var buildings = floors.Select(f => f.BuildingIndex).Distinct();
            foreach (int index in buildings)
            {
                var floorsInBuilding = floors.Where(f => f.BuildingIndex == index).ToList();
                var buildingName = string.Format(HtAddinLocalizationDictionary.Здание_0_.GetLocalizedString(), index);
                var buildingDevicesReport = CreateDevicesReport(floorsInBuilding, devicesReport, buildingName, nodes);
                foreach (var contour in floorsInBuilding)
                {
                    var floorName = string.Format(HtAddinLocalizationDictionary.Здание_0_Этаж_1_.GetLocalizedString(), index, contour.Number);
                    CreateDevicesReport(new List<IBuildingModelFloorContour>() { contour }, buildingDevicesReport, floorName, nodes);
                }
            }
        }
    }
     
}
