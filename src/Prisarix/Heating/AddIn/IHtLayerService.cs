using Prisarix.ModuleBase;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Sets up the layers of the heating drawings when the add-in is activated.
    /// </summary>
    public interface IHtLayerService : ICwComponent
    {
    }
}
