using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.WriteProtected.Constant.Set
{
    /// <summary>
    /// A set whose items never change once it is made.
    /// </summary>
    public sealed class ConstantSet<T> : IReadOnlyCollection<T>
    {
        private readonly HashSet<T> _items;

        internal ConstantSet(HashSet<T> items)
        {
            _items = items;
        }

        /// <summary>
        /// The set with no items.
        /// </summary>
        public static ConstantSet<T> Empty { get; } = new ConstantSet<T>(new HashSet<T>());

        /// <summary>
        /// Whether the set has its items' storage; always true for a set made through the factories,
        /// kept for callers that check it before use.
        /// </summary>
        public bool IsValid => _items != null;

        /// <summary>
        /// Whether the set has no items.
        /// </summary>
        public bool IsEmpty => _items.Count == 0;

        /// <inheritdoc/>
        public int Count => _items.Count;

        /// <summary>
        /// Whether the set holds <paramref name="item"/>.
        /// </summary>
        public bool Contains(T item) => _items.Contains(item);

        /// <summary>
        /// Enumerates the items without allocating.
        /// </summary>
        public HashSet<T>.Enumerator GetEnumerator() => _items.GetEnumerator();

        IEnumerator<T> IEnumerable<T>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Makes constant sets.
    /// </summary>
    public static class ConstantSet
    {
        /// <summary>
        /// Makes the set of the items given.
        /// </summary>
        public static ConstantSet<T> Create<T>(params T[] items) => new ConstantSet<T>(new HashSet<T>(items));

        /// <summary>
        /// Makes the constant set of the items of a sequence.
        /// </summary>
        public static ConstantSet<T> ToConstantSet<T>(this IEnumerable<T> items, IEqualityComparer<T> comparer = null)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return new ConstantSet<T>(new HashSet<T>(items, comparer));
        }
    }
}
