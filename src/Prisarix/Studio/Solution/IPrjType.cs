/*
 * A project type that is both an item type and a composite, adding a settable small icon.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
	public interface IPrjType : IItemType, IItemComposite
    {
        System.Enum IconSmall { get; set; }
	}
}
