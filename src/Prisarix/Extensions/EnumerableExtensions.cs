using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Operations on sequences and collections.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs <paramref name="action"/> on each item in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// The items that are not null.
        /// </summary>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> items)
            where T : class
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return items.Where(item => item != null);
        }

        /// <summary>
        /// The results of <paramref name="selector"/> on the items, less the null ones.
        /// </summary>
        public static IEnumerable<TResult> SelectNotNull<TSource, TResult>(this IEnumerable<TSource> items, Func<TSource, TResult> selector)
            where TResult : class
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (selector == null)
                throw new ArgumentNullException(nameof(selector));
            return items.Select(selector).Where(result => result != null);
        }

        /// <summary>
        /// The items that satisfy <paramref name="predicate"/>, in order, as a new list.
        /// </summary>
        public static List<T> WhereAsList<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));
            return items.Where(predicate).ToList();
        }

        /// <summary>
        /// The first item with the greatest <paramref name="key"/>; the default of <typeparamref name="T"/> when
        /// there are no items.
        /// </summary>
        public static T GetMax<T>(this IEnumerable<T> items, Func<T, double> key)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            var result = default(T);
            var max = double.NegativeInfinity;
            var found = false;
            foreach (var item in items)
            {
                var value = key(item);
                if (!found || value > max)
                {
                    result = item;
                    max = value;
                    found = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Whether the collection has no items.
        /// </summary>
        public static bool IsEmpty<T>(this IReadOnlyCollection<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return items.Count == 0;
        }

        /// <summary>
        /// Adds the items to the collection in order.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            foreach (var item in items)
                collection.Add(item);
        }

        /// <summary>
        /// Removes each of the items from the collection (its first occurrence); items the
        /// collection does not hold are skipped.
        /// </summary>
        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            foreach (var item in items.ToList())
                collection.Remove(item);
        }

        /// <summary>
        /// The items ordered so that each comes after the items it depends on; among items that do not depend on
        /// each other the order of <paramref name="items"/> is kept as far as possible.
        /// </summary>
        /// <param name="items">The items to order.</param>
        /// <param name="dependencies">The items that an item depends on.</param>
        /// <param name="throwOnCycle">Whether a cycle of dependencies throws; when not, the items of a cycle
        /// still come out, in the order the search meets them.</param>
        /// <exception cref="InvalidOperationException">The dependencies form a cycle and <paramref name="throwOnCycle"/> is true.</exception>
        public static IEnumerable<T> TopologicalSort<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> dependencies, bool throwOnCycle = true)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (dependencies == null)
                throw new ArgumentNullException(nameof(dependencies));

            var sorted = new List<T>();
            // false while an item's dependencies are being visited, true once it is placed.
            var states = new Dictionary<T, bool>();

            void Visit(T item)
            {
                if (states.TryGetValue(item, out var placed))
                {
                    if (!placed && throwOnCycle)
                        throw new InvalidOperationException($"The dependencies form a cycle through '{item}'.");
                    return;
                }

                states.Add(item, false);
                foreach (var dependency in dependencies(item) ?? Enumerable.Empty<T>())
                    Visit(dependency);
                states[item] = true;
                sorted.Add(item);
            }

            foreach (var item in items)
                Visit(item);
            return sorted;
        }

        /// <summary>
        /// Whether the sequences hold equal items in the same order; two nulls are equal.
        /// </summary>
        public static bool EqualsCollection(this IEnumerable items, IEnumerable other)
        {
            if (ReferenceEquals(items, other))
                return true;
            if (items == null || other == null)
                return false;
            return items.Cast<object>().SequenceEqual(other.Cast<object>());
        }

        /// <summary>
        /// Whether the sequence has no items.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            return !items.Any();
        }

        /// <summary>
        /// The item whose key is the least (the first of equal ones); throws on an empty sequence.
        /// </summary>
        public static T ElementWithMin<T>(this IEnumerable<T> items, Func<T, double> key)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            using (var enumerator = items.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new InvalidOperationException("The sequence has no items.");
                var least = enumerator.Current;
                var leastKey = key(least);
                while (enumerator.MoveNext())
                {
                    var itemKey = key(enumerator.Current);
                    if (itemKey < leastKey)
                    {
                        least = enumerator.Current;
                        leastKey = itemKey;
                    }
                }
                return least;
            }
        }

        /// <summary>
        /// Keeps each item that equals no item kept before it, in order. The test need not be an
        /// equivalence (e.g. points closer than a tolerance), so every kept item is compared.
        /// </summary>
        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> items, Func<T, T, bool> equals)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            if (equals == null) throw new ArgumentNullException(nameof(equals));
            var kept = new List<T>();
            foreach (var item in items)
            {
                if (!kept.Any(k => equals(k, item)))
                    kept.Add(item);
            }
            return kept;
        }
    }
}
