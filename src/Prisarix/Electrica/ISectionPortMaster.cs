using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Мастер портов, порты которого - секции (<see cref="ISectionPort"/>). Потребители за
    /// секциями относятся к фидеру, питающему мастер.
    /// </summary>
    public interface ISectionPortMaster : IPortMaster
    {
    }
}
