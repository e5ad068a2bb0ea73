using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Unmanaged array backed by native memory.
/// No GC tracking, no cascading leaks, no false aliasing.
/// </summary>
internal unsafe struct NativeArray<T> : IDisposable
    where T : unmanaged
{
    private T* _ptr;

    /// <summary>
    /// Allocates a native-memory array of <paramref name="length" /> elements.
    /// Zero-initialization is the caller's responsibility when required &#8212; use <see cref="Zeroed" /> for
    /// the common case where the array must start filled with all-zero bits.
    /// This avoids touching every page (and committing physical memory) in hot paths where the caller
    /// writes every element before reading.
    /// </summary>
    public NativeArray(int length)
    {
        Guard.ThrowIf.Argument.Negative(length);

        Length = length;
        _ptr = length > 0
                   ? (T*)NativeMemory.AlignedAlloc((nuint)length * (nuint)sizeof(T), 64)
                   : null; // 64-byte alignment
    }

    /// <summary>
    /// Allocates a native-memory array of <paramref name="length" /> elements and guarantees they start
    /// out as all-zero bits. Pays a single-threaded zero-fill pass on top of the aligned allocation.
    /// </summary>
    public static NativeArray<T> Zeroed(int length)
    {
        NativeArray<T> arr = new NativeArray<T>(length);
        if (length > 0)
        {
            // Cleared as bytes: a span of T is refused on .NET Framework when T holds a pointer.
            Unsafe.InitBlockUnaligned(arr._ptr, 0, checked((uint)((long)length * sizeof(T))));
        }

        return arr;
    }

    public int Length { get; }

    public readonly bool IsAllocated => _ptr != null;

    internal readonly T* Pointer => _ptr;

    /// <summary>
    /// The element at <paramref name="index" />, by reference. Not checked against <see cref="Length" />,
    /// like a pointer read.
    /// </summary>
    public readonly ref T this[int index] => ref _ptr[index];

    public readonly Span<T> AsSpan()
    {
        return new Span<T>(_ptr, Length);
    }

    public readonly ReadOnlySpan<T> AsReadOnlySpan()
    {
        return new ReadOnlySpan<T>(_ptr, Length);
    }

    /// <summary>Fill with a constant value.</summary>
    public readonly void Fill(T value)
    {
        AsSpan()
           .Fill(value);
    }

    /// <summary>
    /// Zero-fill. Only works for unmanaged types.
    /// </summary>
    public readonly void Clear()
    {
        if (_ptr != null)
        {
            Unsafe.InitBlockUnaligned(_ptr, 0, checked((uint)((long)Length * sizeof(T))));
        }
    }

    /// <summary>
    /// Move the native array out of this storage, leaving the source empty.
    /// Ownership of the native pointer transfers to the returned value.
    /// </summary>
    public NativeArray<T> Move()
    {
        NativeArray<T> moved = this;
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
    }
}
