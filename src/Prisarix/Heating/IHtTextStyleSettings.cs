using Prisarix.ModuleBase;

namespace Prisarix.Heating
{
    /// <summary>
    /// Registers the text styles of the heating drawings and reports.
    /// </summary>
    public interface IHtTextStyleSettings : ICwComponent
    {
    }
}
