namespace Prisarix.Kit.NavigationControl
{
    /// <summary>
    /// Navigation folder whose content is shown as a tree rather than as a list.
    /// </summary>
    public interface INavigationTreeViewItem : INavigationItem
    {
    }
}
