/*
 * Loads and saves insert-area matrices for buildings. For a given building it lists the stored
 * matrices or selects one of them.
 */
using Prisarix.CAE.Module.BuildingModel.IFaces;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingTransformationStorageService
{
	void LoadData();

	void SaveData();

	IReadOnlyList<IBuildingInsertAreaMatrix> GetBuildingMatrices(IBuildingModelBuilding buildingModel);

	IBuildingInsertAreaMatrix SelectBuildingMatrix(IBuildingModelBuilding buildingModel);
}
