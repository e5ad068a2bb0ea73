/*
 * Updates building specifications by overriding hooks of SpecificationUpdateCmd for floors and
 * floor contours. It refuses territory documents, builds a specification builder with four extra
 * collectors, and picks the data source registered for DbElLighting. Before the net is used, it
 * loads the net and builds its groups. The group builder and control-cable master are checked in
 * the constructor and kept for CustomInitNet and the control-cable collector.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Electrica.AddIn.Properties;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.WireCommon.Reports;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Utils;
using Prisarix.CAE.Model;
using Prisarix.Studio.Tree;
using Prisarix.Acad.Net;
using Prisarix.Data;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
    public sealed class ElEquipmentUpdateCommand : SpecificationUpdateCmd<WireSpecificationFloor, ScsFloorContour>
    {
        private readonly IElGroupBuilder _groupNetBuilderService;
        private readonly IScsControlCableMaster _scsControlCableMaster;
        public ElEquipmentUpdateCommand([NotNull] ICaeApplication caeApplication, [NotNull] IMessageBox messageBoxOutput, [NotNull] IElGroupBuilder groupBuilder, [NotNull] IScsControlCableMaster controlCableMaster, [NotNull] IDocReportSettingsService docReportSettings, [NotNull] IDatabaseProxyComponent databaseProxyComponent, [NotNull] IAcadNetFactory netFactory) : 
            base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(groupBuilder, nameof(groupBuilder));
            Guard.ThrowIf.Argument.IsNull(controlCableMaster, nameof(controlCableMaster));
            _groupNetBuilderService = groupBuilder;
            _scsControlCableMaster = controlCableMaster;
        }

        #region Override methods
        /// <summary>
        /// A TerritorySpecification document makes the command unsupported. A null document or
        /// object does not, so in that case only the base check decides.
        /// </summary>
        public override bool Supported => base.Supported && GetDocument()?.Object is not TerritorySpecification;

        protected override CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour> CreateBuilder()
        {
            // The builder takes its filter and filter info from the current document object, so
            // that object must be available when this runs.
            var builder = new CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour>(DocumentObject.SpecificationFilter, DocumentObject.FiltersInfo);
            // Collectors are added in a fixed order: canals, control cables, gutter posts, cases.
            // ElsTerritoryEquipmentUpdateCommand uses the same list.
            builder.AddCollector(new SpecCanalCollector(false));
            builder.AddCollector(new SpecControlCableCollector(_scsControlCableMaster));
            builder.AddCollector(new Prisarix.ObjectLib.WireCommon.Canals.Specification.SpecGutterPostCollector());
            builder.AddCollector(new SpecCaseCollector());
            return builder;
        }
        protected override IDataSource GetActiveDataSource()
        {
            return Data.AddIn.GetActiveSource(typeof(DbElLighting));
        }
        protected override void CustomInitNet(IAcadNet acadNet)
        {
            // Load runs first so that BuildNetGroups works on the loaded net contents.
            acadNet.Load(false);
            _groupNetBuilderService.BuildNetGroups(acadNet);
        }
        #endregion
    }
}
