using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// An item that always adds its own commands to the tool strip of the structure viewer that
    /// shows it (beside the commands of the selected node).
    /// </summary>
    public interface IItemPermanentMenuItems
    {
        /// <summary>
        /// The item's permanent commands; a read-only viewer asks with <paramref name="isReadOnly"/> set.
        /// </summary>
        List<ContextMenuCommandItem> GetPermanentMenuItems(bool isReadOnly);
    }
}
