/*
 * Builds, for each EVOS product type, the list of its properties that carry EvosPropertyAttribute,
 * each paired with a new setter instance. A setter's generic argument must equal the property's
 * type, or the build throws at once. The validator then checks each type's list as a whole. Types
 * that pass go into the map. Validation errors from every type are gathered and thrown together as
 * one InvalidOperationException, so no partial map is returned.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Caches.Validation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Guard;

namespace Prisarix.CAE.Db.Evos.Caches.Creation;

/// <summary>
/// <para type="description">Компонент построения кеша валидных свойств типов ЭВОС продуктов</para>
/// </summary>
[Component]
internal sealed class EvosPropertiesSettersCacheBuilder : IEvosPropertiesSettersCacheBuilder
{
    private readonly IEvosProductTypesCacheDataValidator _cacheDataValidator;
    private readonly IEvosProductTypesProvider _typesProvider;
    
    /// <summary>
    /// <para type="description">Конструктор</para>
    /// </summary>
    /// <param name="cacheDataValidator">
    /// <para type="description">Компонент. Валидатор кэша</para>
    /// </param>
    /// <param name="typesProvider">
    /// <para type="description">Компонент. Поставщик информации о типах продуктов ЭВОС</para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para type="description">'<paramref name="cacheDataValidator"/>' is null</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <para type="description">'<paramref name="typesProvider"/>' is null</para>
    /// </exception>
    /// <seealso cref="IEvosProductTypesCacheDataValidator"/>
    /// <seealso cref="IEvosProductTypesProvider"/>
    public EvosPropertiesSettersCacheBuilder(
        IEvosProductTypesCacheDataValidator cacheDataValidator,
        IEvosProductTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(cacheDataValidator, nameof(cacheDataValidator));
        ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
        _cacheDataValidator = cacheDataValidator;
        _typesProvider = typesProvider;
    }

    /// <summary>
    /// <para type="description">Построение кеша валидных свойств типов ЭВОС продуктов</para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// Карта: <br/><em>'тип продукта ЭВОС' ←→ 'список информаций о валдной настроке "свойство ЭВОС - сеттер"'</em>
    /// </para>
    /// </returns>
    /// <exception cref="InvalidOperationException">
    /// <para type="description">При наличии невалидных настроек об иницилизации свойств ЭВОС продуктов</para>
    /// </exception>
    public ConstantDictionary<Type, ConstantList<EvosPropertiesSettersCacheEntry>> Build()
    {
        // Errors are collected across all types instead of stopping at the first one, so the
        // single exception lists every failing type.
        var cache = ConstantDictionary.CreateBuilder<Type, ConstantList<EvosPropertiesSettersCacheEntry>>();
        var errors = new List<ValidationError>();

        foreach (var type in _typesProvider.ProductTypes)
        {
            var result = BuildCacheForType(type);

            if (result.IsSuccess)
            {
                // Entries is non-null on success, which is why the null-forgiving operator is used
                // here.
                cache.Add(type, result.Entries!);

                continue;
            }

            // A failure without an error list adds nothing. That type is left out of the map, and
            // the build can still succeed.
            if (result.Errors != null)
            {
                errors.AddRange(result.Errors);
            }
        }

        if (errors.Count > 0)
        {
            throw new InvalidOperationException($"Evos cache validation failed:\n{string.Join("\n", errors)}");
        }

        return cache.MoveToConstant();
    }

    private CacheEntryBuildResult BuildCacheForType(Type type)
    {
        ThrowIf.Argument.IsNull(type, nameof(type));

        // NonPublic includes private properties declared on the type itself. Private properties of
        // base classes are not returned, but inherited public ones are.
        var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        var cacheEntries = ConstantList.CreateBuilder<EvosPropertiesSettersCacheEntry>();

        foreach (var property in properties)
        {
            var builded = TryBuildPropertiesSettersEntry(property, out var cacheEntry);
            
            if (builded)
            {
                cacheEntries.Add(cacheEntry!);
            }
        }

        var entries = cacheEntries.MoveToConstant();
        // The validator sees the finished list for the whole type, so it can check rules that span
        // properties, not only single entries.
        var validationErrors = _cacheDataValidator.Validate(type, entries);

        if (validationErrors.Count != 0)
        {
            return CacheEntryBuildResult.Failure(validationErrors);
        }

        return CacheEntryBuildResult.Success(entries);
    }

    private static bool TryBuildPropertiesSettersEntry(PropertyInfo property, out EvosPropertiesSettersCacheEntry? cacheEntry)
    {
        cacheEntry = null;

        // inherit is true, so an override without the attribute still finds it on the base
        // declaration. For example, a concrete override of the abstract Mass resolves to
        // EvosProductMassInKgPropertySetter.
        var attr = property.GetCustomAttribute<EvosPropertyAttribute>(true);

        if (attr == null)
        {
            return false;
        }

        // A mismatch throws here directly, outside the error collection, and ends Build before the
        // other types are examined.
        ValidateSetterTypeMatchesPropertyType(attr.PropertySetter, property.PropertyType);

        // Activator needs a parameterless constructor on the setter. The attribute's constructor
        // has already ensured that the type implements IEvosPropertySetter.
        var setter = (IEvosPropertySetter)Activator.CreateInstance(attr.PropertySetter)!;

        cacheEntry = new EvosPropertiesSettersCacheEntry(property, attr, setter);
        return true;
    }

    private static void ValidateSetterTypeMatchesPropertyType(Type propertySetterType, Type propertyType)
    {
        var setterType = GetSetterTypeArgument(propertySetterType);

        if (setterType == null)
        {
            throw new InvalidOperationException($"PropertySetter must inherit from EvosPropertySetter<T>");
        }
        
        // Types must be exactly equal. For example, an int? property paired with
        // EvosPropertySetter<int> fails, while string and string? are the same Type and pass.
        if (setterType != propertyType)
        {
            throw new InvalidOperationException($"EvosPropertySetter<{setterType.Name}> does not match property type {propertyType.Name}");
        }
    }

    private static Type? GetSetterTypeArgument(Type setterType)
    {
        // Walks up the base-class chain until the first closed EvosPropertySetter<T>, stopping
        // after object, whose BaseType is null. Interfaces are not checked.
        while (setterType != null)
        {
            if (setterType.IsGenericType && setterType.GetGenericTypeDefinition() == typeof(EvosPropertySetter<>))
            {
                return setterType.GetGenericArguments()[0];
            }

            setterType = setterType.BaseType!;
        }

        // Reached when no ancestor is EvosPropertySetter<T>, and the caller reports that case with
        // its own message.
        return null;
    }
}
