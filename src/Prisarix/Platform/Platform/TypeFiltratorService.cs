/*
 * Filters a type list in two passes. First it instantiates each listed class marked
 * TypeFilterAttribute that implements ITypeFilter. Then it keeps only the types that every filter
 * accepts. The filter classes themselves are subject to the same check, and with no filters all
 * types are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Guard;

namespace Prisarix.Platform.Platform
{
    internal sealed class TypeFiltratorService
    {
        internal TypeFiltratorService(IReadOnlyList<Type> types)
        {
            ThrowIf.Argument.IsNull(types, nameof(types));
            Types = FilterTypes(types);
        }

        internal List<Type> Types { get; }

        private static List<Type> FilterTypes(IReadOnlyList<Type> types)
        {
            IReadOnlyList<ITypeFilter> filters = CollectFilters(types);

            // All stops at the first filter that rejects a type, so the filters that follow are
            // not asked about it.
            return types.Where(type => filters.All(f => f.Filter(type)))
                        .ToList();
        }

        private static IReadOnlyList<ITypeFilter> CollectFilters(IEnumerable<Type> types)
        {
            var filters = new List<ITypeFilter>();
            foreach (var type in types)
            {
                var attr = type.GetCustomAttribute<TypeFilterAttribute>();
                if (attr != null)
                {
                    // Filter classes need a public parameterless constructor. A marked class that
                    // does not implement ITypeFilter is ignored.
                    var filterType = Activator.CreateInstance(type) as ITypeFilter;
                    if (filterType != null)
                    {
                        filters.Add(filterType);
                    }
                }
            }

            return filters;
        }
    }
}
