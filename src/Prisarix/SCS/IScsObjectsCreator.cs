using Prisarix.ModuleBase;

namespace Prisarix.SCS
{
    /// <summary>
    /// Компонент, создающий группы подключений оболочек СКС.
    /// </summary>
    public interface IScsObjectsCreator : ICwComponent
    {
    }
}
