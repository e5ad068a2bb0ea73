using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Kit.ContextMenu;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.DataBaseMager
{
    /// <summary>
    /// Композит управления контекстным меню для базы данных.
    /// </summary>
    public sealed class DataBaseContextMenuManagerComposite : IContextMenuManager
    {
        private readonly IReadOnlyList<IDataBaseContextMenuManager> _managers;

        /// <summary>
        /// Создает новый экземпляр класса.
        /// </summary>
        /// <param name="managers">Менеджеры.</param>
        /// <exception cref="ArgumentException"><paramref name="managers" /> имеет значение <see langword="null" />.</exception>
        public DataBaseContextMenuManagerComposite(IReadOnlyList<IDataBaseContextMenuManager> managers)
        {
            ThrowIf.Argument.IsNull(managers, nameof(managers));
            _managers = managers;
        }

        /// <summary>
        /// Возвращает список пунктов контекстного меню.
        /// </summary>
        /// <param name="isReadOnly">Значение <see langword="true" /> если установлен режим только для чтения, в противном случае - <see langword="false" />.</param>
        /// <param name="selectedItems">Выбранные элементы.</param>
        /// <exception cref="ArgumentNullException"><paramref name="selectedItems" /> имеет значение <see langword="null" />.</exception>
        public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems)
        {
            ThrowIf.Argument.IsNull(selectedItems, nameof(selectedItems));

            var result = new List<ContextMenuCommandItem>();

            // OrderBy is a stable sort, so managers with the same Order keep the order in which
            // they were passed in.
            var sortedManagers = _managers.OrderBy(m => m.Order);
            foreach (var manager in sortedManagers)
            {
                if (manager.IsSupport(isReadOnly, selectedItems))
                {
                    var items = manager.GetMenuItems(isReadOnly, selectedItems);
                    // Providers that return null or an empty list add nothing, not even a
                    // separator.
                    if (items != null && items.Count > 0)
                    {
                        // A separator goes only between non-empty groups, so the menu never starts
                        // or ends with one. For example, groups of 2 and 3 items give 6 entries.
                        if (result.Count > 0)
                        {
                            result.Add(new ContextMenuSeparator());
                        }

                        result.AddRange(items);
                    }
                }
            }
            return result;
        }
    }
}
