/*
 * Specification update command for documents other than territory specifications;
 * ScsTerritoryEquipmentUpdateCommand covers those. The base command drives the update, and this
 * subclass supplies the builder with its collectors, the data source and the net preparation.
 * Before collection the net is loaded and then auto-traced.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using Prisarix.WireCommon.Reports;
using Prisarix.SCS.Reports;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	public sealed class ScsEquipmentUpdateCommand : SpecificationUpdateCmd<WireSpecificationFloor, ScsFloorContour>
	{
		private readonly IScsAutoTracer _scsAutoTracer;

		public ScsEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IScsAutoTracer scsAutoTracer,
			IDocReportSettingsService docReportSettings, IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory)
			: base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));

			_scsAutoTracer = scsAutoTracer;
		}

		/// <summary>
		/// A document whose Object is a TerritorySpecification is refused. If GetDocument returns
		/// null, the negated check is true, so base.Supported alone decides.
		/// </summary>
		public override bool Supported => base.Supported && !(((IObjectProvider<object>)GetDocument())?.Object is TerritorySpecification);

		protected override CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour> CreateBuilder()
		{
			// Filters come from the document object. ScsSmEquipmentUpdateCommand and
			// ScsTerritoryEquipmentUpdateCommand register the same four collectors.
			var builder = new CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour>(DocumentObject.SpecificationFilter,
				DocumentObject.FiltersInfo);
			builder.AddCollector(new SpecCanalCollector(false));
			builder.AddCollector(new SpecCordCollector());
			builder.AddCollector(new SpecPatchCordCollector());
			builder.AddCollector(new SpecGutterPostCollector());
			return builder;
		}

		protected override IDataSource GetActiveDataSource()
		{
			return Prisarix.Data.AddIn.GetActiveSource(typeof(DbScsSwitchSocketPanel));
		}

		protected override void CustomInitNet(IAcadNet acadNet)
		{
			// Load runs first, so AutoTrace receives a net that is already filled.
			acadNet.Load(false);
			_scsAutoTracer.AutoTrace(acadNet);
		}
	}
}
