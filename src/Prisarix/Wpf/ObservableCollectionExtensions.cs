using System;
using System.Collections.ObjectModel;

namespace Prisarix.Wpf
{
    /// <summary>
    /// Helpers of observable collections.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Puts <paramref name="item"/> at <paramref name="index"/>, unless the collection already
        /// holds an element that <paramref name="contains"/> matches: that element is moved to the
        /// index instead. The index is kept within the collection.
        /// </summary>
        /// <returns>True when <paramref name="item"/> was inserted, false when an element was moved.</returns>
        public static bool InsertOrMoveIfContains<T>(this ObservableCollection<T> collection, int index, T item, Func<T, bool> contains)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            for (var i = 0; i < collection.Count; i++)
            {
                if (contains(collection[i]))
                {
                    var target = Math.Max(0, Math.Min(index, collection.Count - 1));
                    if (target != i)
                    {
                        collection.Move(i, target);
                    }

                    return false;
                }
            }

            collection.Insert(Math.Max(0, Math.Min(index, collection.Count)), item);
            return true;
        }
    }
}
