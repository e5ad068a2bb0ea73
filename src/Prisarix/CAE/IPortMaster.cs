using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс для мастер-слейв формирования.
    /// </summary>
    public interface IPortMaster : IPortMasterSlave
    {
        /// <summary>
        /// Получение списка портов.
        /// </summary>
        List<IPort> PortList
        {
            // Port list of the master, where each port keeps its own slaves.
            get;
        }

        /// <summary>
        /// Свойство, показывающее диктует ли данный объект присоединение вышестоящих.
        /// Например для подземной канализации и кабельного канала - верхний слой диктует.
        /// </summary>
        bool IsDictate
        {
            // When true, this object decides how the objects above it attach.
            get;
        }

        /// <summary>
        /// Указывает есть ли порт.
        /// </summary>
        bool IsPortExpandable
        {
            // Shows whether the master has a port at all.
            get;
        }
    }
}
