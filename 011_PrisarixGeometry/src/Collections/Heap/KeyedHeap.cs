using System;
using System.Collections.Generic;

namespace Prisarix.Collections.Heap
{
    /// <summary>
    /// A binary heap of values, each with a key; its dominating value is the one whose key comes first
    /// in the heap's order (the least key for <see cref="MinHeap{T}"/>, the greatest for <see cref="MaxHeap{T}"/>).
    /// </summary>
    public abstract class KeyedHeap<T>
    {
        private readonly List<KeyValuePair<double, T>> _items = new List<KeyValuePair<double, T>>();

        /// <summary>
        /// How many values the heap holds.
        /// </summary>
        public int Size => _items.Count;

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

        private void SiftUp(int index)
        {
            while (index > 0)
            {
                var parent = (index - 1) / 2;
                if (!Dominates(_items[index].Key, _items[parent].Key))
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
                if (left < _items.Count && Dominates(_items[left].Key, _items[best].Key))
                    best = left;
                if (right < _items.Count && Dominates(_items[right].Key, _items[best].Key))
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
        /// <inheritdoc/>
        protected override bool Dominates(double first, double second) => first < second;
    }

    /// <summary>
    /// A heap whose dominating value has the greatest key.
    /// </summary>
    public sealed class MaxHeap<T> : KeyedHeap<T>
    {
        /// <inheritdoc/>
        protected override bool Dominates(double first, double second) => first > second;
    }
}
