/*
 * Builds heating calculation networks from an input and an output. The constructor checks the two
 * injected factories once; each call wraps them in new graph and ring builders inside a new
 * HeatingNetwork.
 */
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.Modeling;

[Component]
internal sealed class HeatingNetworkFactory : IHeatingNetworkFactory
{
	private readonly IHeatingCalcModelObjectFactory _modelObjectFactory;
	private readonly IHeatingRingFactory _ringFactory;

	public HeatingNetworkFactory(IHeatingCalcModelObjectFactory modelObjectFactory, IHeatingRingFactory ringFactory)
	{
		Guard.ThrowIf.Argument.IsNull(modelObjectFactory, "modelObjectFactory");
		Guard.ThrowIf.Argument.IsNull(ringFactory, "ringFactory");
		_modelObjectFactory = modelObjectFactory;
		_ringFactory = ringFactory;
	}

	public IHeatingCalcNetwork CreateCalcNetwork(IHeatingInput input, IHeatingOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(output, "output");
		Guard.ThrowIf.Argument.IsNull(input, "input");
		// New builders are made on each call, so networks never share builder instances.
		return new HeatingNetwork(input, output, new WidthSearchForEachBranchGraphBuilder(_modelObjectFactory), new BfsHeatingRingsBuilder(_ringFactory));
	}
}
