/*
 * Collects the values of properties marked with EvosPropertyAttribute from a db object, keeping
 * either key or non-key properties. It follows IRefToDb references so the referenced object's
 * properties are included too, prefixed with a type-name path. Reflection results are parsed once
 * per type and cached in a concurrent dictionary shared across calls. A visited set created per
 * call stops cyclic references.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.Evos.Services;

public sealed class EvosPropertyCache : IEvosPropertyCache
{
    //using ConcurrentDictionary since the shared instance may be used from many threads 
    readonly ConcurrentDictionary<Type, List<EvosPropertyInfo>> _cache = new();

    /// <summary>
    /// Builds the full list eagerly on each call, starting from the root object with an empty
    /// prefix.
    /// </summary>
    public IEnumerable<EvosPropertyValue> GetEvosPropertyValues(object dbObject, bool isKeyProperty)
    {
        Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

        var result = new List<EvosPropertyValue>();
        var visited = new HashSet<object>();

        CollectProperties(dbObject, isKeyProperty, string.Empty, result, visited);

        return result;
    }

    /// <summary>
    /// Recursively collects properties, following the object referenced through IRefToDb.
    /// A visited set guards against cyclic references in the business object graph.
    /// </summary>
    void CollectProperties(
        object obj,
        bool isKeyProperty,
        string prefix,
        ICollection<EvosPropertyValue> result,
        ISet<object> visited)
    {
        // The HashSet uses the default comparer, so objects whose Equals reports them equal are
        // treated as already visited.
        if (!visited.Add(obj))
        {
            return; // Break the loop
        }

        foreach (EvosPropertyInfo cachedInfo in GetEvosProperties(obj.GetType(), isKeyProperty))
        {
            Guard.ThrowIf.Variable.IsNull(cachedInfo, nameof(cachedInfo));

            // Clone with path prefix; the cached original stays shared
            EvosPropertyInfo info = string.IsNullOrEmpty(prefix)
                ? cachedInfo
                : new EvosPropertyInfo(cachedInfo.Property, cachedInfo.Text, cachedInfo.Category,
                    cachedInfo.IsKey, prefix);

            // The value is read through the cached PropertyInfo, and exceptions thrown by a getter
            // propagate to the caller.
            object value = cachedInfo.Property.GetValue(obj);
            result.Add(new EvosPropertyValue(info, value));
        }

        // if obj implements IRefToDb we check it as well

        if (obj is not IRefToDb refObj)
        {
            return;
        }

        IDbObject refValue = refObj.RefToDb;
        if (refValue == null)
        {
            return;
        }

        // Prefixes accumulate across levels: a root referencing a Pipe gives "(Pipe)", and a Pipe
        // referencing a Valve then gives "(Pipe)(Valve)".
        string typePrefix = prefix + "(" + refValue.GetType().Name + ")";
        CollectProperties(refValue, isKeyProperty, typePrefix, result, visited);
    }

    /// <summary>
    /// Under contention GetOrAdd may call ParseType more than once for a type, but only one list is
    /// stored. The key filter is applied lazily on each call.
    /// </summary>
    IEnumerable<EvosPropertyInfo> GetEvosProperties(Type dbObjectType, bool isKeyProperty)
    {
        Guard.ThrowIf.Argument.IsNull(dbObjectType, nameof(dbObjectType));

        //using GetOrAdd since the shared instance may be used from many threads
        return _cache.GetOrAdd(dbObjectType, ParseType)?.Where(x => x?.IsKey == isKeyProperty) ?? new List<EvosPropertyInfo>();
    }

    List<EvosPropertyInfo> ParseType(Type type)
    {
        var list = new List<EvosPropertyInfo>();

        foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            // Public instance properties without EvosPropertyAttribute are never exported.
            var evosAttribute = p.GetCustomAttribute<EvosPropertyAttribute>();
            if (evosAttribute == null)
            {
                continue;
            }

            // Only a PropertyAttribute with non-empty text is used. Without one, the text falls
            // back to the property name and the category to an empty string; a null localization
            // result also becomes empty.
            var attr = p.GetAttributeSafe<PropertyAttribute>(
                true,
                a => a is not null && a.Text is not null && !string.Equals(a.Text.ToString(), string.Empty));

            string text = attr == null ? p.Name : LocalizationManager.Localize(attr.Text) ?? string.Empty;
            string category = attr == null ? string.Empty : LocalizationManager.Localize(attr.Category) ?? string.Empty;
            // The attribute's KeyValue decides whether the property counts as a key property, and
            // cached entries always carry an empty prefix.
            list.Add(new EvosPropertyInfo(p, text, category, evosAttribute.KeyValue, string.Empty));
        }

        return list;
    }
}
