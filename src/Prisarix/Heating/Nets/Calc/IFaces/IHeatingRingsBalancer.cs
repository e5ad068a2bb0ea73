/*
 * Declares a single operation that balances a whole calculation network.
 */
namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingRingsBalancer
{
	void BalanceCalculationNet(IHeatingCalcNetwork heatingCalcNetwork);
}
