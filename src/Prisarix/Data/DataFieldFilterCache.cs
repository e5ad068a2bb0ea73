/*
 * Keeps a process-wide map from a type to its registered field filters. Entries are added one
 * filter at a time, and a type's filters are read back as a list.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Data
{
    class DataFieldFilterCache
    {
        /// <summary>
        /// Static and shared by all callers, with no locking.
        /// </summary>
        private static readonly Dictionary<Type, FilterDataType> _filterTypes = new Dictionary<Type, FilterDataType>();

        private DataFieldFilterCache() { }

        internal static void AddFilterProp(Type type, DataFieldFilter fp)
        {
            // The first filter added for a type creates that type's entry.
            if (!_filterTypes.ContainsKey(type))
                _filterTypes.Add(type, new FilterDataType());

            _filterTypes[type].Add(fp);
        }

        internal static List<DataFieldFilter> GetFilterProps(Type type)
        {
            if (_filterTypes.TryGetValue(type, out var filterDT))
                return filterDT.GetFilterProperties();

            // An unknown type gets a new empty list, never null.
            return new List<DataFieldFilter>();
        }
    }
}
