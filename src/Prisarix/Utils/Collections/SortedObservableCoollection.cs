using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Utils.Collections
{
    /// <summary>
    /// Observable collection that keeps its elements in the order of a comparison: an added or
    /// inserted element goes to its sorted place (after the elements equal to it), whatever index
    /// was asked for.
    /// </summary>
    /// <typeparam name="T">Element type.</typeparam>
    public class SortedObservableCoollection<T> : ObservableCollection<T>
    {
        private readonly Comparison<T> _comparison;

        /// <summary>
        /// Makes an empty collection sorted by <paramref name="comparison"/>.
        /// </summary>
        public SortedObservableCoollection(Comparison<T> comparison)
        {
            _comparison = comparison ?? throw new ArgumentNullException(nameof(comparison));
        }

        /// <summary>
        /// Makes a collection sorted by the default comparer of <typeparamref name="T"/>.
        /// </summary>
        public SortedObservableCoollection()
            : this(Comparer<T>.Default.Compare)
        {
        }

        /// <summary>
        /// Puts <paramref name="item"/> after the last element that does not sort after it.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(SortedIndex(item), item);
        }

        /// <summary>
        /// A replaced element is taken out and the new one put to its sorted place.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        private int SortedIndex(T item)
        {
            // Binary search for the first element that sorts after the item, so equal elements
            // keep the order they came in.
            var low = 0;
            var high = Count;
            while (low < high)
            {
                var middle = low + (high - low) / 2;
                if (_comparison(this[middle], item) <= 0)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle;
                }
            }

            return low;
        }
    }
}
