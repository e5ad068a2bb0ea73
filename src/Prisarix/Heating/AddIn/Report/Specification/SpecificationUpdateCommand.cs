/*
 * Updates the heating specification report. It first asks the device node service to collect
 * heating device nodes, then lets the base command do the rest. The base command works with a
 * builder holding the heating collectors, the data source registered for radiators, and a net
 * loaded with fixed arguments.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Module;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Specification;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.WireCommon.Reports;

namespace Prisarix.Heating.AddIn.Report.Specification;

public sealed class SpecificationUpdateCommand : SpecificationUpdateCmd<HeatingSpecificationFloor, TbFloorContour>
{
	#region Variables
	private readonly IHtDeviceNodeService _htDeviceNodeService;
	#endregion

	#region Constructors
	public SpecificationUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
		IHtDeviceNodeService htDeviceNodeService, IDocReportSettingsService docReportSettings,
		IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory) :
		base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
	{
		// A null node service fails at construction instead of inside DoImpl.
		Guard.ThrowIf.Argument.IsNull(htDeviceNodeService);
		_htDeviceNodeService = htDeviceNodeService;
	}
	#endregion

	#region Methods

	public override void DoImpl()
	{
		// Node collection runs on every execution and finishes before the base update starts.
		_htDeviceNodeService.CollectHtDeviceNodes();
		base.DoImpl();
	}


	protected override CaeSpecificationBuilder<HeatingSpecificationFloor, TbFloorContour> CreateBuilder()
	{
		// Each call creates a fresh builder with the document's filter and filter info, so no
		// collector instance is shared between updates.
		var builder = new CaeSpecificationBuilder<HeatingSpecificationFloor, TbFloorContour>(DocumentObject.SpecificationFilter,
			DocumentObject.FiltersInfo);
		builder.AddCollector(new SpecTraceCollector());
		builder.AddCollector(new HtDevicesSpecCollector());
		builder.AddCollector(new GeneralSpecificationCollector<Nets.Collector.Collector>());
		builder.AddCollector(new GeneralSpecificationCollector<Nets.HeatingInput.HeatingInput>());
		builder.AddCollector(new HtSpecialEquipmentSpecCollector());
		return builder;
	}

	protected override IDataSource GetActiveDataSource()
	{
		#region Код пользователя

		// Uses the same source as HeatingAddExtraEqpCmd.
		return Data.AddIn.GetActiveSource(typeof(DbRadiator));

		#endregion
	}

	protected override void CustomInitNet(IAcadNet acadNet)
	{
		acadNet.Load(false, null);
	}
	#endregion

}
