using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// An object that offers its own commands for the tree or tool bar that shows it as a
    /// container (for example "add group").
    /// </summary>
    public interface IContainerMenuItemsProvider
    {
        /// <summary>
        /// The commands to show, built anew on each call; empty when there are none.
        /// </summary>
        List<ContextMenuCommandItem> GetMenuItems();
    }
}
