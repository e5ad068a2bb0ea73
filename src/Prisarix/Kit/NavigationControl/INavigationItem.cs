/*
 * Declares a navigation entry: editable text plus a folder that is itself an entry.
 */
namespace Prisarix.Kit.NavigationControl
{
    public interface INavigationItem
    {
        string Text { get; set; }
        INavigationItem Folder { get; set; }
    }
}
