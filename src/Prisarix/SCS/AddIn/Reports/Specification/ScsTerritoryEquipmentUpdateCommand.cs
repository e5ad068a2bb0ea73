/*
 * Territory specification update for this add-in. The base command runs the update, and this
 * subclass contributes the net preparation, the extra collectors, the data source and the area
 * object extractor. ScsTerritorySpecificationUpdater starts it through ReportUpdater.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.Report.TerritorySpecification;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Reports;
using Prisarix.WireCommon.Reports;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPanels;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	public sealed class ScsTerritoryEquipmentUpdateCommand : TerritorySpecificationUpdateCmd
	{
		private readonly IScsAutoTracer _scsAutoTracer;

		public ScsTerritoryEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
			IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory, IScsAutoTracer scsAutoTracer)
			: base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
		{
			_scsAutoTracer = scsAutoTracer;
		}

		protected override void CustomInitNet(IAcadNet net)
		{
			// Same sequence as ScsEquipmentUpdateCommand: Load(false), then auto-trace the loaded
			// net.
			net.Load(false);
			_scsAutoTracer.AutoTrace(net);	
		}

		protected override IReadOnlyList<IExtraObjectCollector> CreateExtraCollectors()
		{
			// Returns a new list on each call, holding the same four collectors that the building
			// commands add to their builders.
			return new List<IExtraObjectCollector>
			{
				new SpecCanalCollector(false), 
				new SpecCordCollector(), 
				new SpecPatchCordCollector(),
				new SpecGutterPostCollector()
			};
		}

		protected override IDataSource GetActiveDataSource()
		{
			// Same source lookup as the other commands in this namespace, keyed by the
			// DbScsSwitchSocketPanel type.
			return Prisarix.Data.AddIn.GetActiveSource(typeof(DbScsSwitchSocketPanel));
		}

		protected override ISpecAreaObjectExtractor CreateObjectExtractor()
		{
			return new WireSpecAreaObjectExtractor();
		}
	}
}
