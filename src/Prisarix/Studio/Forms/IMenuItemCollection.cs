using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// The items of a menu.
    /// </summary>
    public interface IMenuItemCollection : IItemCollection<IMenuItem>
    {
    }
}
