/*
 * Builds one calculation vertex for each building-model node, choosing the wrapper type from the
 * node's runtime type. Radiators, smooth-pipe cases and tubes each get their own calculation
 * object, and fixtures are split into plain and regulating ones. The injected services are kept in
 * fields and passed to whichever objects need them, so every object this factory creates shares
 * the same service instances. The type checks run in order, so a node that matches an earlier type
 * never reaches a later check.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Calc;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Valves;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using Prisarix.Heating.Nets.Devices;

namespace Prisarix.Heating.Nets.Calc.Modeling;

[Component]
internal sealed class HeatingCalcModelObjectFactory : IHeatingCalcModelObjectFactory
{
	private readonly IHeatingTraceHydralicCalculator _traceHydralicCalculator;

	private readonly IDbFixtureAutoSelector _fixtureAutoSelector;

	private readonly IFixturePressureLossAndKvCalculator _pressureLossAndKvCalculator;

	private readonly ISmoothPipeCaseHeatCalculator _smoothPipeCaseHeatCalculator;

	private readonly IHeatLossCalculator _heatLossCalculator;

	private readonly IHtSettingService _htSettingService;

	public HeatingCalcModelObjectFactory(IHeatingTraceHydralicCalculator traceHydralicCalculator, IDbFixtureAutoSelector fixtureAutoSelector, IFixturePressureLossAndKvCalculator pressureLossAndKvCalculator, ISmoothPipeCaseHeatCalculator smoothPipeCaseHeatCalculator, IHeatLossCalculator heatLossCalculator, IHtSettingService htSettingService)
	{
		_fixtureAutoSelector = fixtureAutoSelector;
		_pressureLossAndKvCalculator = pressureLossAndKvCalculator;
		_smoothPipeCaseHeatCalculator = smoothPipeCaseHeatCalculator;
		_heatLossCalculator = heatLossCalculator;
		_htSettingService = htSettingService;
		_traceHydralicCalculator = traceHydralicCalculator;
	}

	/// <summary>
	/// cpInd and network are passed unchanged to every created object, and the result is never null
	/// because any unmatched node falls through to the generic case.
	/// </summary>
	public IHeatingCalcModelObject CreateVertexByNode(IBuildingModelObject node, IHeatingCalcNetwork network, int cpInd)
	{
		if (node is RadiatorDeviceModel device)
		{
			return new RadiatorCalcDeviceModelObject(device, cpInd, network, _traceHydralicCalculator);
		}
		if (node is SmoothPipeCaseDeviceModel smoothPipeCaseDevice)
		{
			return new SmoothPipesCaseCalcDeviceModelObject(smoothPipeCaseDevice, cpInd, network, _traceHydralicCalculator, _smoothPipeCaseHeatCalculator);
		}
		if (node is TubeModel tube)
		{
			// Tubes are the only nodes that receive the heat loss calculator and the settings
			// service.
			return new HeatingCalcTraceModelObject(tube, cpInd, network, _traceHydralicCalculator, _heatLossCalculator, _htSettingService);
		}
		if (node is TbFixtureElementModel tbFixtureElementModel)
		{
			// Equivalent-length or disabled fixtures are plain fixtures; all other enabled
			// fixtures are treated as regulating valves.
			if (tbFixtureElementModel.ResistanceType == LocalResistanceType.EquivalentPipeLength || !tbFixtureElementModel.IsEnable)
			{
				return new HeatingCalcFixtureModelObject(tbFixtureElementModel, cpInd, network, _fixtureAutoSelector);
			}
			// Regulating fixtures also receive the pressure-loss and Kv calculator. Their Kv and
			// pressure loss come from coolant flow, not from a resistance coefficient.
			return new HeatingCalcRegulationFixtureModelObject(tbFixtureElementModel, cpInd, network, _fixtureAutoSelector, _pressureLossAndKvCalculator);
		}
		// Any other node becomes a generic model object with no special calculation.
		return new HeatingCalcModelObject<IBuildingModelObject>(node, cpInd, network);
	}
}
