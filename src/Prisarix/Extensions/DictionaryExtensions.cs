using System;
using System.Collections.Generic;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Operations on dictionaries.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value of <paramref name="key"/>; when there is none, the one <paramref name="create"/> makes, added first.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (create == null)
                throw new ArgumentNullException(nameof(create));
            if (!dictionary.TryGetValue(key, out var value))
            {
                value = create();
                dictionary.Add(key, value);
            }

            return value;
        }

        /// <summary>
        /// The value of <paramref name="key"/>; when there is none, the one <paramref name="create"/> makes from the key, added first.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            if (create == null)
                throw new ArgumentNullException(nameof(create));
            return dictionary.GetOrAdd(key, () => create(key));
        }

        /// <summary>
        /// The value of <paramref name="key"/>; when there is none, <paramref name="value"/>, added first.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            return dictionary.GetOrAdd(key, () => value);
        }

        /// <summary>
        /// Adds <paramref name="key"/> with <paramref name="value"/> when the dictionary has no such key; true when added.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (dictionary.ContainsKey(key))
                return false;
            dictionary.Add(key, value);
            return true;
        }

        /// <summary>
        /// The value of <paramref name="key"/>, or null when the dictionary has none.
        /// </summary>
        public static TValue GetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : class
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            return dictionary.TryGetValue(key, out var value) ? value : null;
        }
    }
}
