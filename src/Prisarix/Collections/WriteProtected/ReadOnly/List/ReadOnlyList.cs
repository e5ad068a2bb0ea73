using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.WriteProtected.ReadOnly.List
{
    /// <summary>
    /// A list that can be read and not written through this object; the items it shows may belong to a list
    /// that its owner changes.
    /// </summary>
    public class ReadOnlyList<T> : IReadOnlyList<T>
    {
        private readonly IReadOnlyList<T> _items;

        /// <summary>
        /// Shows the items of <paramref name="items"/>.
        /// </summary>
        public ReadOnlyList(IReadOnlyList<T> items)
        {
            _items = items ?? throw new ArgumentNullException(nameof(items));
        }

        /// <summary>
        /// Whether the list has its items' storage; always true for a list made through a constructor,
        /// kept for callers that check it before use.
        /// </summary>
        public bool IsValid => _items != null;

        /// <summary>
        /// Whether the list has no items.
        /// </summary>
        public bool IsEmpty => _items.Count == 0;

        /// <inheritdoc/>
        public int Count => _items.Count;

        /// <inheritdoc/>
        public T this[int index] => _items[index];

        /// <summary>
        /// Shows the items of a list read-only; the list's later changes show through.
        /// </summary>
        public static implicit operator ReadOnlyList<T>(List<T> list) => list == null ? null : new ReadOnlyList<T>(list);

        /// <summary>
        /// Gives this list as a read-only list (a constant list seen only as read-only).
        /// </summary>
        public ReadOnlyList<T> AsReadOnly() => this;

        /// <inheritdoc/>
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Makes read-only lists.
    /// </summary>
    public static class ReadOnlyList
    {
        /// <summary>
        /// Shows the items of <paramref name="items"/> read-only; a read-only list is given back as it is.
        /// </summary>
        public static ReadOnlyList<T> ToReadOnly<T>(this IReadOnlyList<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return items as ReadOnlyList<T> ?? new ReadOnlyList<T>(items);
        }
    }
}
