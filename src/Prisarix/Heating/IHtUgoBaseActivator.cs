using Prisarix.ModuleBase;

namespace Prisarix.Heating
{
    /// <summary>
    /// Connects the heating symbol base when the add-in is activated.
    /// </summary>
    public interface IHtUgoBaseActivator : ICwComponent
    {
    }
}
