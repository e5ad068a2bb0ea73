using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Collections.WriteProtected.Constant.Dictionary
{
    /// <summary>
    /// A dictionary whose entries never change once it is made.
    /// </summary>
    public sealed class ConstantDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _entries;

        private ConstantDictionary(Dictionary<TKey, TValue> entries)
        {
            _entries = entries;
        }

        /// <summary>
        /// The dictionary with no entries.
        /// </summary>
        public static ConstantDictionary<TKey, TValue> Empty { get; } = new ConstantDictionary<TKey, TValue>(new Dictionary<TKey, TValue>());

        /// <summary>
        /// Whether the dictionary has its entries' storage; always true for a dictionary made through the
        /// factories, kept for callers that check it before use.
        /// </summary>
        public bool IsValid => _entries != null;

        /// <summary>
        /// Whether the dictionary has no entries.
        /// </summary>
        public bool IsEmpty => _entries.Count == 0;

        /// <inheritdoc/>
        public int Count => _entries.Count;

        /// <inheritdoc/>
        public TValue this[TKey key] => _entries[key];

        /// <inheritdoc/>
        public IEnumerable<TKey> Keys => _entries.Keys;

        /// <inheritdoc/>
        public IEnumerable<TValue> Values => _entries.Values;

        /// <inheritdoc/>
        public bool ContainsKey(TKey key) => _entries.ContainsKey(key);

        /// <inheritdoc/>
        public bool TryGetValue(TKey key, out TValue value) => _entries.TryGetValue(key, out value);

        /// <summary>
        /// Enumerates the entries without allocating.
        /// </summary>
        public Dictionary<TKey, TValue>.Enumerator GetEnumerator() => _entries.GetEnumerator();

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal static ConstantDictionary<TKey, TValue> Wrap(Dictionary<TKey, TValue> entries) => new ConstantDictionary<TKey, TValue>(entries);

        /// <summary>
        /// Collects the entries of a constant dictionary.
        /// </summary>
        public sealed class Builder : IReadOnlyDictionary<TKey, TValue>
        {
            private Dictionary<TKey, TValue> _entries;
            private readonly IEqualityComparer<TKey> _comparer;

            internal Builder(int capacity, IEqualityComparer<TKey> comparer)
            {
                _comparer = comparer;
                _entries = new Dictionary<TKey, TValue>(capacity, comparer);
            }

            /// <inheritdoc/>
            public int Count => _entries.Count;

            /// <summary>
            /// The value of <paramref name="key"/>; setting it adds or replaces the entry.
            /// </summary>
            public TValue this[TKey key]
            {
                get => _entries[key];
                set => _entries[key] = value;
            }

            /// <inheritdoc/>
            public IEnumerable<TKey> Keys => _entries.Keys;

            /// <inheritdoc/>
            public IEnumerable<TValue> Values => _entries.Values;

            /// <summary>
            /// Adds an entry; throws when the key is already there.
            /// </summary>
            public void Add(TKey key, TValue value) => _entries.Add(key, value);

            /// <summary>
            /// Adds an entry unless the key is already there.
            /// </summary>
            /// <returns>Whether the entry was added.</returns>
            public bool TryAdd(TKey key, TValue value)
            {
                if (_entries.ContainsKey(key))
                    return false;
                _entries.Add(key, value);
                return true;
            }

            /// <summary>
            /// Removes the entry of <paramref name="key"/>.
            /// </summary>
            public bool Remove(TKey key) => _entries.Remove(key);

            /// <inheritdoc/>
            public bool ContainsKey(TKey key) => _entries.ContainsKey(key);

            /// <inheritdoc/>
            public bool TryGetValue(TKey key, out TValue value) => _entries.TryGetValue(key, out value);

            /// <summary>
            /// Makes the constant dictionary of the entries collected and leaves the builder empty.
            /// </summary>
            public ConstantDictionary<TKey, TValue> MoveToConstant()
            {
                var entries = _entries;
                _entries = new Dictionary<TKey, TValue>(_comparer);
                return new ConstantDictionary<TKey, TValue>(entries);
            }

            /// <inheritdoc/>
            public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _entries.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }

    /// <summary>
    /// Makes constant dictionaries.
    /// </summary>
    public static class ConstantDictionary
    {
        /// <summary>
        /// Makes the dictionary of the entries given; throws when a key comes twice.
        /// </summary>
        public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>(params (TKey Key, TValue Value)[] entries)
        {
            var dictionary = new Dictionary<TKey, TValue>(entries.Length);
            foreach (var (key, value) in entries)
                dictionary.Add(key, value);
            return ConstantDictionary<TKey, TValue>.Wrap(dictionary);
        }

        /// <summary>
        /// Makes a builder that has room for <paramref name="capacity"/> entries.
        /// </summary>
        public static ConstantDictionary<TKey, TValue>.Builder CreateBuilder<TKey, TValue>(int capacity = 0, IEqualityComparer<TKey> comparer = null) =>
            new ConstantDictionary<TKey, TValue>.Builder(capacity, comparer);

        /// <summary>
        /// Makes the constant dictionary of the pairs of a sequence; throws when a key comes twice.
        /// </summary>
        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> entries)
        {
            if (entries == null)
                throw new ArgumentNullException(nameof(entries));
            var dictionary = new Dictionary<TKey, TValue>();
            foreach (var entry in entries)
                dictionary.Add(entry.Key, entry.Value);
            return ConstantDictionary<TKey, TValue>.Wrap(dictionary);
        }

        /// <summary>
        /// Makes the constant dictionary of a sequence's items, keyed and valued by the selectors.
        /// </summary>
        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
            this IEnumerable<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return ConstantDictionary<TKey, TValue>.Wrap(items.ToDictionary(keySelector, valueSelector));
        }
    }
}
