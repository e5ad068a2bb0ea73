/*
 * Contract for building the context menu items for a selection, given read-only mode.
 */
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.ContextMenu
{
    public interface IContextMenuManager
    {
        List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems);
    }
}
