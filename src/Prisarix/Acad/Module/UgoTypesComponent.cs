/*
 * Keeps a registry of integer ids and the CLR types they map to, ordered by id. AddType rejects an
 * id that is already taken. GetTypeById throws for an unknown id. Reverse lookups scan the table,
 * and GetAssignableTypeIds caches its result for each queried type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component(typeof(IUgoTypes))]
internal sealed class UgoTypesComponent : IUgoTypes
{
    public void AddType(int id, Type type)
    {
        // On a duplicate id the message names both the new type and the type already registered.
        if (_typeTable.ContainsKey(id))
            throw new ArgumentException($"Type with id={id} already exists. NewRegType = {type.Name}. ExistRegType = {_typeTable[id].Name}");
        _typeTable.Add(id, type);
    }

    public IEnumerable GetTypes() => _typeTable.Values;

    public IEnumerable GetTypeIds() => _typeTable.Keys;

    public bool ContainsTypeId(int id) => _typeTable.ContainsKey(id);

    public Type GetTypeById(int id)
    {
        if (!_typeTable.TryGetValue(id, out var typeById))
            throw new ArgumentException("Type with id=" + id + " not found in " + _typeTable.Count + " types.");
        Guard.ThrowIf.Variable.IsNull(typeById, nameof(typeById));
        return typeById;
    }

    /// <summary>
    /// Return type id or -1 if type not exists.
    /// </summary>
    /// <param name="type"></param>
    /// <returns>Type id or -1 if type not exists.</returns>
    public int TryGetTypeId(Type type)
    {
        // The scan runs in ascending id order, so if the same type sits under several ids, the
        // lowest id is returned.
        foreach (KeyValuePair<int, Type> pair in _typeTable)
        {
            if (pair.Value == type)
                return pair.Key;
        }
        return -1;
    }

    /// <summary>
    /// Return type id or throws <see cref="ArgumentException"/> if type not exists.
    /// </summary>
    /// <param name="type"></param>
    /// <returns>Type id</returns>
    /// <exception cref="ArgumentException"></exception>
    public int GetTypeId(Type type)
    {
        int typeId = TryGetTypeId(type);
        if (typeId != -1) return typeId;
        throw new ArgumentException("Type " + type.Name + " not found");
    }

    /// <summary>
    /// A cached list is returned as it is on later calls, even after later AddType calls. Example:
    /// ids 3 (Base) and 7 (Derived from Base) give [3, 7] for Base.
    /// </summary>
    public IReadOnlyList<int> GetAssignableTypeIds(Type type)
    {
        if (_idsForTypeDictionary.TryGetValue(type, out IReadOnlyList<int> ids))
            return ids;
        ids = _typeTable.Where((typeTablePair) => type.IsAssignableFrom(typeTablePair.Value)).Select((typeTablePair) => typeTablePair.Key).ToList();
        // An empty result throws and is not stored in the cache.
        if (ids.Count == 0)
            throw new ArgumentException("Type " + type.Name + " not found");
        _idsForTypeDictionary.Add(type, ids);
        return ids;
    }

    public string GetTypeName(int typeId) => GetTypeById(typeId).Name;


    private readonly Dictionary<Type, IReadOnlyList<int>> _idsForTypeDictionary = new Dictionary<Type, IReadOnlyList<int>>();
    private readonly SortedDictionary<int, Type> _typeTable = new SortedDictionary<int, Type>();
}
