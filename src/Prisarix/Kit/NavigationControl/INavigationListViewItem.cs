/*
 * Extends a navigation entry with a notifying collection of child entries.
 */
using Prisarix.Kit.NavigationControl;

namespace Prisarix.Kit.NavigationControl
{
    public interface INavigationListViewItem : INavigationItem
    {
        INavigationCollection<INavigationItem> Children { get; }
    }
}
