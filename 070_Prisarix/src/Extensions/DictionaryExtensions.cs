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
    }
}
