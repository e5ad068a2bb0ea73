/*
 * Maps types to the property-setter entries that the injected builder produces once, on
 * activation. It returns the entry list for a requested type by trying the exact type and then,
 * for a constructed generic type, its generic type definition. Interfaces and base classes are not
 * searched, and a miss throws KeyNotFoundException rather than returning an empty list. Each entry
 * pairs a reflected property with its attribute and the setter that writes it.
 */
using Prisarix.Utils;
using Prisarix.ModuleBase;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Caches.Creation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Prisarix.CAE.Db.Evos.Caches;

[Component]
internal sealed class EvosPropertiesSettersCache : CwComponent, IEvosPropertiesSettersCache
{
    private readonly IEvosPropertiesSettersCacheBuilder _cacheBuilder;

    private ConstantDictionary<Type, ConstantList<EvosPropertiesSettersCacheEntry>>? _cache;

    public EvosPropertiesSettersCache(IEvosPropertiesSettersCacheBuilder cacheBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(cacheBuilder);
        _cacheBuilder = cacheBuilder;
    }

    public override void Activate()
    {
        base.Activate();
        _cache = _cacheBuilder.Build();
    }

    public ReadOnlyList<EvosPropertiesSettersCacheEntry> Get(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        // The null-forgiving operator adds no check here, so a call before Activate fails with a
        // NullReferenceException instead of a guard exception.
        if (_cache!.TryGetValue(type, out var entries))
        {
            return entries;
        }

        if (type.IsGenericType)
        {
            // Если тип является generic, то попробуем заново поискать конфигурацию, если конфигурации нет,
            // то ищем для типа без type-параметров
            var genericDefType = type.GetGenericTypeDefinition();

            if (_cache.TryGetValue(genericDefType, out entries))
            {
                return entries;
            }
        }

        // Example: a type registered only as Foo<> is found for Foo<int>, but a subclass of a
        // registered non-generic type ends up here.
        throw new KeyNotFoundException($"No properties found in cache for type '{type.FullName}'.");
    }
}

/// <summary>
/// Immutable description of one cached property. The constructor guards require all three parts,
/// and they are exposed read-only afterwards.
/// </summary>
public sealed class EvosPropertiesSettersCacheEntry
{
    public EvosPropertiesSettersCacheEntry(
        PropertyInfo property,
        EvosPropertyAttribute attribute,
        IEvosPropertySetter setter)
    {
        Guard.ThrowIf.Argument.IsNull(property);
        Guard.ThrowIf.Argument.IsNull(attribute);
        Guard.ThrowIf.Argument.IsNull(setter);

        Property = property;
        Attribute = attribute;
        Setter = setter;
    }

    public PropertyInfo Property { get; }

    public EvosPropertyAttribute Attribute { get; }

    public IEvosPropertySetter Setter { get; }
}
