/*
 * Keeps key-value pairs in one zero-filled native block of Entry slots whose count is a power of
 * two, so a slot index can be found by masking instead of dividing. The constructor sizes that
 * block from the expected element count. Add defers to TryAdd and turns a false result into an
 * exception. The enumerator walks the slots in index order and yields only occupied ones, while
 * Dispose frees the block and resets the counters.
 */
using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Unmanaged hash map backed by native memory.
/// Open addressing over a power-of-two table.
/// </summary>
internal unsafe partial struct NativeHashMap<TKey, TValue> : IDisposable
    where TKey : unmanaged, IEquatable<TKey>
    where TValue : unmanaged
{
    private const int MinCapacity = 4;
    private const float MaxLoadFactor = 0.75f;
    private const int GrowthFactor = 2;

    private Entry* _entries;
    private int _capacity;
    private int _capacityMask; // capacity - 1, for fast modulo (capacity is power of 2)
    private int _count;

    public NativeHashMap()
        : this(0)
    {
    }

    public NativeHashMap(int expectedElements)
    {
        Guard.ThrowIf.Argument.Negative(expectedElements);

        // Dividing by the load factor keeps the expected elements under 75% occupancy before
        // rounding up. For example, 10 expected gives 14 and then 16 slots, while 0 expected gives
        // the minimum of 4.
        int requiredCapacity = Math.Max((int)(expectedElements / MaxLoadFactor) + 1, MinCapacity);
        _capacity = (int)BitMath.RoundUpToPowerOf2((uint)requiredCapacity);
        _capacityMask = _capacity - 1;
        // The zeroed allocation leaves every Occupied flag false, so a new map starts empty
        // without a separate clearing pass.
        _entries = (Entry*)NativeMemory.AllocZeroed((nuint)_capacity, (nuint)sizeof(Entry));
        _count = 0;
    }

    public readonly int Count => _count;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Add(in TKey key, in TValue value)
    {
        if (!TryAdd(key, value))
        {
            throw new ArgumentException("An item with the same key has already been added.", nameof(key));
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public readonly Enumerator GetEnumerator()
    {
        return new Enumerator(_entries, _capacity);
    }

    public void Dispose()
    {
        if (_entries != null)
        {
            NativeMemory.Free(_entries);
            _entries = null;
        }

        // With capacity at zero, an enumerator created after disposal stops on its first MoveNext.
        _capacity = 0;
        _capacityMask = 0;
        _count = 0;
    }

    internal struct Entry
    {
        public TKey Key;
        public TValue Value;
        public bool Occupied;
    }

    public ref struct Enumerator
    {
        private readonly Entry* _entries;
        private readonly int _capacity;
        private int _index;

        internal Enumerator(Entry* entries, int capacity)
        {
            _entries = entries;
            _capacity = capacity;
            _index = -1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool MoveNext()
        {
            int i = _index + 1;
            // Empty slots are skipped, so the order follows slot position, not insertion order.
            while (i < _capacity && !_entries[i].Occupied)
            {
                ++i;
            }

            _index = i;
            // Past the last slot this returns false, and Current must not be read.
            return i < _capacity;
        }

        /// <summary>The occupied entry the enumerator stands on.</summary>
        public readonly ref readonly Entry Current => ref _entries[_index];
    }
}
