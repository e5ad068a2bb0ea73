using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Unmanaged list backed by native memory.
/// Supports Add (auto-grow), Sort, and AsSpan.
/// </summary>
internal unsafe struct NativeList<T> : IDisposable
    where T : unmanaged
{
    private const int MinCapacity = 4;
    private const int GrowthFactor = 2;

    private T* _ptr;
    private int _count;
    private int _capacity;

    public readonly int Count => _count;

    public readonly int Capacity => _capacity;

    /// <summary>
    /// The element at <paramref name="index" />, by reference. Not checked against <see cref="Count" />,
    /// like a pointer read.
    /// </summary>
    public readonly ref T this[int index] => ref _ptr[index];

    public NativeList(int initialCapacity)
    {
        Guard.ThrowIf.Argument.Negative(initialCapacity);

        if (initialCapacity == 0)
        {
            this = default;
            return;
        }

        _capacity = Math.Max(initialCapacity, MinCapacity);
        _ptr = (T*)NativeMemory.AlignedAlloc((nuint)_capacity * (nuint)sizeof(T), 64);
        _count = 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Add(in T item)
    {
        if (_count == _capacity)
        {
            Grow();
        }

        _ptr[_count++] = item;
    }

    public void Sort()
    {
        AsSpan()
           .Sort();
    }

    public void Sort(Comparison<T> comparison)
    {
        AsSpan()
           .Sort(comparison);
    }

    public readonly Span<T> AsSpan()
    {
        return new Span<T>(_ptr, _count);
    }

    public readonly ReadOnlySpan<T> AsReadOnlySpan()
    {
        return new ReadOnlySpan<T>(_ptr, _count);
    }

    /// <summary>
    /// Move the native list out of this storage, leaving the source list empty.
    /// Ownership of the native pointer transfers to the returned value.
    /// </summary>
    public NativeList<T> Move()
    {
        NativeList<T> moved = this;
        this = default;
        return moved;
    }

    public void Dispose()
    {
        if (_ptr != null)
        {
            NativeMemory.AlignedFree(_ptr);
            _ptr = null;
        }

        _count = 0;
        _capacity = 0;
    }

    private void Grow()
    {
        int newCapacity = _capacity == 0
                              ? MinCapacity
                              : (int)Math.Min((long)_capacity * GrowthFactor, int.MaxValue);
        T* newPtr = (T*)NativeMemory.AlignedAlloc((nuint)newCapacity * (nuint)sizeof(T), 64);

        if (_ptr != null)
        {
            if (_count > 0)
            {
                Buffer.MemoryCopy(_ptr, newPtr, (long)newCapacity * sizeof(T), (long)_count * sizeof(T));
            }

            NativeMemory.AlignedFree(_ptr);
        }

        _ptr = newPtr;
        _capacity = newCapacity;
    }
}
