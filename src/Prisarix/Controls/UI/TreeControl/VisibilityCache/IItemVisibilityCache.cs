/*
 * Groups three per-item predicate caches (visibility, filtered, show), with EnableCaching and
 * DisableCaching to switch caching on and off.
 */
namespace Prisarix.Controls.UI.TreeControl.VisibilityCache
{
    public interface IItemVisibilityCache
    {
        void EnableCaching();

        void DisableCaching();

        IItemPredicateCache VisibilityCache { get; }

        IItemPredicateCache FilteredCache { get; }

        IItemPredicateCache ShowCache { get; }
    }
}
