using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// The controls that a composite control holds.
    /// </summary>
    public interface IControlCollection : IItemCollection<IControl>
    {
    }
}
