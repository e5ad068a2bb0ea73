using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Prisarix.Collections.WriteProtected.Constant.List
{
    /// <summary>
    /// A list whose items never change once it is made.
    /// </summary>
    public sealed class ConstantList<T> : ReadOnlyList<T>
    {
        private readonly ImmutableArray<T> _items;

        internal ConstantList(ImmutableArray<T> items)
            : base(items)
        {
            _items = items;
        }

        /// <summary>
        /// The list with no items.
        /// </summary>
        public static ConstantList<T> Empty { get; } = new ConstantList<T>(ImmutableArray<T>.Empty);

        /// <summary>
        /// Makes the constant list of a list's items as they are now; the list's later changes do not show.
        /// </summary>
        public static implicit operator ConstantList<T>(List<T> list) => list == null ? null : list.ToConstantList();

        /// <summary>
        /// Whether the list holds an initialized array of items.
        /// </summary>
        public bool IsValid => !_items.IsDefault;

        /// <summary>
        /// Whether the list holds an initialized array with at least one item.
        /// </summary>
        public bool IsValidAndNotEmpty => !_items.IsDefaultOrEmpty;

        /// <summary>
        /// Gives the items as an immutable array.
        /// </summary>
        public ImmutableArray<T> AsImmutableArray() => _items;

        /// <summary>
        /// Makes the constant list of each item's projection, in the same order.
        /// </summary>
        public ConstantList<TResult> Select<TResult>(Func<T, TResult> selector)
        {
            if (selector == null)
                throw new ArgumentNullException(nameof(selector));

            var builder = ImmutableArray.CreateBuilder<TResult>(_items.Length);
            foreach (var item in _items)
                builder.Add(selector(item));
            return new ConstantList<TResult>(builder.MoveToImmutable());
        }

        /// <summary>
        /// Enumerates the items without allocating.
        /// </summary>
        public new ImmutableArray<T>.Enumerator GetEnumerator() => _items.GetEnumerator();

        /// <summary>
        /// Collects the items of a constant list.
        /// </summary>
        public sealed class Builder : IReadOnlyList<T>
        {
            private readonly ImmutableArray<T>.Builder _items;

            internal Builder(int capacity)
            {
                _items = ImmutableArray.CreateBuilder<T>(capacity);
            }

            /// <inheritdoc/>
            public int Count => _items.Count;

            /// <summary>
            /// The item at <paramref name="index"/>.
            /// </summary>
            public T this[int index]
            {
                get => _items[index];
                set => _items[index] = value;
            }

            /// <summary>
            /// Adds an item at the end.
            /// </summary>
            public void Add(T item) => _items.Add(item);

            /// <summary>
            /// Adds the items at the end.
            /// </summary>
            public void AddRange(IEnumerable<T> items) => _items.AddRange(items);

            /// <summary>
            /// Removes every item.
            /// </summary>
            public void Clear() => _items.Clear();

            /// <summary>
            /// Makes the constant list of the items collected and leaves the builder empty.
            /// </summary>
            public ConstantList<T> MoveToConstant()
            {
                if (_items.Capacity == _items.Count)
                    return new ConstantList<T>(_items.MoveToImmutable());

                var items = _items.ToImmutable();
                _items.Clear();
                return new ConstantList<T>(items);
            }

            /// <inheritdoc/>
            public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }

    /// <summary>
    /// Makes constant lists.
    /// </summary>
    public static class ConstantList
    {
        /// <summary>
        /// Makes the list of the items given.
        /// </summary>
        public static ConstantList<T> Create<T>(params T[] items) =>
            new ConstantList<T>(ImmutableArray.Create(items));

        /// <summary>
        /// Makes a builder that has room for <paramref name="capacity"/> items.
        /// </summary>
        public static ConstantList<T>.Builder CreateBuilder<T>(int capacity = 8) => new ConstantList<T>.Builder(capacity);

        /// <summary>
        /// Makes the constant list of the items of a sequence.
        /// </summary>
        public static ConstantList<T> ToConstantList<T>(this IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return new ConstantList<T>(items.ToImmutableArray());
        }
    }
}
