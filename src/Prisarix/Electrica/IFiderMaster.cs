using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Мастер фидеров: оболочка, чьи порты (<see cref="IPortMaster.PortList"/>) являются фидерами.
    /// Сборщики шин оболочки раскрывают такой порт и берут фидеры из его списка портов.
    /// </summary>
    public interface IFiderMaster : IPortMaster
    {
    }
}
