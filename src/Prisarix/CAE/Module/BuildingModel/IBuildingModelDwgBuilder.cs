/*
 * Extends the building model builder with a step that places a built building on the plan.
 */
using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingModelDwgBuilder : IBuildingModelBuilder
{
	void GenerateBuildingOnPlan(IBuildingModelBuilding buildingModel);
}
