/*
 * Specification update built on SmEquipmentUpdateCommand. It registers the same four collectors
 * and prepares the net in the same load-then-trace order as ScsEquipmentUpdateCommand. It does not
 * override the data source or Supported, so the base rules apply to both.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.RoomSpecification;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Reports;
using Prisarix.Utils;
using Prisarix.WireCommon.Reports;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	public sealed class ScsSmEquipmentUpdateCommand : SmEquipmentUpdateCommand<WireSpecificationFloor, ScsFloorContour>
	{
		private readonly IScsAutoTracer _scsAutoTracer;

		public ScsSmEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
			IAcadNetFactory netFactory, ISmPropertiesMapping smPropertiesMapping, IScsAutoTracer scsAutoTracer, IFileDialog fileDialog)
			: base(caeApplication, messageBoxOutput, docReportSettings, netFactory, smPropertiesMapping, fileDialog)
		{
			// A tracer is required because CustomInitNet calls it on every net it prepares.
			Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));

			_scsAutoTracer = scsAutoTracer;
		}

		protected override void CustomInitNet(IAcadNet acadNet)
		{
			acadNet.Load(false);
			_scsAutoTracer.AutoTrace(acadNet);
		}

		protected override CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour> CreateBuilder()
		{
			// Filter settings are read from the document object at build time, so each update uses
			// its current SpecificationFilter and FiltersInfo.
			var builder = new CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour>(DocumentObject.SpecificationFilter,
				DocumentObject.FiltersInfo);
			builder.AddCollector(new SpecCanalCollector(false));
			builder.AddCollector(new SpecCordCollector());
			builder.AddCollector(new SpecPatchCordCollector());
			builder.AddCollector(new SpecGutterPostCollector());
			return builder;
		}
	}
}
