using Prisarix.ModuleBase;

namespace Prisarix.SCS.Module
{
    /// <summary>
    /// Надстройка СКС для модели электротехнических связей: панель и меню появляются только в проектах СКС.
    /// </summary>
    public interface IScsEtAppAddIn : ICwComponent
    {
    }
}
