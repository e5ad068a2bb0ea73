using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Lookup, insertion and growth of <see cref="NativeHashMap{TKey, TValue}"/>: linear probing from
/// the slot the key's mixed hash picks; the table doubles before the load factor passes
/// <c>MaxLoadFactor</c>. Entries are never removed, so a probe stops at the first free slot.
/// </summary>
internal unsafe partial struct NativeHashMap<TKey, TValue>
{
    /// <summary>
    /// Adds <paramref name="key"/> with <paramref name="value"/>; <c>false</c>, and nothing changed,
    /// when the key is already present.
    /// </summary>
    public bool TryAdd(in TKey key, in TValue value)
    {
        ref TValue slot = ref GetOrAddValueRef(in key, out bool existed);
        if (existed)
        {
            return false;
        }

        slot = value;
        return true;
    }

    /// <summary>
    /// Copies the value stored under <paramref name="key"/>; <c>false</c> and default when absent.
    /// </summary>
    public readonly bool TryGetValue(in TKey key, out TValue value)
    {
        int index = FindIndex(in key);
        if (index < 0)
        {
            value = default;
            return false;
        }

        value = _entries[index].Value;
        return true;
    }

    /// <summary>
    /// A reference to the value stored under <paramref name="key"/>, through which it can be changed
    /// in place. When the key is absent <paramref name="found"/> is <c>false</c> and the reference is
    /// a null reference that must not be used.
    /// </summary>
    public readonly ref TValue TryGetValueRef(in TKey key, out bool found)
    {
        int index = FindIndex(in key);
        found = index >= 0;
        if (!found)
        {
            return ref Unsafe.AsRef<TValue>(null);
        }

        return ref _entries[index].Value;
    }

    /// <summary>
    /// A reference to the value stored under <paramref name="key"/>; an absent key is added first with
    /// a default value and <paramref name="existed"/> set to <c>false</c>. The reference stays valid
    /// until the next insertion, which may move the table.
    /// </summary>
    public ref TValue GetOrAddValueRef(in TKey key, out bool existed)
    {
        if (_entries == null)
        {
            // A default-constructed map has no table yet.
            Allocate(MinCapacity);
        }

        int index = FindIndex(in key);
        if (index >= 0)
        {
            existed = true;
            return ref _entries[index].Value;
        }

        if (_count + 1 > (int)(_capacity * MaxLoadFactor))
        {
            Resize(_capacity * GrowthFactor);
        }

        index = FindFreeSlot(in key);
        ref Entry entry = ref _entries[index];
        entry.Key = key;
        entry.Value = default;
        entry.Occupied = true;
        _count++;
        existed = false;
        return ref entry.Value;
    }

    /// <summary>Slot of <paramref name="key"/>, or -1 when absent.</summary>
    private readonly int FindIndex(in TKey key)
    {
        if (_entries == null)
        {
            return -1;
        }

        int index = Hash(in key) & _capacityMask;
        while (_entries[index].Occupied)
        {
            if (_entries[index].Key.Equals(key))
            {
                return index;
            }

            index = (index + 1) & _capacityMask;
        }

        return -1;
    }

    /// <summary>First free slot on the probe path of <paramref name="key"/>; the table is never full.</summary>
    private readonly int FindFreeSlot(in TKey key)
    {
        int index = Hash(in key) & _capacityMask;
        while (_entries[index].Occupied)
        {
            index = (index + 1) & _capacityMask;
        }

        return index;
    }

    /// <summary>
    /// Spreads the key's hash code over all bits (a Fibonacci multiply), so keys whose codes differ
    /// only in the high bits still land in different slots of a small table.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int Hash(in TKey key)
    {
        uint hash = unchecked((uint)key.GetHashCode() * 0x9E3779B9u);
        return (int)(hash ^ (hash >> 16));
    }

    private void Allocate(int capacity)
    {
        _capacity = capacity;
        _capacityMask = capacity - 1;
        _entries = (Entry*)NativeMemory.AllocZeroed((nuint)capacity, (nuint)sizeof(Entry));
        _count = 0;
    }

    /// <summary>Moves every entry into a new zeroed table of <paramref name="newCapacity"/> slots.</summary>
    private void Resize(int newCapacity)
    {
        Entry* oldEntries = _entries;
        int oldCapacity = _capacity;
        int count = _count;

        Allocate(newCapacity);
        for (int i = 0; i < oldCapacity; i++)
        {
            if (oldEntries[i].Occupied)
            {
                _entries[FindFreeSlot(in oldEntries[i].Key)] = oldEntries[i];
            }
        }

        _count = count;
        NativeMemory.Free(oldEntries);
    }
}
