/*
 * Creates a circulating ring from a sequence of calculation model objects and a balancing flag,
 * throwing on a null sequence.
 */
using System.Collections.Generic;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.Modeling;

[Component]
internal class HeatingRingFactory : IHeatingRingFactory
{
	public IHeatingCirculatingRing CreateRing(IEnumerable<IHeatingCalcModelObject> modelObjects, bool selectedForBalancing)
	{
		Guard.ThrowIf.Argument.IsNull(modelObjects, "modelObjects");
		return new HeatingCirculatingRing(modelObjects, selectedForBalancing);
	}
}
