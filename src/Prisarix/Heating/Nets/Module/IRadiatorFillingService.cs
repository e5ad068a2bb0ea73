using Prisarix.ModuleBase;

namespace Prisarix.Heating.Nets.Module
{
    /// <summary>
    /// Fills every newly created radiator with its pipe stubs, bypass and chokes.
    /// </summary>
    public interface IRadiatorFillingService : ICwComponent
    {
    }
}
