using Prisarix.Acad;
using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Порт-секция коммутационного аппарата: дочерний объект аппарата, к которому подключаются
    /// слейвы секций.
    /// </summary>
    public interface ISectionPort : IPort
    {
        /// <summary>
        /// Кабель, питающий секцию; пустой идентификатор, если секция питается кабелем группы.
        /// </summary>
        GlobalId MasterCableId { get; }
    }
}
