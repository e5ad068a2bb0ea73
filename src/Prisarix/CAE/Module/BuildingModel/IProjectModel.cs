using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel;

/// <summary>
/// The fixed root of the model tree of the project: the structure the building models hang under.
/// </summary>
public interface IProjectModel : IItemComposite
{
}
