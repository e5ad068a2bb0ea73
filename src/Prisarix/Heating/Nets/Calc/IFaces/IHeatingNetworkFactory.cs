/*
 * Declares the creation of a calculation network from one heating input and one heating output.
 */
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingNetworkFactory
{
	IHeatingCalcNetwork CreateCalcNetwork(IHeatingInput input, IHeatingOutput output);
}
