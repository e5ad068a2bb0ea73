using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Фидер как порт: присоединение шкафа, к которому подключаются кабели и потребители.
    /// </summary>
    public interface IFiderPort : IPort
    {
    }
}
