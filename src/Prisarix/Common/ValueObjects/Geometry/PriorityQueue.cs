using JetBrains.Annotations;
using Prisarix.Common.Guard;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Common.ValueObjects.Geometry
{
    /// <summary>
    /// Priority queue based on a list sorted by priority
    /// </summary>
    /// <typeparam name="TItem">Type of elements to store in the queue</typeparam>
    sealed class PriorityQueue<TItem>
    {
        /// <summary>
        /// Comparer of items by priority
        /// </summary>
        static readonly ItemPriorityComparer Comparer = new ItemPriorityComparer();

        /// <summary>
        /// Queue of elements
        /// </summary>
        readonly List<ItemPriority> _queue;

        /// <summary>
        /// Initializes an empty queue with an initial capacity
        /// </summary>
        /// <param name="capacity">Initial capacity</param>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="capacity"/> is negative</exception>
        internal PriorityQueue(int capacity = 0)
        {
            // A negative capacity is rejected here rather than left to the List constructor, so
            // the guard's exception is what callers see.
            Argument.Negative(capacity);

            // The list is kept sorted by ascending priority at all times, so the highest priority
            // always sits at the last index.
            _queue = new List<ItemPriority>(capacity);
        }

        /// <summary>
        /// Number of elements in the queue
        /// </summary>
        internal int Count => _queue.Count;

        /// <summary>
        /// Removes all elements from the queue
        /// </summary>
        internal void Clear() => _queue.Clear();

        /// <summary>
        /// Enqueues an item with a priority
        /// </summary>
        /// <param name="item">Item to enqueue</param>
        /// <param name="priority">Priority of an item</param>
        internal void Enqueue(TItem item, double priority)
        {
            // Pairing the item with its priority lets the comparer order entries by priority
            // alone, so TItem needs no ordering of its own.
            var itemWithPriority = new ItemPriority(item, priority);
            // Binary search keeps each insertion lookup at O(log n); the insert itself still
            // shifts later entries, so enqueueing is O(n) overall.
            var index = FindInsertionIndex(in itemWithPriority);
            // An index equal to Count means the new priority is not below any stored one, so it is
            // appended at the end without shifting.
            if (index >= _queue.Count)
            {
                _queue.Add(itemWithPriority);
            }
            else
            {
                // With equal priorities the binary search may return any matching index, so the
                // order among items of the same priority is not guaranteed.
                _queue.Insert(index, itemWithPriority);
            }
        }

        /// <summary>
        /// Dequeues an item with the highest priority out of the queue
        /// </summary>
        /// <returns>An item with the highest priority</returns>
        /// <exception cref="InvalidOperationException">The queue is empty</exception>
        internal TItem Dequeue() => _queue.Pop().Item;

        /// <summary>
        /// Retrieves items in ascending order of priority
        /// </summary>
        /// <returns>An enumerable of items sorted by ascending priority</returns>
        internal IEnumerable<TItem> GetOrderedItems() => _queue.Select(t => t.Item);

        /// <summary>
        /// Retrieves the maximum priority in the queue
        /// </summary>
        /// <returns>Maximum priority in the queue</returns>
        internal double GetHighestPriority()
        {
            // An empty queue is rejected here before the last element is read, instead of failing
            // on the index.
            Field.IsNullOrEmpty(_queue);
            // The sorted order puts the maximum last; with priorities 1, 3, 7 this returns 7.
            return _queue[^1].Priority;
        }

        /// <summary>
        /// Finds an index for an item to be placed at in order of priority
        /// </summary>
        /// <param name="item">Item to determine index for</param>
        /// <returns>Index for <paramref name="item"/></returns>
        private int FindInsertionIndex(in ItemPriority item)
        {
            // A negative result is the bitwise complement of the first larger element's index; for
            // example -3 becomes index 2.
            var foundIndex = _queue.BinarySearch(item, Comparer);
            // Both the match index and the complemented index keep the ascending order intact when
            // the item is inserted there.
            return foundIndex >= 0 ? foundIndex : ~foundIndex;
        }

        /// <summary>
        /// A struct which manages an item and its priority
        /// </summary>
        /// <param name="Item">An item</param>
        /// <param name="Priority">Its priority</param>
        readonly record struct ItemPriority(TItem Item, double Priority);

        /// <summary>
        /// A comparer for <see cref="ItemPriority"/>
        /// </summary>
        sealed class ItemPriorityComparer : IComparer<ItemPriority>
        {
            /// <summary>
            /// Comparison uses double.CompareTo, which sorts NaN below every other value, so a NaN
            /// priority goes to the front and is dequeued last.
            /// </summary>
            public int Compare(ItemPriority x, ItemPriority y) => x.Priority.CompareTo(y.Priority);
        }
    }
}
