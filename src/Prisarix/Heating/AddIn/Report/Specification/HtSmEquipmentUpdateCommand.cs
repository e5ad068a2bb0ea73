/*
 * Heating version of the equipment update command. It loads the net with fixed arguments and
 * builds the specification with heating collectors. The builder takes its filter and filter info
 * from the report document. It registers the same five collectors, in the same order, as
 * SpecificationUpdateCommand.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.RoomSpecification;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Specification;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.WireCommon.Reports;

namespace Prisarix.Heating.AddIn.Report.Specification;

public sealed class HtSmEquipmentUpdateCommand : SmEquipmentUpdateCommand<HeatingSpecificationFloor, TbFloorContour>
{
	#region Constructors
	public HtSmEquipmentUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
		IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory,
		ISmPropertiesMapping smPropertiesMapping, IFileDialog fileDialog) :
	 	base(caeApplication, messageBoxOutput, docReportSettings, netFactory, smPropertiesMapping, fileDialog)
	{
	}
	#endregion

	#region Methods

	protected override void CustomInitNet(IAcadNet acadNet)
	{
		// Uses the same arguments as SpecificationUpdateCommand.CustomInitNet.
		acadNet.Load(false, null);
	}

	protected override CaeSpecificationBuilder<HeatingSpecificationFloor, TbFloorContour> CreateBuilder()
	{
		// Each call makes a new builder, so collectors added here never carry over from one run to
		// the next.
		var builder = new CaeSpecificationBuilder<HeatingSpecificationFloor, TbFloorContour>(DocumentObject.SpecificationFilter,
			DocumentObject.FiltersInfo);
		builder.AddCollector(new SpecTraceCollector());
		builder.AddCollector(new HtDevicesSpecCollector());
		builder.AddCollector(new GeneralSpecificationCollector<Nets.Collector.Collector>());
		builder.AddCollector(new GeneralSpecificationCollector<Nets.HeatingInput.HeatingInput>());
		builder.AddCollector(new HtSpecialEquipmentSpecCollector());

		return builder;
	}
	#endregion

}
