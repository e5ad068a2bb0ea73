/*
 * Builds context menu items from handlers registered per item type. WithTypeHandler<T> appends a
 * handler to the list kept for T and returns the manager, so registrations can be chained.
 * GetMenuItems runs every handler of each type that all selected items share and concatenates the
 * lists they return, in each type's registration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.ContextMenu
{
    public class ContextMenuManagerByType : IContextMenuManager
    {
        readonly Dictionary<Type, List<TypeContextMenuListManager>> _handlers =
            new Dictionary<Type, List<TypeContextMenuListManager>>();

        public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly,
            IReadOnlyCollection<IItem> selectedItems)
        {
            var result = new List<ContextMenuCommandItem>();
            // No selection returns null rather than an empty list, while a selection that no type
            // matches returns an empty list.
            if (selectedItems == null || selectedItems.Count == 0)
            {
                return null;
            }

            foreach (var handler in _handlers)
            {
                // A type's handlers run only if every selected item is an instance of it, so a
                // base-type key also serves a mixed selection of its subtypes.
                if (selectedItems.Any(x => !handler.Key.IsInstanceOfType(x)))
                {
                    continue;
                }

                foreach (var func in handler.Value)
                {
                    var items = func(isReadOnly);
                    // A handler may return null to contribute nothing.
                    if (items != null)
                    {
                        result.AddRange(items);
                    }
                }
            }

            return result;
        }

        public ContextMenuManagerByType WithTypeHandler<T>(TypeContextMenuListManager handler) where T : IItem
        {
            if (_handlers.ContainsKey(typeof(T)))
            {
                _handlers[typeof(T)].Add(handler);
            }
            else
            {
                _handlers.Add(typeof(T), new List<TypeContextMenuListManager> { handler });
            }

            return this;
        }

        public delegate List<ContextMenuCommandItem> TypeContextMenuListManager(bool isReadOnly);
    }
}
