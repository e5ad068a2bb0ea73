/*
 * Declares ring diameter calculation for a network and small-ring calculation for a chosen
 * balancing type.
 */
namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingHydralicRingCalculator
{
	void CalcCirculatingRingsDiameters(IHeatingCalcNetwork network);
	void CalcSmallRings(IHeatingCalcNetwork network, BalancingRings calcType);
}
