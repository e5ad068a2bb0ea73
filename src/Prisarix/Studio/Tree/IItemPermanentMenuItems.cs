using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// An item whose commands are always shown with it (on the tool strip of its viewer), not
    /// only in its context menu.
    /// </summary>
    public interface IItemPermanentMenuItems
    {
        /// <summary>
        /// The commands to show; <paramref name="isReadOnly"/> leaves out those that change the item.
        /// </summary>
        List<ContextMenuCommandItem> GetPermanentMenuItems(bool isReadOnly);
    }
}
