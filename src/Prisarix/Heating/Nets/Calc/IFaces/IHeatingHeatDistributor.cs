/*
 * Declares a single operation that distributes heat over a calculation network.
 */
namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingHeatDistributor
{
	void DistributeHeat(IHeatingCalcNetwork network);
}
