/*
 * Sorted set that is filled lazily: the first read of Cache calls the subclass's InitializeCache.
 * Until that happens, Add ignores incoming values. Clear resets the loaded flag, so the next read
 * loads the set again.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

public abstract class SortedCacheBase<T> : ISortedCache<T>
{
    private readonly SortedSet<T> _cache;

    private bool _loaded;
    protected abstract void InitializeCache();

    protected SortedCacheBase(IComparer<T>? comparer = null)
    {
        _cache = new SortedSet<T>(comparer);
    }

    public void Clear()
    {
        _cache.Clear();
        _loaded = false;
    }

    public void Add(T value)
    {
        if (!_loaded)
            return;

        AddInternal(value);
    }

    public IEnumerable<T> Cache
    {
        get
        {
            if (!_loaded)
                Load();

            return _cache;
        }
    }

    protected void AddInternal(T value)
    {
        // Values rejected by IsEmptyValue are skipped before the null guard runs; values that the
        // comparer treats as duplicates are ignored by SortedSet.
        if (IsEmptyValue(value))
            return;

        Guard.ThrowIf.Variable.IsNull(value, nameof(value));
        _cache.Add(value);
    }

    protected virtual bool IsEmptyValue(T value)
    {
        return false;
    }

    private void Load()
    {
        InitializeCache();
        _loaded = true;
    }
}
