/*
 * Picks column import strategies by the column's data type. StrategiesResolverCreator keeps one
 * StrategiesTypesResolver<T> per column type, built by reflection on first request. Each
 * resolver's constructor scans loaded types marked with ExcelImportStrategyAttribute, closes
 * generic ones over T and indexes them by type name, so stored strategy ids can be mapped back to
 * types. The resolver also builds the candidate list for a column, picks a default strategy, and
 * uses a CustomExcelImportStrategyAttribute declared on a class type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Extensions;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies
{
    internal static class StrategiesResolverCreator
    {
        /// <summary>
        /// Keyed by column type; an entry is added on first request and never removed here, so each
        /// type's attribute scan runs once.
        /// </summary>
        private static readonly Dictionary<Type, IStrategiesTypesResolver> ResolversCash = new Dictionary<Type, IStrategiesTypesResolver>();
        public static IStrategiesTypesResolver? GetStrategiesResolver(Type columnType)
        {
            // Null types yield null, and so do types with no FullName, such as generic type
            // parameters.
            if (columnType == null || string.IsNullOrEmpty(columnType.FullName))
            {
                return null;
            }

            if (ResolversCash.TryGetValue(columnType, out IStrategiesTypesResolver? resolver))
            {
                return resolver;
            }


            // Closes the open resolver over the column type, so an int column gets
            // StrategiesTypesResolver<int>.
            resolver = (IStrategiesTypesResolver)Activator.CreateInstance(typeof(StrategiesTypesResolver<>).MakeGenericType(columnType))!;
            ResolversCash.Add(columnType, resolver);
            return resolver;
        }
    }

    internal sealed class StrategiesTypesResolver<T> : IStrategiesTypesResolver
    {
        private readonly Dictionary<string, Type> _strategiesTypesCach = new Dictionary<string, Type>();

        public StrategiesTypesResolver()
        {
            // Keys are Type.Name, which for a closed generic type is the simple name with its
            // arity suffix, such as Name`1, so the type argument is not part of the key. Two
            // strategy types with the same simple name make Add throw ArgumentException.
            foreach (var type in AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(ExcelImportStrategyAttribute)))
            {
                if (type.IsGenericType)
                {
                    var resultType = type.MakeGenericType(typeof(T));
                    _strategiesTypesCach.Add(resultType.Name, resultType);
                }
                else
                {
                    _strategiesTypesCach.Add(type.Name, type);
                }
            }
        }

        /// <summary>
        /// Candidate order follows these checks. A string column gets DefaultImportStrategy,
        /// DefaultPrimitiveValueStrategy&lt;T&gt; and StringCopyReplaceStrategy. A bool column gets
        /// BoolImportStrategy followed by the two default strategies. An enum column gets only
        /// EnumImportStrategy&lt;T&gt;. Any other class gets CreateIfNotExistImportStrategy, plus
        /// its custom strategy if one is declared.
        /// </summary>
        public List<IColumnImportStrategy> GetColumnStrategiesByType(ColumnDataFieldImportProfile column, ImportProfileBase importProfileBase)
        {
            List<IColumnImportStrategy> strategies = new();
            var columnType = column.DataType;
            if (columnType.IsEnum)
            {
                strategies.Add(new EnumImportStrategy<T>());
            }

            if (columnType == typeof(bool))
            {
                strategies.Add(new BoolImportStrategy());
            }

            if (columnType.IsClass && columnType != typeof(string))
            {
                strategies.Add(new CreateIfNotExistImportStrategy());
                var customStrategyForType = GetStrategyForType(columnType);
                if (customStrategyForType != null)
                {
                    strategies.Add(customStrategyForType);
                }
            }

            if (!columnType.IsEnum && (!columnType.IsClass || columnType == typeof(string)))
            {
                strategies.Add(new DefaultImportStrategy());
                strategies.Add(new DefaultPrimitiveValueStrategy<T>());
            }

            if (columnType == typeof(string))
            {
                strategies.Add(new StringCopyReplaceStrategy());
            }

            // Every candidate is initialised with the column and profile before the list is
            // returned.
            strategies.ForEach(strategy => strategy.InitializeStrategy(column, importProfileBase));
            return strategies;
        }

        /// <summary>
        /// Uses the same precedence to return a single strategy. Enums and bools get their own
        /// strategies, and a class gets its custom strategy before falling back to
        /// create-if-not-exist. Everything else, string included, gets DefaultImportStrategy.
        /// </summary>
        public IColumnImportStrategy GetDefaultColumnStrategyByType(ColumnDataFieldImportProfile column, ImportProfileBase importProfileBase)
        {
            var columnType = column.DataType;
            if (columnType.IsEnum)
            {
                return new EnumImportStrategy<T>();
            }

            if (columnType == typeof(bool))
            {
                return new BoolImportStrategy();
            }

            if (columnType.IsClass && columnType != typeof(string))
            {
                return GetStrategyForType(columnType) ?? new CreateIfNotExistImportStrategy();
            }

            return new DefaultImportStrategy();
        }


        /// <summary>
        /// Looks up the Type.Name key stored by the constructor; an unknown id returns null.
        /// </summary>
        public Type? GetStrategyTypeByName(string strategyId)
        {
            return _strategiesTypesCach.TryGetValue(strategyId, out Type? strategyType) ? strategyType : null;
        }

        /// <summary>
        /// Inherited attributes count, and the first one found is used. The as cast gives null when
        /// the named type does not implement IColumnImportStrategy. Activator needs a public
        /// parameterless constructor.
        /// </summary>
        public IColumnImportStrategy? GetStrategyForType(Type dbType)
        {
            var customStrategyAttr = dbType.GetCustomAttributes(typeof(CustomExcelImportStrategyAttribute), true).FirstOrDefault() as CustomExcelImportStrategyAttribute;
            if (customStrategyAttr == null)
            {
                return null;
            }

            return Activator.CreateInstance(customStrategyAttr.ExcelImportStrategy) as IColumnImportStrategy;
        }
    }
}
