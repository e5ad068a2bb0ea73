using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Raw-memory bump allocator. The buffer is allocated once at construction, 64-byte aligned;
/// <see cref="Reset"/> rewinds the offset in O(1). When the buffer is exhausted, allocations
/// fall back to separate overflow blocks that are freed on the next <see cref="Reset"/> or
/// on <see cref="Dispose"/>.
/// </summary>
internal sealed class NativeArena : IDisposable
{
    private unsafe byte* _buffer;
    private long _offset;
    private long _capacity;
    private System.Collections.Generic.List<nint>? _overflowBlocks;

    /// <summary>
    /// Constructs an arena with the given capacity. The buffer is single-allocated at
    /// construction; <paramref name="capacity"/> must be non-negative.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="capacity"/> is negative.
    /// </exception>
    public unsafe NativeArena(long capacity)
    {
        Guard.ThrowIf.Argument.Negative(capacity);
        _capacity = capacity;
        // A zero capacity allocates no buffer, so every allocation then takes the overflow path.
        _buffer = capacity > 0
            ? (byte*)NativeMemory.AlignedAlloc((nuint)capacity, 64)
            : null;
        _offset = 0;
    }

    /// <summary>
    /// Bump-allocates <paramref name="count"/> elements of type <typeparamref name="T"/>
    /// from the arena. Returns an unmanaged pointer to the allocated region (
    /// <see langword="null"/> when <paramref name="count"/> is zero). When the arena is
    /// exhausted, the allocation falls back to a separate overflow block.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public unsafe T* Alloc<T>(long count) where T : unmanaged
    {
        Guard.ThrowIf.Argument.Negative(count);
        if (count == 0)
            return default;

        // sizeof(T) * count is not checked for overflow.
        long size = sizeof(T) * count;
        int alignment = ComputeAlignment<T>();
        // Example: offset 10 with alignment 8 rounds to 16, and a 12-byte request moves the offset
        // to 28.
        long aligned = AlignUp(_offset, alignment);
        long next = aligned + size;

        // The offset stays where it was on overflow, so later smaller requests can still fit in
        // the main buffer.
        if (next > _capacity)
        {
            return AllocOverflow<T>(size, alignment);
        }

        _offset = next;
        return (T*)(_buffer + aligned);
    }

    /// <summary>
    /// Bump-allocates a span of <paramref name="count"/> elements.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public unsafe Span<T> AllocSpan<T>(int count) where T : unmanaged
    {
        // Returns an empty span without touching the arena.
        if (count == 0) return Span<T>.Empty;
        return new(Alloc<T>(count), count);
    }

    /// <summary>
    /// Bump-allocates <paramref name="count"/> elements of type <typeparamref name="T"/>
    /// and zero-fills the region, in chunks of at most <see cref="uint.MaxValue"/> bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public unsafe T* AllocZeroed<T>(long count) where T : unmanaged
    {
        if (count == 0)
            return null;

        T* result = Alloc<T>(count);
        long remaining = sizeof(T) * count;
        byte* cursor = (byte*)result;
        while (remaining > 0)
        {
            // Clears in pieces of at most uint.MaxValue bytes, because InitBlockUnaligned takes a
            // uint length.
            long chunk = Math.Min(remaining, (long)uint.MaxValue);
            Unsafe.InitBlockUnaligned(cursor, 0, (uint)chunk);
            cursor += chunk;
            remaining -= chunk;
        }
        return result;
    }

    /// <summary>
    /// Span-returning variant of <see cref="AllocZeroed{T}"/>.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public unsafe Span<T> AllocZeroedSpan<T>(int count) where T : unmanaged
    {
        if (count == 0) return Span<T>.Empty;
        return new(AllocZeroed<T>(count), count);
    }

    /// <summary>
    /// Resets the bump offset to zero and frees any overflow blocks created during the previous
    /// usage window.
    /// </summary>
    public unsafe void Reset()
    {
        // Pointers handed out earlier become invalid: the main buffer is reused and overflow
        // blocks are freed.
        _offset = 0;
        if (_overflowBlocks is not null)
        {
            foreach (nint block in _overflowBlocks)
            {
                NativeMemory.AlignedFree((void*)block);
            }
            _overflowBlocks.Clear();
        }
    }

    /// <summary>
    /// Releases the backing buffer (and any overflow blocks).
    /// </summary>
    public unsafe void Dispose()
    {
        if (_buffer != null)
        {
            NativeMemory.AlignedFree(_buffer);
            _buffer = null;
        }

        _capacity = 0;
        _offset = 0;

        if (_overflowBlocks is not null)
        {
            foreach (nint block in _overflowBlocks)
            {
                NativeMemory.AlignedFree((void*)block);
            }
            _overflowBlocks = null;
        }
    }

    // ──────────────────────────────────── overflow (rare path)

    /// <summary>
    /// Overflow path: when the arena is exhausted, allocate a fresh block via
    /// <see cref="NativeMemory.AlignedAlloc(nuint, nuint)"/>. The owner's next
    /// <see cref="Reset"/> frees it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private unsafe T* AllocOverflow<T>(long size, int alignment) where T : unmanaged
    {
        // Each overflow block is kept so that Reset or Dispose can free it.
        byte* ptr = (byte*)NativeMemory.AlignedAlloc((nuint)size, (nuint)alignment);
        _overflowBlocks ??= new();
        _overflowBlocks.Add((nint)ptr);
        return (T*)ptr;
    }

    // ──────────────────────────────────── helpers

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static unsafe int ComputeAlignment<T>() where T : unmanaged
    {
        int sizeofT = sizeof(T);
        // 4-byte types such as float or int get SIMD-width alignment so vector loads start on a
        // boundary.
        if (sizeofT == 4)
            return SimdAlignment;
        // Other sizes are rounded up to a power of two, with a floor of 8; for example 12 becomes
        // 16 and 2 becomes 8.
        return (int)BitMath.RoundUpToPowerOf2((uint)Math.Max(sizeofT, 8));
    }

    /// <summary>
    /// Rounds <paramref name="value"/> up to the next multiple of <paramref name="alignment"/>.
    /// Assumes <paramref name="alignment"/> is a power of two.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static long AlignUp(long value, int alignment)
        => (value + alignment - 1) & ~(alignment - 1);

    /// <summary>
    /// Simd.Width lanes of 4 bytes each.
    /// </summary>
    private static readonly int SimdAlignment = Simd.Width * 4;
}
