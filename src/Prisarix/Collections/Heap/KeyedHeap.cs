using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.Heap
{
    /// <summary>
    /// A binary heap of values, each with a key; its dominating value is the one whose key comes first
    /// in the heap's order (the least key for <see cref="MinHeap{T}"/>, the greatest for <see cref="MaxHeap{T}"/>).
    /// A heap made with a comparer (or filled through <see cref="Add(T)"/>) orders the values themselves
    /// instead of keys; one heap is used one way or the other. Enumerating it lists the values in no order.
    /// </summary>
    public abstract class KeyedHeap<T> : IEnumerable<T>
    {
        private readonly List<KeyValuePair<double, T>> _items = new List<KeyValuePair<double, T>>();

        private IComparer<T> _comparer;

        /// <summary>
        /// An empty heap ordered by keys.
        /// </summary>
        protected KeyedHeap()
        {
        }

        /// <summary>
        /// A heap of <paramref name="values"/> ordered by <paramref name="comparer"/> (the values' own order
        /// when null).
        /// </summary>
        protected KeyedHeap(IEnumerable<T> values, IComparer<T> comparer)
        {
            _comparer = comparer ?? Comparer<T>.Default;
            if (values == null)
                return;
            foreach (var value in values)
                Add(value);
        }

        /// <summary>
        /// How many values the heap holds.
        /// </summary>
        public int Size => _items.Count;

        /// <summary>
        /// How many values the heap holds.
        /// </summary>
        public int Count => _items.Count;

        /// <summary>
        /// Adds <paramref name="value"/>, ordered by the heap's comparer (the values' own order when the heap
        /// was made without one).
        /// </summary>
        public void Add(T value)
        {
            _comparer ??= Comparer<T>.Default;
            _items.Add(new KeyValuePair<double, T>(0, value));
            SiftUp(_items.Count - 1);
        }

        /// <summary>
        /// Whether the heap holds <paramref name="value"/>.
        /// </summary>
        public bool Contains(T value)
        {
            var comparer = EqualityComparer<T>.Default;
            foreach (var item in _items)
            {
                if (comparer.Equals(item.Value, value))
                    return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (var item in _items)
                yield return item.Value;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Adds <paramref name="value"/> with the key <paramref name="key"/>.
        /// </summary>
        public void Add(double key, T value)
        {
            _items.Add(new KeyValuePair<double, T>(key, value));
            SiftUp(_items.Count - 1);
        }

        /// <summary>
        /// The dominating value, left in the heap.
        /// </summary>
        /// <exception cref="InvalidOperationException">The heap is empty.</exception>
        public T GetDominating()
        {
            if (_items.Count == 0)
                throw new InvalidOperationException("The heap is empty.");
            return _items[0].Value;
        }

        /// <summary>
        /// Takes the dominating value out of the heap.
        /// </summary>
        /// <exception cref="InvalidOperationException">The heap is empty.</exception>
        public T ExtractDominating()
        {
            var dominating = GetDominating();
            var last = _items.Count - 1;
            _items[0] = _items[last];
            _items.RemoveAt(last);
            if (_items.Count > 0)
                SiftDown(0);
            return dominating;
        }

        /// <summary>
        /// Whether the key <paramref name="first"/> comes before <paramref name="second"/> in the heap's order.
        /// </summary>
        protected abstract bool Dominates(double first, double second);

        private bool Dominates(KeyValuePair<double, T> first, KeyValuePair<double, T> second)
        {
            if (_comparer == null)
                return Dominates(first.Key, second.Key);

            // The values' comparison stands for the keys: a negative result is a lesser key.
            return Dominates(_comparer.Compare(first.Value, second.Value), 0);
        }

        private void SiftUp(int index)
        {
            while (index > 0)
            {
                var parent = (index - 1) / 2;
                if (!Dominates(_items[index], _items[parent]))
                    return;
                Swap(index, parent);
                index = parent;
            }
        }

        private void SiftDown(int index)
        {
            while (true)
            {
                var left = 2 * index + 1;
                var right = left + 1;
                var best = index;
                if (left < _items.Count && Dominates(_items[left], _items[best]))
                    best = left;
                if (right < _items.Count && Dominates(_items[right], _items[best]))
                    best = right;
                if (best == index)
                    return;
                Swap(index, best);
                index = best;
            }
        }

        private void Swap(int first, int second)
        {
            var item = _items[first];
            _items[first] = _items[second];
            _items[second] = item;
        }
    }

    /// <summary>
    /// A heap whose dominating value has the least key.
    /// </summary>
    public sealed class MinHeap<T> : KeyedHeap<T>
    {
        /// <summary>
        /// An empty heap.
        /// </summary>
        public MinHeap()
        {
        }

        /// <summary>
        /// A heap of <paramref name="values"/> whose dominating value is the least by <paramref name="comparer"/>.
        /// </summary>
        public MinHeap(IEnumerable<T> values, IComparer<T> comparer = null)
            : base(values, comparer)
        {
        }

        /// <inheritdoc/>
        protected override bool Dominates(double first, double second) => first < second;
    }

    /// <summary>
    /// A heap whose dominating value has the greatest key.
    /// </summary>
    public sealed class MaxHeap<T> : KeyedHeap<T>
    {
        /// <summary>
        /// An empty heap.
        /// </summary>
        public MaxHeap()
        {
        }

        /// <summary>
        /// A heap of <paramref name="values"/> whose dominating value is the greatest by <paramref name="comparer"/>.
        /// </summary>
        public MaxHeap(IEnumerable<T> values, IComparer<T> comparer = null)
            : base(values, comparer)
        {
        }

        /// <inheritdoc/>
        protected override bool Dominates(double first, double second) => first > second;
    }
}
