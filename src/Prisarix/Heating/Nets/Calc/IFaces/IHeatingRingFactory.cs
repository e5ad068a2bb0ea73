/*
 * Declares how a circulating ring is built from a sequence of model objects, with a flag marking
 * it for balancing.
 */
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingRingFactory
{
	IHeatingCirculatingRing CreateRing(IEnumerable<IHeatingCalcModelObject> modelObjects, bool selectedForBalancing);
}
