using System.Collections.Generic;

using Prisarix.Kit.ContextMenu;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.DataBaseMager
{
    /// <summary>
    /// Интерфейс контекстного меню с источниками данных
    /// </summary>
    public interface IDataBaseContextMenuManager : IContextMenuManager
    {
        /// <summary>
        /// Определяет необходимость отображения контекстного меню
        /// </summary>
        /// <param name="isReadOnly">Источник данных доступен только для чтения</param>
        /// <param name="selectedItems">Выбранные элементы</param>
        /// <returns>Если возвращается true, то контекстное меню будет вызваться, иначе нет</returns>
        bool IsSupport(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems);

        /// <summary>
        /// Очередность отображения
        /// </summary>
        int Order { get; }
    }
}
