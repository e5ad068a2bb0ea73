/*
 * Builds two fixed maps, one from product types and one from product instance types, each to a
 * publisher instance. The types come from the provider, and the strategy type comes from the
 * EvosProduct or EvosProductInstance attribute on each type. Types without the attribute are
 * skipped. For each key, the publisher registered first stays.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Guard;
using Prisarix.Utils;
using System;
using System.Reflection;

namespace Prisarix.CAE.Db.Evos.Caches.Creation;

/// <summary>
/// <para type="description">Компонент. Генератор кэша данных для определения стратегии перемещения ЭВОС продукта</para>
/// </summary>
[Component]
internal sealed class EvosMoveStrategiesCacheBuilder : IEvosMoveStrategiesCacheBuilder
{
    private readonly IEvosProductTypesProvider _typesProvider;

    /// <summary>
    /// <para type="description">Конструктор</para>
    /// </summary>
    /// <param name="typesProvider">
    /// <para type="description">Компонент. Поставщик информации о типах продуктов ЭВОС</para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para type="description">'<paramref name="typesProvider"/>' is null</para>
    /// </exception>
    /// <seealso cref="IEvosProductTypesProvider"/>
    public EvosMoveStrategiesCacheBuilder(
        IEvosProductTypesProvider typesProvider)
    {
        // Checked here so that Build can use the provider without a null check.
        ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        _typesProvider = typesProvider;
    }

    /// <summary>
    /// <para type="description">Создание данных кэша</para>
    /// </summary>
    /// <returns>
    /// <para type="description"><see cref="EvosMoveStrategiesCacheData"/></para>
    /// </returns>
    /// <seealso cref="IEvosProductPublisher"/>
    /// <seealso cref="IEvosProductInstancePublisher"/>
    /// <seealso cref="EvosMoveStrategiesCacheBuilder"/>
    public EvosMoveStrategiesCacheData Build()
    {
        // Mutable builders are filled first and then frozen by MoveToConstant, so the returned
        // data cannot change afterwards.
        var productPublishers = ConstantDictionary.CreateBuilder<Type, IEvosProductPublisher>();
        var productInstancePublishers = ConstantDictionary.CreateBuilder<Type, IEvosProductInstancePublisher>();

        foreach (var productType in _typesProvider.ProductTypes)
        {
            RegisterType<EvosProductAttribute, IEvosProductPublisher>(productType, productPublishers);
        }

        foreach (var productInstanceType in _typesProvider.ProductInstanceTypes)
        {
            RegisterType<EvosProductInstanceAttribute, IEvosProductInstancePublisher>(productInstanceType, productInstancePublishers);
        }

        return new EvosMoveStrategiesCacheData
        (
            productPublishers.MoveToConstant(),
            productInstancePublishers.MoveToConstant()
        );
    }

    private static void RegisterType<TAttribute, TStrategy>(
        Type objectType,
        ConstantDictionary<Type, TStrategy>.Builder cache)
        where TAttribute : Attribute, IEvosMoveStrategyAttribute
        where TStrategy : class
    {
        // inherit is true, so a subclass picks up its base class's attribute. For example, every
        // type derived from DbAcadDbData gets the same publisher.
        var attr = objectType.GetCustomAttribute<TAttribute>(true);

        if (attr == null)
        {
            return;
        }

        var strategyType = attr.MoveStrategy;

        // An open generic strategy is closed over the annotated type: Foo<> on type X becomes
        // Foo<X>. A type that is already closed, such as
        // DbDefaultLinearEvosProductPublisher<object>, is used as it is.
        if (strategyType.IsGenericTypeDefinition)
        {
            strategyType = strategyType.MakeGenericType(objectType);
        }

        // This check stops the build with a clear message before Activator would fail on a missing
        // parameterless constructor.
        if (strategyType.GetConstructor(Type.EmptyTypes) == null)
        {
            ThrowHelper.ThrowInvalidOperationException($"Strategy '{strategyType.FullName}' must have parameterless constructor");
        }

        var strategy = (TStrategy) Activator.CreateInstance(strategyType)!;

        // CacheKeyType lets several types share one entry under a common key.
        var key = attr.CacheKeyType ?? objectType;

        // A duplicate key keeps the earlier publisher, so provider order decides which one wins.
        // The instance just created is then dropped.
        if (cache.ContainsKey(key))
        {
            return;
        }

        cache.Add(key, strategy);
    }
}
