/*
 * Fills a floor specification of type WireSpecificationFloor over ScsFloorContour regions.
 * CustomInitNet loads the net and builds its groups, and CreateBuilder assembles four collectors
 * that gather canals, control cables, gutter posts and cases. The two injected services are stored
 * at construction and used only in those overrides: the group builder during net setup, the
 * control cable master by its collector. The property mapping and file dialog services go straight
 * to the base class and are not kept here.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.RoomSpecification;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WireCommon.Reports;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Properties;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Acad;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
    /// <summary>
    /// Same collectors and net setup as ElEquipmentUpdateCommand, built on the
    /// SmEquipmentUpdateCommand base.
    /// </summary>
    public sealed class ElSmEquipmentUpdateCommand : SmEquipmentUpdateCommand<WireSpecificationFloor, ScsFloorContour>
    {
        private readonly IElGroupBuilder _groupBuilder;
        private readonly IScsControlCableMaster _controlCableMaster;
        public ElSmEquipmentUpdateCommand([NotNull] ICaeApplication caeApplication, [NotNull] IMessageBox messageBoxOutput, [NotNull] IDocReportSettingsService docReportSettings, [NotNull] IAcadNetFactory netFactory, [NotNull] ISmPropertiesMapping smPropertiesMapping, [NotNull] IElGroupBuilder groupBuilder, [NotNull] IScsControlCableMaster controlCableMaster, [NotNull] IFileDialog fileDialog) : 
            base(caeApplication, messageBoxOutput, docReportSettings, netFactory, smPropertiesMapping, fileDialog)
        {
            // Both services are checked before they are assigned, so a null service fails at
            // construction rather than later, during net setup or collection.
            Guard.ThrowIf.Argument.IsNull(controlCableMaster, nameof(controlCableMaster));
            Guard.ThrowIf.Argument.IsNull(groupBuilder, nameof(groupBuilder));
            _groupBuilder = groupBuilder;
            _controlCableMaster = controlCableMaster;
        }

        #region Override methods
        /// <summary>
        /// Loading comes first so group building sees the net's contents.
        /// </summary>
        protected override void CustomInitNet(IAcadNet acadNet)
        {
            acadNet.Load(false);
            _groupBuilder.BuildNetGroups(acadNet);
        }

        protected override CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour> CreateBuilder()
        {
            // The document's specification filter and filter info are read here, so DocumentObject
            // must already be set when the builder is created.
            var builder = new CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour>(DocumentObject.SpecificationFilter, DocumentObject.FiltersInfo);
            // True here, while the floor and territory commands pass false; keep this if the
            // collector set is shared.
            builder.AddCollector(new SpecCanalCollector(true));
            // The control cable collector gets the master injected in the constructor, so it
            // shares that instance.
            builder.AddCollector(new SpecControlCableCollector(_controlCableMaster));
            builder.AddCollector(new Prisarix.ObjectLib.WireCommon.Canals.Specification.SpecGutterPostCollector());
            builder.AddCollector(new SpecCaseCollector());
            return builder;
        }
        #endregion
    }
}
