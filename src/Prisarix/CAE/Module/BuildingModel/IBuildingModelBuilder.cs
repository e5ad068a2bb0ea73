using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingModelBuilder
{
	/// <summary>
	/// With isSilent set, the model is built without prompting the user.
	/// </summary>
	IBuildingModelBuilding GenerateModelForNet(IAcadNet net,
		List<BuildingModel> buildings,
		BuildingModelContext context,
		bool isSilent = false);

	/// <summary>
	/// Returns false when the model could not be generated. Without a context the building is
	/// built with <see cref="BuildingModelContext.Default"/>.
	/// </summary>
	bool GenerateModelForBuilding(IBuildingModelBuilding buildingModel, BuildingModelContext? context = null);

	IBuildingModelLinksGenerator LinksGenerator { get; }
}
