/*
 * Creates a named BuildingInsertAreaMatrix for the building at the given index.
 */
namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingInsertAreaMatrixFactory
{
	BuildingInsertAreaMatrix Create(int buildingIndex, string matrixName);
}
