/*
 * Runs the room specification update on floor specifications. It prepares the net the same way as
 * OpsEquipmentUpdateCommand but uses a fixed set of collectors. CustomInitNet loads the net,
 * builds element groups and auto-traces slots before collection. CreateBuilder always adds the
 * canal collector with no filter, the cord collector with fire-proof cables included, and the
 * gutter post collector. No fire-proof system collector is added, whatever the fire-proof settings
 * are.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report.RoomSpecification;
using Prisarix.WireCommon.Reports;
using Prisarix.CAE.Report._Common;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.OPS.BusBuilder;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    /// <summary>
    /// Команда формирования спецификации помещений для ОПС.
    /// </summary>
    public sealed class OpsSmEquipmentUpdateCommand : SmEquipmentUpdateCommand<WireSpecificationFloor, ScsFloorContour>
    {
        /// <inheritdoc />
        public OpsSmEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory,
            ISmPropertiesMapping smPropertiesMapping, IOpsCordCalcService opsCordCalcService,
            IElGroupBuilder elGroupBuilder, IAutoTraceService autoTraceService, Prisarix.Utils.IFileDialog fileDialog)
            : base(caeApplication, messageBoxOutput, docReportSettings, netFactory, smPropertiesMapping, fileDialog)
        {
            // The base constructor has already run; these three services are checked before they
            // are stored.
            Guard.ThrowIf.Argument.IsNull(autoTraceService, nameof(autoTraceService));
            Guard.ThrowIf.Argument.IsNull(elGroupBuilder, nameof(elGroupBuilder));
            Guard.ThrowIf.Argument.IsNull(opsCordCalcService, nameof(opsCordCalcService));

            _opsCordCalcService = opsCordCalcService;
            _groupNetBuilderService = elGroupBuilder;
            _autoTraceService = autoTraceService;
        }

        /// <inheritdoc />
        protected override void CustomInitNet(IAcadNet acadNet)
        {
            // The net is loaded before grouping and auto-tracing, the same order the equipment
            // update command uses.
            acadNet.Load(false);
            _groupNetBuilderService.BuildNetGroups(acadNet);
            _autoTraceService.AutoTraceSlots(acadNet);
        }

        /// <inheritdoc />
        protected override CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour> CreateBuilder()
        {
            var specBuilder = new CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour>(
                DocumentObject.SpecificationFilter, DocumentObject.FiltersInfo);

            // With a null filter the canal collector falls back to DefaultCanalCollectorFilter and
            // stays out of fire-proof mode, so fittings go through SpecCanalFittingCollector.
            specBuilder.AddCollector(new OpsSpecCanalCollector(segregateByHeight: false, collectorFilter: null));
            // excludeFireProofCables is false, which matches the absence of a fire-proof system
            // collector in this builder.
            specBuilder.AddCollector(new SpecCordCollector(_opsCordCalcService, excludeFireProofCables: false));
            specBuilder.AddCollector(new SpecGutterPostCollector());
            return specBuilder;
        }

        private readonly IOpsCordCalcService _opsCordCalcService;
        private readonly IElGroupBuilder _groupNetBuilderService;
        private readonly IAutoTraceService _autoTraceService;
    }
}
