/*
 * Maps object types to sync strategies. The constructor indexes each injected strategy by the type
 * named in its DbSyncStrategyAttribute and skips strategies that have no such attribute.
 * GetStrategy returns the exact match if there is one. Otherwise it returns a strategy whose key
 * type the requested type can be assigned to, or null if none matches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Utils;

namespace Prisarix.Platform.DbSyncronization
{
    [Component]
    public sealed class DbSyncStrategyManager : IDbSyncStrategyManager
    {
        private readonly Dictionary<Type, IDbItemSyncStrategy> _dictionary = new Dictionary<Type, IDbItemSyncStrategy>();

        public DbSyncStrategyManager(IReadOnlyList<IDbItemSyncStrategy> strategies)
        {
            foreach (IDbItemSyncStrategy strategy in strategies)
            {
                var attr = Attribute.GetCustomAttribute(strategy.GetType(), typeof(DbSyncStrategyAttribute)) as DbSyncStrategyAttribute;
                if (attr != null)
                {
                    // If two strategies name the same type, Dictionary.Add throws
                    // ArgumentException and construction fails.
                    _dictionary.Add(attr.StrategyType, strategy);
                }
            }
        }

        public IDbItemSyncStrategy GetStrategy(Type forObjectType)
        {
            if (_dictionary.ContainsKey(forObjectType))
            {
                return _dictionary[forObjectType];
            }

            // This fallback accepts base classes and interfaces. For example, if only a Base key
            // is registered, asking for a type derived from Base returns Base's strategy. When
            // several keys match, the result depends on the dictionary's enumeration order.
            foreach (KeyValuePair<Type, IDbItemSyncStrategy> kvp in _dictionary)
            {
                if (kvp.Key.IsAssignableFrom(forObjectType))
                {
                    return kvp.Value;
                }
            }

            return null;
        }
    }
}
