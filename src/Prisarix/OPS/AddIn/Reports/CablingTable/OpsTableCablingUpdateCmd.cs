/*
 * Command that rebuilds the cabling table report document. BuildReport loads a fresh net, marks
 * building objects, routes wires to get the device list and sorts it. One OpsTableCablingCreator
 * then collects rows device by device. DoImpl renders the rows with the report pattern into
 * DocumentObject.Report and then calls OnChange.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report._Common;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Module;
using Prisarix.OPS.Reports;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.AddIn.Reports.CablingTable
{
    internal sealed class OpsTableCablingUpdateCmd : DocReportCommand<OpsTableCablingReport>
    {
        public OpsTableCablingUpdateCmd([NotNull] ICaeApplication caeApplication, [NotNull] IMessageBox messageBoxOutput,
            [NotNull] IBuildingMarkService buildingMarkService, [NotNull] IOpsBusNetBuilder busNetBuilder,
            [NotNull] IDocReportSettingsService docReportSettings, [NotNull] IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            // Only the dependencies stored by this class are null-checked here; the others go to
            // the base constructor.
            Guard.ThrowIf.Argument.IsNull(netFactory);
            Guard.ThrowIf.Argument.IsNull(buildingMarkService);
            Guard.ThrowIf.Argument.IsNull(busNetBuilder);

            _buildingMarkService = buildingMarkService;
            _opsBusNetBuilder = busNetBuilder;
            _netFactory = netFactory;
        }

        public override void DoImpl()
        {
            List<OpsTableCablingRecord> recList = BuildReport();

            string reportPattern = GetPattern();

            var docBuilder = new DocBuilder(null);
            DocumentObject.Report = docBuilder.BuildDocument(recList, reportPattern, DocumentTypeName);
            DocumentObject.OnChange();
        }

        private List<OpsTableCablingRecord> BuildReport()
        {
            // The creator reads each socket's bus net, so loading, marking and routing must all
            // happen before rows are collected.
            var acadNet = _netFactory.NewNet();
            acadNet.Load(false);
            _buildingMarkService.MarkObjects(acadNet);
            var sortedDevList = _opsBusNetBuilder.RouteWires(acadNet);
            // The list is sorted in place with DeviceComparer. Rows are appended per device in
            // this order, so it sets the table's row order.
            sortedDevList.InsertionSort(new OpsCableReportService.DeviceComparer());

            var recList = new List<OpsTableCablingRecord>();

            // A single creator serves every device, so a cable union reached from several devices
            // is reported only once.
            var creator = new OpsTableCablingCreator();
            foreach (IBusDevice device in sortedDevList)
            {
                creator.AddRecordsFromDevice(device, recList);
            }

            return recList;
        }

        private readonly IBuildingMarkService _buildingMarkService;
        private readonly IOpsBusNetBuilder _opsBusNetBuilder;
        private readonly IAcadNetFactory _netFactory;
    }
}
