/*
 * Declares a list of navigation items that raises change notifications and also accepts items in
 * bulk.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Prisarix.Kit.NavigationControl
{
    public interface INavigationCollection<T> : IList<T>,INotifyCollectionChanged
        where T : class,INavigationItem
    {
        void AddRange(IEnumerable<T> items);

    }
}
