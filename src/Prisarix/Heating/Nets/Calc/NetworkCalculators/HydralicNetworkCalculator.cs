/*
 * Runs the hydraulic calculation of a heating network as a fixed chain of injected steps: heat
 * distribution, ring diameters, small rings, balancing, then small rings again.
 */
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc.NetworkCalculators;

internal sealed class HydralicNetworkCalculator : IHeatingCalcNetworkCalculator
{
	private readonly IHeatingHydralicRingCalculator _hydralicRingCalculator;
	private readonly IHeatingHeatDistributor _heatDistributor;
	private readonly IHeatingRingsBalancer _ringsBalancer;

	public HydralicNetworkCalculator(IHeatingHydralicRingCalculator hydralicRingCalculator, IHeatingHeatDistributor heatDistributor, IHeatingRingsBalancer ringsBalancer)
	{
		Guard.ThrowIf.Argument.IsNull(hydralicRingCalculator, "hydralicRingCalculator");
		Guard.ThrowIf.Argument.IsNull(heatDistributor, "heatDistributor");
		Guard.ThrowIf.Argument.IsNull(ringsBalancer, "ringsBalancer");
		_hydralicRingCalculator = hydralicRingCalculator;
		_heatDistributor = heatDistributor;
		_ringsBalancer = ringsBalancer;
	}

	public void CalcNetwork(IHeatingCalcNetwork network)
	{
		_heatDistributor.DistributeHeat(network);
		_hydralicRingCalculator.CalcCirculatingRingsDiameters(network);
		// Small rings are first computed on all rings so that the balancer works on a fully
		// calculated network.
		_hydralicRingCalculator.CalcSmallRings(network, BalancingRings.AllRings);
		_ringsBalancer.BalanceCalculationNet(network);
		// After balancing, only the ring type chosen in the network input is recalculated.
		_hydralicRingCalculator.CalcSmallRings(network, network.Input.BalancingRingsType);
	}
}
