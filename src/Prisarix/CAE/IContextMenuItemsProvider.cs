using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс предоставляет контроллеру, действия, относящиеся к меню для инвертированного дерева.
    /// </summary>
    public interface IContextMenuItemsProvider
    {
        /// <summary>
        /// Возвращает список пунктов меню.
        /// </summary>
        /// <returns>Список пунктов меню.</returns>
        List<ContextMenuCommandItem> GetMenuItems();
    }
}
