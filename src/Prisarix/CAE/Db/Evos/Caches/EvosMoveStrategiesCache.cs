/*
 * Resolves the publisher for a runtime type from two dictionaries, one for products and one for
 * product instances. The dictionaries are built by the injected builder when the component
 * activates. Both public lookups share one resolution order: the exact type, then its generic type
 * definition, then its interfaces. A lookup made before Activate is stopped by the null guard on
 * the cache field.
 */
using System;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Caches.Creation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.Evos.Caches;

[Component]
internal sealed class EvosMoveStrategiesCache : CwComponent, IEvosMoveStrategiesCache
{
    private readonly IEvosMoveStrategiesCacheBuilder _cacheBuilder;

    /// <summary>
    /// Null until Activate runs; each call to Activate replaces it with a freshly built cache.
    /// </summary>
    private EvosMoveStrategiesCacheData? _cache;

    public EvosMoveStrategiesCache(IEvosMoveStrategiesCacheBuilder cacheBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(cacheBuilder);
        _cacheBuilder = cacheBuilder;
    }

    public override void Activate()
    {
        base.Activate();
        _cache = _cacheBuilder.Build();
    }

    public bool TryGetProductPublisher(Type objectType, out IEvosProductPublisher? publisher)
    {
        Guard.ThrowIf.Argument.IsNull(objectType);
        Guard.ThrowIf.Field.IsNull(_cache);
        return TryResolvePublisher(objectType, _cache.ProductPublishers, out publisher);
    }

    public bool TryGetProductInstancePublisher(Type objectType, out IEvosProductInstancePublisher? publisher)
    {
        Guard.ThrowIf.Argument.IsNull(objectType);
        Guard.ThrowIf.Field.IsNull(_cache);
        return TryResolvePublisher(objectType, _cache.ProductInstancePublishers, out publisher);
    }

    /// <summary>
    /// Example: for List&lt;int&gt;, a key registered for List&lt;&gt; matches at the second step,
    /// and a key registered for IEnumerable matches at the third. Base classes are never searched.
    /// When several interfaces are registered, the first one returned by GetInterfaces wins, and
    /// that order is not fixed by reflection.
    /// </summary>
    private static bool TryResolvePublisher<TPublisher>(
        Type objectType,
        ConstantDictionary<Type, TPublisher> cache,
        out TPublisher? publisher)
    {
        if (cache.TryGetValue(objectType, out publisher))
        {
            return true;
        }

        if (objectType.IsGenericType)
        {
            var genericDef = objectType.GetGenericTypeDefinition();
            if (cache.TryGetValue(genericDef, out publisher))
            {
                return true;
            }
        }

        foreach (var @interface in objectType.GetInterfaces())
        {
            if (cache.TryGetValue(@interface, out publisher))
            {
                return true;
            }
        }

        publisher = default;
        return false;
    }
}
