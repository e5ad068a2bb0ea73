/*
 * Runs the equipment specification update for floor specifications and decides which collectors
 * build it. Before collection, CustomInitNet loads the net, builds its element groups and
 * auto-traces slots. CreateBuilder then adds collectors in this order: the canal collector, the
 * fire-proof system collector (only in fire-proof mode), the cord collector and the gutter post
 * collector. In fire-proof mode the two canal collectors get complementary filters, so each
 * non-vacuum canal space passes exactly one of them. The command is hidden when the document
 * object is a TerritorySpecification.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    /// <summary>
    /// Команда обновления спецификации оборудования.
    /// </summary>
    public sealed class OpsEquipmentUpdateCommand :
        SpecificationUpdateCmd<Prisarix.WireCommon.Reports.WireSpecificationFloor, ScsFloorContour>
    {
        /// <inheritdoc />
        public OpsEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IElGroupBuilder elGroupBuilder,
            IAutoTraceService autoTraceService, IDocReportSettingsService docReportSettings,
            IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory, IOpsCordCalcService opsCordCalcService) :
            base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
        {
            // The base constructor has already run; these three services are checked before they
            // are stored.
            Guard.ThrowIf.Argument.IsNull(opsCordCalcService, nameof(opsCordCalcService));
            Guard.ThrowIf.Argument.IsNull(elGroupBuilder, nameof(elGroupBuilder));
            Guard.ThrowIf.Argument.IsNull(autoTraceService, nameof(autoTraceService));

            _groupNetBuilderService = elGroupBuilder;
            _autoTraceService = autoTraceService;
            _opsCordCalcService = opsCordCalcService;
        }

        /// <inheritdoc />
        public override bool Supported
        {
            get
            {
                if (!base.Supported)
                {
                    return false;
                }

                // скрываем для картограммы
                var sourceCad = GetDocument()?.Object;
                // A missing document or object gives null, which is not a TerritorySpecification,
                // so the command stays supported in that case.
                return sourceCad is not TerritorySpecification;
            }
        }

        /// <inheritdoc />
        protected override Prisarix.WireCommon.Reports.CaeSpecificationBuilder<WireCommon.Reports.WireSpecificationFloor, ScsFloorContour>
            CreateBuilder()
        {
            var specBuilder = new Prisarix.WireCommon.Reports.CaeSpecificationBuilder<WireCommon.Reports.WireSpecificationFloor, ScsFloorContour>(
                DocumentObject.SpecificationFilter, DocumentObject.FiltersInfo);

            // Fire-proof output needs both the trace mode flag and the document setting; if either
            // is off, the ordinary specification is built.
            var fireProofMode = BusBuilder.OpsBusBuilder.IsTraceFireProofMode
                                && DocumentObject.FireProofSpecObjectsMode;

            SCS.ISpecCanalCollectorFilter? collectorFilter = null;
            if (fireProofMode)
            {
                // With isFireProof false, the ordinary collector drops spaces that have a
                // fire-proof system and carry the FPC group, leaving them to the fire-proof
                // collector.
                collectorFilter = new OpsSpecCanalCollectorFilter(isFireProof: false);
            }

            specBuilder.AddCollector(
                new OpsSpecCanalCollector(segregateByHeight: false, collectorFilter));

            if (fireProofMode)
            {
                // The document's rounding precision goes to this collector's result container; a
                // value of zero or less is replaced by 1.
                specBuilder.AddCollector(
                    new OpsSpecFireProofSystemCollector(segregateByHeight: false,
                        DocumentObject.FireProofSpecObjectsRoundPrecision));
            }

            // fireProofMode is passed as the cord collector's excludeFireProofCables argument, so
            // it is true only when the fire-proof collector is also present.
            specBuilder.AddCollector(new SpecCordCollector(_opsCordCalcService, fireProofMode));
            specBuilder.AddCollector(new SpecGutterPostCollector());
            return specBuilder;
        }

        /// <inheritdoc />
        protected override IDataSource GetActiveDataSource()
        {
            return global::Prisarix.Data.AddIn.GetActiveSource(typeof(DbOpsFirePointSensor));
        }

        /// <inheritdoc />
        protected override void CustomInitNet(IAcadNet acadNet)
        {
            // The net is loaded first so that grouping and auto-tracing work on the loaded net.
            acadNet.Load(false);
            _groupNetBuilderService.BuildNetGroups(acadNet);
            _autoTraceService.AutoTraceSlots(acadNet);
        }

        private readonly IElGroupBuilder _groupNetBuilderService;
        private readonly IAutoTraceService _autoTraceService;
        private readonly IOpsCordCalcService _opsCordCalcService;
    }
}
