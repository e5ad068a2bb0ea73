/*
 * Combines several IPredicateFilter<T> filters into one. Its Filter returns true, meaning the item
 * is excluded, as soon as any inner filter returns true, and returns false only when every inner
 * filter lets the item through. Reset and IsUseWeakFilters are forwarded to all inner filters, and
 * the weak filters' display strings are joined into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Prisarix.Data
{
    /// <inheritdoc />
    public sealed class MultiPredicateFilter<T> : IPredicateFilter<T>
    {
        public MultiPredicateFilter()
        {
            MultiFilter = new List<IPredicateFilter<T>>();
            // Check returns true when the item passes every filter, so Filter negates it. Example:
            // inner results false and then true give Check false and Filter true.
            Filter = filter => !Check(filter);
        }

        public MultiPredicateFilter(List<IPredicateFilter<T>> multiFilter)
        {
            MultiFilter = multiFilter;
            Filter = filter => !Check(filter);
        }

        public List<IPredicateFilter<T>> MultiFilter { get; }

        /// <inheritdoc />
        public Predicate<T> Filter { get; }

        public void Reset()
        {
            foreach (var filter in MultiFilter)
            {
                filter.Reset();
            }
        }

        /// <inheritdoc />
        public bool HasWeakFilters => MultiFilter.Any(filter => filter.HasWeakFilters);

        /// <inheritdoc />
        public bool IsUseWeakFilters
        {
            // Read from the first inner filter only, since the setter gives every inner filter the
            // same value. An empty list reads false.
            get => MultiFilter.Count != 0 && MultiFilter.First().IsUseWeakFilters;
            set
            {
                foreach (var filter in MultiFilter)
                {
                    filter.IsUseWeakFilters = value;
                }
            }
        }

        /// <inheritdoc />
        public string WeakFiltersString
        {
            get
            {
                var sb = new StringBuilder();
                // Only weak filters contribute, and ", " is added after each one except the list's
                // last element.
                foreach (var filter in MultiFilter)
                {
                    if (!filter.HasWeakFilters)
                    {
                        continue;
                    }

                    sb.Append(filter.WeakFiltersString);
                    if (filter != MultiFilter.Last())
                    {
                        sb.Append(", ");
                    }
                }

                return sb.ToString();
            }
        }

        public object FirstFilteredItem { get; private set; }

        private bool Check(T obj)
        {
            foreach (var predicateFilter in MultiFilter)
            {
                var res = predicateFilter.Filter(obj);
                if (!res)
                {
                    continue;
                }

                return false;
            }

            // Records the first item that passed all filters and is an IDataObject; later passing
            // items leave it unchanged.
            FirstFilteredItem ??= (obj as IDataObject);
            return true;
        }
    }
}
