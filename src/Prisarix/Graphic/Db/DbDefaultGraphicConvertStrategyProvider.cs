/*
 * Chooses the strategy that finds a default graphic row for a table. It uses a custom strategy
 * registered for the table's data type if there is one, and otherwise a
 * DbDefaultGraphicSetterStrategy built for that table. Custom strategies are found on the first
 * request by scanning data assemblies for DbDefaultGraphicStrategyAttribute. They are created once
 * and cached per data type, so later calls share those instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db;

public class DbDefaultGraphicConvertStrategyProvider: IDbDefaultGraphicConvertStrategyProvider
{
    #region Изменчивое состояние

    /// <summary>
    /// Null until the first lookup; afterwards it maps a data type to its strategy instance.
    /// </summary>
    private Dictionary<Type, IDefaultGraphicStrategy> _strategyDictionary;

    #endregion

    #region IDefaultGraphicConvertStrategyProvider

    public IDefaultGraphicStrategy GetGraphicStrategy(IDataTypedSource dataTable)
    {
        var dataType = dataTable.DataType.Type;

        // The fallback is built anew on every call, because it depends on the table passed in.
        return GetCustomStrategy(dataType) ?? new DbDefaultGraphicSetterStrategy(dataTable);
    }

    #endregion

    #region Private members

    private IDefaultGraphicStrategy GetCustomStrategy(Type dataType)
    {
        InitCustomStrategy();
        _strategyDictionary.TryGetValue(dataType, out var strategy);
        return strategy;
    }

    private void InitCustomStrategy()
    {
        if (_strategyDictionary is null)
        {
            ReflectAssemblies();
        }
    }

    private void ReflectAssemblies()
    {
        _strategyDictionary = new Dictionary<Type, IDefaultGraphicStrategy>();
        // Only assemblies marked with DataAssemblyAttribute are searched.
        var assemblies = PrisarixTypesProvider.GetAssemblies().Where(assembly => assembly.GetCustomAttribute<DataAssemblyAttribute>() is not null);
        var strategyTypes = new List<Type>();
        foreach (var assembly in assemblies)
        {
            strategyTypes.AddRange(assembly.GetTypes().Where(type => type.GetCustomAttributes<DbDefaultGraphicStrategyAttribute>().Any()));
        }

        foreach (var strategyType in strategyTypes)
        {
            foreach (var attribute in strategyType.GetCustomAttributes(typeof(DbDefaultGraphicStrategyAttribute), false).OfType<DbDefaultGraphicStrategyAttribute>())
            {
                foreach (var type in attribute.DbTypes)
                {
                    // If two strategy classes claim the same data type, the first one found keeps
                    // it and the later claim is ignored. A class listed for several types gets a
                    // separate instance per type.
                    if (!_strategyDictionary.ContainsKey(type))
                    {
                        // Needs a parameterless constructor. A type that is not an
                        // IDefaultGraphicStrategy is stored as null, so lookups for it fall back
                        // to the name-based strategy.
                        var graphixConverter = Activator.CreateInstance(strategyType) as IDefaultGraphicStrategy;
                        _strategyDictionary.Add(type, graphixConverter);
                    }
                }
            }
        }
    }

    #endregion
}
