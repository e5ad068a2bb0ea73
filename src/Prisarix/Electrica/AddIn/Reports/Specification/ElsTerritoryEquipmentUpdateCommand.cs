/*
 * Updates territory specifications through hooks of TerritorySpecificationUpdateCmd. It prepares
 * the net the same way as the building command, supplies the same four extra collectors, and uses
 * the DbElLighting data source. Area objects are extracted with WireSpecAreaObjectExtractor. The
 * group builder and control-cable master are checked and stored in the constructor for later use
 * by these hooks.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.Report.TerritorySpecification;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Properties;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
    public sealed class ElsTerritoryEquipmentUpdateCommand : TerritorySpecificationUpdateCmd
    {
        private readonly IElGroupBuilder _groupBuilder;
        private readonly IScsControlCableMaster _controlCableMaster;
        #region Constructors
        public ElsTerritoryEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings, IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory, IElGroupBuilder groupBuilder, IScsControlCableMaster controlCableMaster) : 
            base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(groupBuilder, nameof(groupBuilder));
            Guard.ThrowIf.Argument.IsNull(controlCableMaster, nameof(controlCableMaster));
            _groupBuilder = groupBuilder;
            _controlCableMaster = controlCableMaster;
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Loads the net before building its groups, so that grouping sees the loaded contents.
        /// </summary>
        protected override void CustomInitNet(IAcadNet net)
        {
            net.Load(false);
            _groupBuilder.BuildNetGroups(net);
        }
        /// <summary>
        /// Returns a new list on every call, in the order canals, control cables, gutter posts,
        /// cases; the control-cable collector reuses the stored master.
        /// </summary>
        protected override IReadOnlyList<IExtraObjectCollector> CreateExtraCollectors()
        {
            return new List<IExtraObjectCollector>
            {
                new SpecCanalCollector(false),
                new SpecControlCableCollector(_controlCableMaster),
                new Prisarix.ObjectLib.WireCommon.Canals.Specification.SpecGutterPostCollector(),
                new SpecCaseCollector()
            };
        }

        protected override IDataSource GetActiveDataSource()
        {
            return Data.AddIn.GetActiveSource(typeof(DbElLighting));
        }
        /// <summary>
        /// A new extractor is created on each call; this is the only hook here without a
        /// building-command counterpart.
        /// </summary>
        protected override ISpecAreaObjectExtractor CreateObjectExtractor()
        {
            return new Prisarix.WireCommon.Reports.WireSpecAreaObjectExtractor();
        }

        #endregion
    }
}
