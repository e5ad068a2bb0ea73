/*
 * Runs 3D generation, by default with absolute floor heights, and reports whether generation for a
 * net is under way.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy;

public interface IHierarchy3DGenerationService
{
	void Generate(bool useFloorAbsoluteHeight = true);
	bool IsGenerating3DModelForNet();
}
