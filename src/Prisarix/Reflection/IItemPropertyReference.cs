/*
 * Extends a property item with the item type it refers to.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	public interface IItemPropertyReference : IItemProperty
	{
        IItemType ReferenceType { get; }
	}
}
