using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// List of unmanaged items representing native memory separated to chunks. Designed to store a lot
/// of unmanaged items without .NET restrictions on managed array size (Int32.MaxValue). Add(T) method is inlined,
/// allocates memory only when a current chunk is overflown by new items
/// </summary>
/// <typeparam name="T">An unmanaged type of items</typeparam>
struct ChunkedNativeList<T> : IDisposable
    where T : unmanaged
{
    /// <summary>
    /// The chunk size must stay a power of two, because the indexer splits an index with a shift
    /// and a mask instead of division.
    /// </summary>
    private const int ChunkSizeItems = 262144; // 2^18; byte size = 262144 * sizeof(T) bytes.
    /// <summary>
    /// Masking is only equal to a modulo when ChunkSizeItems is a power of two; for example 262145
    /// &amp; mask gives 1.
    /// </summary>
    private const int ChunkSizeMask = ChunkSizeItems - 1; // Mask that allows getting modulo by ChunkSizeItems by simple logical AND
    /// <summary>
    /// This shift must be the base-two logarithm of ChunkSizeItems; for example index 524289
    /// &gt;&gt; 18 gives chunk 2.
    /// </summary>
    private const int ChunkSizeShift = 18; // Bit shift for dividing by 262144 = 2^18 by shifting bits by 18 to the right

    /// <summary>
    /// The chunk list stays null until the first Add, so an empty list holds no native memory.
    /// </summary>
    private List<NativeArray<T>>? _chunks;
    private unsafe T* _activeChunkPtr;
    /// <summary>
    /// Offset and limit both start at zero, so the first Add finds them equal and allocates the
    /// first chunk.
    /// </summary>
    private int _currentChunkOffset;
    private int _currentChunkLimit;
    /// <summary>
    /// The total is an int, so the number of items is still capped at int.MaxValue even though it
    /// is spread across chunks.
    /// </summary>
    private int _totalCount;

    /// <summary>
    /// Initializes the list empty, without chunks
    /// </summary>
    public unsafe ChunkedNativeList()
    {
        _chunks = null;
        _activeChunkPtr = default;
        _currentChunkOffset = 0;
        _currentChunkLimit  = 0;
        _totalCount = 0;
    }

    /// <summary>
    /// Total number of items in this list
    /// </summary>
    public readonly int Count => _totalCount;

    /// <summary>
    /// Inlinable item addition
    /// </summary>
    /// <param name="item">An item to add</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public unsafe void Add(in T item)
    {
        // Checking for equality is enough because the offset grows by one per Add and is reset to
        // zero whenever a new chunk is made.
        if (_currentChunkOffset == _currentChunkLimit) AllocateNewChunk();

        // Every chunk before the active one is always full, which is what the indexer and the
        // enumerator rely on.
        _activeChunkPtr[_currentChunkOffset++] = item;
        _totalCount++;
    }

    /// <summary>
    /// Non-inlinable chunk allocation.
    /// Called only when a current chunk is overflown
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    unsafe void AllocateNewChunk()
    {
        _chunks ??= [];

        // Whole chunks are allocated at once, so native memory grows in steps of 262144 *
        // sizeof(T) bytes.
        var chunk = new NativeArray<T>(ChunkSizeItems);
        _chunks.Add(chunk);
        _activeChunkPtr = chunk.Pointer;
        _currentChunkOffset = 0;
        _currentChunkLimit = ChunkSizeItems;
    }

    /// <summary>
    /// Retrieves an item without enumeration
    /// </summary>
    /// <param name="index">Index of the item</param>
    /// <returns>The item at <paramref name="index"/></returns>
    public readonly T this[int index]
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get
        {
            // Indexes are not checked against Count here; a slot past the last Add but inside an
            // allocated chunk is read without an error.
            var chunkIdx = index >> ChunkSizeShift; // Faster division by 2^18
            var withinChunkIdx = index & ChunkSizeMask;
            // The list must hold at least one chunk; reading from a list with no chunks fails on
            // the null list.
            return _chunks![chunkIdx][withinChunkIdx];
        }
    }

    /// <summary>
    /// Move this chunked list to a new instance and reset the current chunked list
    /// </summary>
    /// <returns>A new list moved from this one</returns>
    public ChunkedNativeList<T> Move()
    {
        // The copy takes over the chunk list and native pointers; afterwards only the returned
        // list should be disposed, since both would otherwise share the memory.
        var result = this;
        // Resetting to default makes the source list empty, with a null chunk list, so calling
        // Dispose on it later does nothing.
        this = default;
        return result;
    }

    /// <summary>
    /// Frees the chunk memory
    /// </summary>
    public unsafe void Dispose()
    {
        // Returning early lets Dispose be called many times and on default or moved-from
        // instances.
        if (_chunks is null) return;

        // Each NativeArray holds its own native block and must be freed one by one; dropping the
        // list would not release them.
        for (var i = 0; i < _chunks.Count; i++) _chunks[i].Dispose();

        _chunks.Clear();
        // All fields are reset, so the list can be used again afterwards and will allocate a fresh
        // chunk on the next Add.
        _chunks = null;
        _activeChunkPtr = default;
        _totalCount = 0;
        _currentChunkOffset = 0;
        _currentChunkLimit = 0;
    }

    /// <summary>
    /// Gets the enumerator over this chunked list
    /// </summary>
    /// <returns>Enumerator over the list</returns>
    public readonly Enumerator GetEnumerator() => new(_chunks, _currentChunkOffset);

    /// <summary>
    /// <see langword="foreach"/>-enumerable structure over a chunked array that works without an allocation in managed heap
    /// </summary>
    public ref struct Enumerator
    {
        /// <summary>
        /// Chunks to enumerate
        /// </summary>
        readonly List<NativeArray<T>>? _chunks;

        /// <summary>
        /// Count of chunks to enumerate
        /// </summary>
        readonly int _chunkCount;

        /// <summary>
        /// Size of the last chunk in items. The sizes of other chunks are equal to <see cref="ChunkSizeItems"/>
        /// </summary>
        readonly int _lastChunkOffset;

        /// <summary>
        /// Current chunk index
        /// </summary>
        int _chunkIdx;

        /// <summary>
        /// Index of the current item located in the current chunk
        /// </summary>
        int _withinChunkIdx;

        /// <summary>
        /// lastChunkOffset is the fill count of the last chunk; every chunk before it is assumed to
        /// hold a full ChunkSizeItems items.
        /// </summary>
        internal Enumerator(List<NativeArray<T>>? chunks, int lastChunkOffset)
        {
            _chunks = chunks;
            // A null chunk list counts as zero chunks, so enumerating a list that was never added
            // to gives no items.
            _chunkCount = chunks?.Count ?? 0;
            _lastChunkOffset = lastChunkOffset;
            _chunkIdx = 0;
            // Starting at -1 means the first MoveNext moves to index 0 before Current is read.
            _withinChunkIdx = -1; // Invalid index to check in the first MoveNext
        }

        /// <summary>
        /// Reference to the current item in the enumeration. Allows modifications
        /// </summary>
        public readonly ref T Current
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => ref _chunks![_chunkIdx][_withinChunkIdx];
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool MoveNext()
        {
            // This check stops the null chunk list from being read when nothing was ever added.
            if (_chunkCount == 0) return false;

            _withinChunkIdx++;
            // Only the last chunk is partly filled; for example, with 3 chunks and an offset of 5,
            // the third chunk gives 5 items.
            var thisChunkCount = _chunkIdx == _chunkCount - 1 ? _lastChunkOffset : ChunkSizeItems;
            if (_withinChunkIdx < thisChunkCount) return true;

            _chunkIdx++;
            // Moving past the final chunk ends the enumeration; Current must not be read after
            // MoveNext returns false.
            if (_chunkIdx >= _chunkCount) return false;

            _withinChunkIdx = 0;
            var count = _chunkIdx == _chunkCount - 1 ? _lastChunkOffset : ChunkSizeItems;
            // A last chunk with zero items ends the enumeration here instead of giving an item
            // that was never written.
            return count > 0;
        }
    }
}
