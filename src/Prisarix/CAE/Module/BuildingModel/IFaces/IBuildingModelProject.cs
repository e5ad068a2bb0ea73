using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.IFaces;

/// <summary>
/// The model of the buildings of a plan: the buildings with their floors, as a tree node.
/// </summary>
public interface IBuildingModelProject : IItemComposite
{
    /// <summary>
    /// Adds <paramref name="building"/> with its floors, keeping the buildings sorted.
    /// </summary>
    void AddBuilding(IBuildingModelBuilding building);
}
