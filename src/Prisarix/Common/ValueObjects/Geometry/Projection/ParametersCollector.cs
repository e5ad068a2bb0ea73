using System;
using System.Numerics;
using System.Threading;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// A write-once-then-read-only collector of chunked native parameter lists, one per producer thread.
/// Buffers are stored in a fixed set of doubling segments allocated on demand; once a segment exists
/// it is never moved or reallocated while the collector is being written to. <see cref="Build" />
/// closes the write phase and hands ownership of the registered buffers to the returned snapshot.
/// </summary>
internal sealed class ParametersCollector<T> : IDisposable
    where T : unmanaged
{
    private readonly ThreadLocalParamsBuffer[][] _segments = new ThreadLocalParamsBuffer[BufferSegmentLayout.MaxSegments][];

    private int _count;
    private bool _built;

    /// <summary>
    /// Registers and returns a new native list for a single producer thread. Thread-safe &#8212; may
    /// be called concurrently from any number of threads. Segments grow by doubling, so the number
    /// of allocations is O(log n) in total registered buffers and no already-registered buffer is
    /// ever moved. Must not be called after <see cref="Build" />.
    /// </summary>
    public ThreadLocalParamsBuffer CreateBuffer()
    {
        if (_built)
        {
            throw new InvalidOperationException("ParametersCollector: write phase is closed (Build was already called).");
        }

        int globalIndex = Interlocked.Increment(ref _count) - 1;
        BufferLocation location = BufferSegmentLayout.GetBufferLocation(globalIndex);

        ref ThreadLocalParamsBuffer[]? slot = ref _segments[location.SegmentIndex];
        ThreadLocalParamsBuffer[]? segment = Volatile.Read(ref slot);

        if (segment is null)
        {
            // Double-checked init: the rare case of two threads both getting here before either
            // installs the segment &#8212; the loser's array is discarded after the CAS picks a winner.
            ThreadLocalParamsBuffer[] created = new ThreadLocalParamsBuffer[location.SegmentSize];
            segment = Interlocked.CompareExchange(ref slot, created, null) ?? created;
        }

        ThreadLocalParamsBuffer buffer = new ThreadLocalParamsBuffer();
        // publish the fully-constructed instance &#8212; reader threads see either null or a fully
        // constructed buffer
        Volatile.Write(ref segment[location.BufferIndexWithinSegment], buffer);
        return buffer;
    }

    /// <summary>
    /// Closes the write phase and returns a snapshot of every buffer registered so far, in
    /// registration order. Must only be called once, after all producer threads have finished
    /// registering. The snapshot owns the buffers and frees them on
    /// <see cref="CollectedParamBuffers.Dispose" />.
    /// </summary>
    public CollectedParamBuffers Build()
    {
        if (_built)
        {
            throw new InvalidOperationException("ParametersCollector: Build was already called.");
        }

        _built = true;
        return new CollectedParamBuffers(_segments, _count);
    }

    /// <summary>
    /// Frees any buffers that were registered but never made it into a built snapshot &#8212; e.g.
    /// on an unwind path. After <see cref="Build" />, the snapshot returned by that call owns
    /// disposal of the buffers it references, and this becomes a no-op.
    /// </summary>
    public void Dispose()
    {
        if (_built)
        {
            return;
        }

        for (int i = 0, count = _count; i < count; ++i)
        {
            BufferLocation location = BufferSegmentLayout.GetBufferLocation(i);
            _segments[location.SegmentIndex][location.BufferIndexWithinSegment]
               .Dispose();
        }

        _count = 0;
    }

    private readonly record struct BufferLocation(int SegmentIndex, int BufferIndexWithinSegment, int SegmentSize);

    private static class BufferSegmentLayout
    {
        private const int FirstSegmentShift = 4; // first segment holds 2^FirstSegmentShift buffers
        private const int FirstSegmentSize = 1 << FirstSegmentShift; // 16

        // enough segments for every non-negative int index
        public const int MaxSegments = 32;

        // Segment 0 holds indices [0, FirstSegmentSize); every later segment k holds
        // FirstSegmentSize << (k - 1) buffers starting at that same global index, so the segment and
        // the offset within it follow from a single Log2 in constant time.
        public static BufferLocation GetBufferLocation(int bufferGlobalIndex)
        {
            if (bufferGlobalIndex < FirstSegmentSize)
            {
                return new BufferLocation(0, bufferGlobalIndex, FirstSegmentSize);
            }

            int segmentIndex = BitMath.Log2((uint)bufferGlobalIndex >> FirstSegmentShift);
            int segmentSize = FirstSegmentSize << segmentIndex;
            int bufferIndexWithinSegment = bufferGlobalIndex - segmentSize;
            return new BufferLocation(segmentIndex + 1, bufferIndexWithinSegment, segmentSize);
        }
    }

    /// <summary>
    /// Snapshot of every buffer registered before <see cref="ParametersCollector{T}.Build" />
    /// was called. Owns those buffers and frees them on <see cref="Dispose" />.
    /// </summary>
    internal sealed class CollectedParamBuffers : IDisposable
    {
        private readonly ThreadLocalParamsBuffer[][] _segments;

        internal CollectedParamBuffers(ThreadLocalParamsBuffer[][] segments, int count)
        {
            _segments = segments;
            Count = count;
        }

        public int Count { get; }

        public ThreadLocalParamsBuffer this[int index]
        {
            get
            {
                BufferLocation location = BufferSegmentLayout.GetBufferLocation(index);
                return _segments[location.SegmentIndex][location.BufferIndexWithinSegment];
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < Count; ++i)
            {
                BufferLocation location = BufferSegmentLayout.GetBufferLocation(i);
                _segments[location.SegmentIndex][location.BufferIndexWithinSegment]
                   .Dispose();
            }
        }
    }

    internal sealed class ThreadLocalParamsBuffer : IDisposable
    {
        public ChunkedNativeList<T> List = new ChunkedNativeList<T>();

        public void Dispose()
        {
            List.Dispose();
        }
    }
}
