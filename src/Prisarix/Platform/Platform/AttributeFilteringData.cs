/*
 * Indexes a list of types by attribute. An attribute class in the same list that is marked with
 * DependencyTypeAttribute becomes a key. Every type in the list carrying that attribute is stored
 * under the key, in input order. The index is built once in the constructor. Lookups return the
 * stored list, or an empty sequence for an unknown attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    public sealed class AttributeFilteringData : IAttributeFilteringData
    {
        public AttributeFilteringData(IReadOnlyCollection<Type> types)
        {
            DepAttrToTypesDictionary = BuildAttributeToTypeCache(types);
        }

        private IReadOnlyDictionary<Type, List<Type>> DepAttrToTypesDictionary { get; }

        private static Dictionary<Type, List<Type>> BuildAttributeToTypeCache(IReadOnlyCollection<Type> types)
        {
            // Attribute classes that are not in the input list are never keys, even if types carry
            // them.
            var attributeTypesWithDependencyTypes =
                types.Where(type => type.GetCustomAttribute(typeof(DependencyTypeAttribute)) != null)
                     .ToList();

            var attributeToTypeCache = new Dictionary<Type, List<Type>>();
            // Checks every type against every key attribute. A type with several key attributes
            // lands in several lists.
            foreach (var type in types)
            {
                foreach (var attributeTypeWithDependencyType in attributeTypesWithDependencyTypes)
                {
                    // GetCustomAttribute throws AmbiguousMatchException if a type carries more
                    // than one instance of the same attribute.
                    var customAttribute = type.GetCustomAttribute(attributeTypeWithDependencyType);
                    if (customAttribute == null)
                        continue;

                    if (!attributeToTypeCache.TryGetValue(attributeTypeWithDependencyType, out var filteredByAttributeTypes))
                    {
                        filteredByAttributeTypes = new List<Type>();
                        attributeToTypeCache.Add(attributeTypeWithDependencyType, filteredByAttributeTypes);
                    }

                    filteredByAttributeTypes.Add(type);
                }
            }

            return attributeToTypeCache;
        }

        public IEnumerable<Type> GetTypesWithAttribute(Type attributeType)
        {
            // Hands out the cached list itself, not a copy.
            if (DepAttrToTypesDictionary.TryGetValue(attributeType, out var types))
                return types;

            return Enumerable.Empty<Type>();
        }
    }
}
