using Prisarix.ModuleBase;

namespace Prisarix.Piping.Common.BuildingModel
{
    /// <summary>
    /// Gives the generated drawing views of the piping parts the level of their floor.
    /// </summary>
    public interface ITbBuildingModelService : ICwComponent
    {
    }
}
