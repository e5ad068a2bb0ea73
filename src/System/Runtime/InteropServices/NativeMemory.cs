namespace System.Runtime.InteropServices;

/// <summary>
/// Unmanaged memory for .NET Framework 4.8, which lacks <c>NativeMemory</c>: blocks come from the process heap
/// through <see cref="Marshal.AllocHGlobal(IntPtr)"/>. Only the members the projection code calls.
/// </summary>
internal static unsafe class NativeMemory
{
    /// <summary>
    /// Allocates <paramref name="elementCount"/> elements of <paramref name="elementSize"/> bytes, uninitialised.
    /// </summary>
    /// <exception cref="OutOfMemoryException">The size overflows or the heap cannot supply it.</exception>
    public static void* Alloc(nuint elementCount, nuint elementSize)
    {
        return Alloc(ByteCount(elementCount, elementSize));
    }

    /// <summary>
    /// Allocates <paramref name="elementCount"/> elements of <paramref name="elementSize"/> bytes, every byte zero.
    /// </summary>
    /// <exception cref="OutOfMemoryException">The size overflows or the heap cannot supply it.</exception>
    public static void* AllocZeroed(nuint elementCount, nuint elementSize)
    {
        nuint byteCount = ByteCount(elementCount, elementSize);
        void* ptr = Alloc(byteCount);
        Clear(ptr, byteCount);
        return ptr;
    }

    /// <summary>
    /// Frees a block of <see cref="Alloc(nuint, nuint)"/> or <see cref="AllocZeroed(nuint, nuint)"/>; null does nothing.
    /// </summary>
    public static void Free(void* ptr)
    {
        if (ptr != null)
        {
            Marshal.FreeHGlobal((IntPtr)ptr);
        }
    }

    /// <summary>
    /// Allocates <paramref name="byteCount"/> bytes whose address is a multiple of <paramref name="alignment"/>.
    /// The block is over-allocated and the address of the underlying allocation is kept in the pointer-sized
    /// slot just before the aligned address, where <see cref="AlignedFree"/> reads it.
    /// </summary>
    /// <exception cref="ArgumentException"><paramref name="alignment"/> is not a power of two.</exception>
    /// <exception cref="OutOfMemoryException">The size overflows or the heap cannot supply it.</exception>
    public static void* AlignedAlloc(nuint byteCount, nuint alignment)
    {
        if (alignment == 0 || (alignment & (alignment - 1)) != 0)
        {
            throw new ArgumentException("The alignment must be a power of two.", nameof(alignment));
        }

        ulong total = (ulong)byteCount + (ulong)alignment - 1 + (ulong)sizeof(void*);
        if (total < (ulong)byteCount)
        {
            throw new OutOfMemoryException();
        }

        byte* raw = (byte*)Alloc(checked((nuint)total));
        nuint aligned = ((nuint)raw + (nuint)sizeof(void*) + alignment - 1) & ~(alignment - 1);
        ((void**)aligned)[-1] = raw;
        return (void*)aligned;
    }

    /// <summary>
    /// Frees a block of <see cref="AlignedAlloc"/>; null does nothing.
    /// </summary>
    public static void AlignedFree(void* ptr)
    {
        if (ptr != null)
        {
            Marshal.FreeHGlobal((IntPtr)((void**)ptr)[-1]);
        }
    }

    private static nuint ByteCount(nuint elementCount, nuint elementSize)
    {
        try
        {
            return checked((nuint)((ulong)elementCount * (ulong)elementSize));
        }
        catch (OverflowException)
        {
            throw new OutOfMemoryException();
        }
    }

    private static void* Alloc(nuint byteCount)
    {
        // A zero-byte request still returns a distinct block, as the runtime's allocator does.
        if (byteCount == 0)
        {
            byteCount = 1;
        }

        if ((ulong)byteCount > (IntPtr.Size == 4 ? (ulong)int.MaxValue : (ulong)long.MaxValue))
        {
            throw new OutOfMemoryException();
        }

        return (void*)Marshal.AllocHGlobal((IntPtr)(long)byteCount);
    }

    private static void Clear(void* ptr, nuint byteCount)
    {
        byte* p = (byte*)ptr;
        while (byteCount > 0)
        {
            int chunk = byteCount > int.MaxValue ? int.MaxValue : (int)byteCount;
            new Span<byte>(p, chunk).Clear();
            p += chunk;
            byteCount -= (nuint)chunk;
        }
    }
}
