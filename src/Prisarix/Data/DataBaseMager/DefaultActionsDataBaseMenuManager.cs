/*
 * Builds context menu entries for a tree selection by handing the request to the first selected
 * item, passing the read-only flag through. IsSupport decides whether any menu is offered, and
 * GetMenuItems calls it first.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Extensions;
using Prisarix.Kit.ContextMenu;
using Prisarix.Studio.Tree;
using Prisarix.Common.Guard;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.DataBaseMager;

[Component]
public sealed class DefaultActionsDataBaseMenuManager : IDataBaseContextMenuManager
{

    public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems)
    {
        ThrowIf.Argument.IsNull(selectedItems, nameof(selectedItems));

        // An empty selection gives an empty list. Otherwise the first selected item alone supplies
        // the menu.
        return !IsSupport(isReadOnly, selectedItems) ? [] : selectedItems.First().GetMenuItems(isReadOnly);
    }

    /// <summary>
    /// Only the selection count matters here; isReadOnly and the item types are never checked.
    /// </summary>
    public bool IsSupport(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems)
    {
        ThrowIf.Argument.IsNull(selectedItems, nameof(selectedItems));

        return selectedItems.Count > 0;
    }

    public int Order => 0;
}
