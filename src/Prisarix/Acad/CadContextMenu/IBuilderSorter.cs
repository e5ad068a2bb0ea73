using System.Collections.Generic;

namespace Prisarix.Acad.CadContextMenu
{
    /// <summary>
    /// Этот объект сортирует объект, определяющий команду контекстного меню.
    /// </summary>
    public interface IBuilderSorter
    {
        /// <summary>Сортировка</summary>
        /// <returns>Отсортированный список команд контекстного меню.</returns>
        List<ICommandBuilder> Sort(ICollection<ICommandBuilder> commands);
    }
}
