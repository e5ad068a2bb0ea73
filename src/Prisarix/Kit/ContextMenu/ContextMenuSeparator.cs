/*
 * A context menu entry flagged as a separator, built with a fixed placeholder string.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.ContextMenu
{
    public sealed class ContextMenuSeparator : ContextMenuCommandItem
    {
        public ContextMenuSeparator() : base("_separator", null)
        {
            CommandType = ContextMenuCommandItemType.SeparatorItem;
        }
    }
}
