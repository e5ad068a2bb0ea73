using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Подчинённый фидера: объект, который подключается к фидеру мастера как слейв порта.
    /// </summary>
    public interface IFiderSlave : IPortSlave
    {
    }
}
