/*
 * Declares a collection property that exposes the item type of its elements.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
    public interface IItemPropertyCollection
    {
        IItemType ReferenceType { get; }
    }
}
