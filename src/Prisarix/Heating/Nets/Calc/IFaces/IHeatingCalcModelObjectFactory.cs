/*
 * Declares the factory that turns a building model node into a calculation model object for a
 * network and an integer index.
 */
using Prisarix.Acad.BuildingModel;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingCalcModelObjectFactory
{
	IHeatingCalcModelObject CreateVertexByNode(IBuildingModelObject node,
		IHeatingCalcNetwork network, int cpInd);
}
