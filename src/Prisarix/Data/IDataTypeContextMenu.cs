using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Интерфейс для реализации контекстного меню по данным логических таблиц
    /// </summary>
    public interface IDataTypeContextMenu
    {
        /// <summary>
        /// Получение панели инструментов для объектов данных
        /// </summary>
        /// <param name="dataObjects">Объекты данных</param>
        /// <returns>Доступные опции контекстного меню</returns>
        List<DataTypeContextMenuItem> GetItems(List<IDataObject> dataObjects);
    }
}
