/*
 * Declares three small capability contracts: two read-only expansion flags and a typed child
 * lookup.
 */
namespace Prisarix.Kit.ItemComposite
{
    public interface IChildrenExpander
    {
        bool ShouldExpandChildren { get; }
    }

    public interface IExpandableByParent
    {
        bool MustBeExpanded { get; }
    }

    public interface IGetChildProvider
    {
        T GetChild<T>() where T : class;
    }
}
