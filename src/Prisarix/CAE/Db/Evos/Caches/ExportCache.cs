/*
 * Hands out per-publisher scratch dictionaries, created on first request. Each one is keyed by the
 * dictionary's closed generic type plus a caller-chosen string, so repeated calls with the same
 * publisher, type arguments and key return the same instance. No entry is ever removed.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Db.Evos.Caches;

public sealed class ExportCache : IExportCache
{
    private readonly Dictionary<IEvosPublisher, Dictionary<(Type, string), object>> _cache = new();

    public Dictionary<Tk, Tv> GetOrAdd<Tk, Tv>(
        IEvosPublisher evosPublisher,
        string key = "") where Tk : notnull
    {
        if (!_cache.TryGetValue(evosPublisher, out var typeDict))
        {
            typeDict = new Dictionary<(Type, string), object>();
            _cache[evosPublisher] = typeDict;
        }

        Guard.ThrowIf.Variable.IsNull(typeDict);

        // Example: Dictionary<string,int> and Dictionary<string,long> under the same key "a"
        // occupy separate slots.
        var dictKey = (typeof(Dictionary<Tk, Tv>), key);
        if (typeDict.TryGetValue(dictKey, out var dictObj))
        {
            return (Dictionary<Tk, Tv>)dictObj
                   ?? throw new KeyNotFoundException(key);
        }

        var newDict = new Dictionary<Tk, Tv>();
        typeDict[dictKey] = newDict;
        return newDict;
    }
}
