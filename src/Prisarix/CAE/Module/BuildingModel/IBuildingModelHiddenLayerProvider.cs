/*
 * Supplies a layer key for the building model as one string.
 */
namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingModelHiddenLayerProvider
{
	string LayerKey { get; }
}
