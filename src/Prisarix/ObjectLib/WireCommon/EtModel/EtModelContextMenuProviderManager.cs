/*
 * Finds the IContextMenuItemsProvider type for an object's runtime type, namely the first one
 * carrying an EtModelContextMenuProviderAttribute that supports the object. It then resolves an
 * instance of that type from the container, passing the object as an argument. Results are cached
 * per type, including the case of no provider, so the scan runs only once per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.Et;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

/// <summary>Поставщик контекстного меню для модели ЭТ.</summary>
[NotNull]
[Component]
internal sealed class EtModelContextMenuProviderManager : IEtModelContextMenuProviderManager
{
    private readonly IContainer _container;
    /// <summary>
    /// A null value records that no provider was found for that type. The first object of a type
    /// decides the result for every later object of the same type.
    /// </summary>
    private readonly Dictionary<Type, Type?> _cache = [];
    private Type? _objectType;

    /// <summary>Конструктор.</summary>
    /// <param name="container">Контейнер.</param>
    public EtModelContextMenuProviderManager([NotNull] IContainer container)
    {
        Guard.ThrowIf.Argument.IsNull(container, nameof(container));
        _container = container;
    }

    /// <inheritdoc/>
    public IContextMenuItemsProvider? GetProvider(object obj)
    {
        // Kept in a field because GetProviderType uses it as the cache key.
        _objectType = obj.GetType();
        if (!_cache.TryGetValue(_objectType, out Type? providerType))
            providerType = GetProviderType(obj);
        return providerType is null ?
            null :
            (IContextMenuItemsProvider)_container.Resolve(providerType, new object[] { obj });
    }

    private Type? GetProviderType(object obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

        var contextMenuItemsProviderType = typeof(IContextMenuItemsProvider);
        // When several provider types match, the order returned by GetTypes decides which one
        // wins.
        foreach (Type type in PrisarixTypesProvider.GetTypes().Where(
            t => contextMenuItemsProviderType.IsAssignableFrom(t)))
            if (type.GetCustomAttributes<EtModelContextMenuProviderAttribute>(false).Any(
                a => a.IsSupport(obj)))
            {
                _cache.Add(_objectType!, type);
                return type;
            }
        _cache.Add(_objectType!, null);
        return null;
    }
}
