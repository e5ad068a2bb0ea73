/*
 * Generates links for a whole building model in one call.
 */
using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingModelLinksGenerator
{
	void GenerateLinks(IBuildingModelBuilding building);
}
