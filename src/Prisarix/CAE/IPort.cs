using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс Порта.
    /// </summary>
    public interface IPort : IPortArchitecture
    {
        /// <summary>
        /// Список подчинённых для рабочей проектной документации.
        /// </summary>
        List<IPortSlave> Slaves
        {
            // The slave list is exposed directly, so callers share it with the port.
            get;
        }

        /// <summary>
        /// Получить имя порта.
        /// </summary>
        /// <returns>
        /// Возвращает строку имени порта.
        /// </returns>
        string GetPortName();

        /// <summary>
        /// Изображение для дерева.
        /// </summary>
        System.Enum Image
        {
            get;
        }

        /// <summary>
        /// Ссылается на Раб.
        /// </summary>
        /// <param name="slaveList">Список рабов.</param>
        void AddSlave(List<IAcadMasterSlaveObject> slaveList);

        /// <summary>
        /// Удаляет перечень.
        /// </summary>
        /// <param name="objList">Список объектов.</param>
        void Remove(List<IAcadMasterSlaveObject> objList);

        /// <summary>
        /// Получает информацию для выделения структуры.
        /// </summary>
        ConnectHighlightInfo GetHighlightInfo();

        /// <summary>
        /// Строка ярлыка/метки.
        /// </summary>
        string OutLabel
        {
            // OutLabel is the text shown on the port's label.
            get;
        }
    }
}
