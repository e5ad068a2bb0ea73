/*
 * Holds one cell's edges as separate coordinate and index columns in arena memory, padded so
 * vector loads can read whole blocks. The three factories copy edges from the silhouette list,
 * from the grid's coordinate pool, or from a parent set by local position. Each stores the source
 * index in Indices; a copy from a parent keeps the parent's stored index, so nested sub-cells
 * still refer to the original edges. Empty input gives the default value, whose IsValid is false.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections
{
    /// <summary>
    /// Edges of a single cell in Structure of Arrays for SIMD.
    /// </summary>
    internal readonly unsafe struct CellSoAEdges
    {
        /// <summary>
        /// Raw column pointers into memory handed out by the arena; nothing here frees them.
        /// </summary>
        private readonly float* _startX;
        private readonly float* _startY;
        private readonly float* _endX;
        private readonly float* _endY;
        private readonly int* _indices;

        /// <summary>
        /// PaddedCount bounds every span; OriginalCount is the number of real edges, and the
        /// remaining slots repeat the last one.
        /// </summary>
        public readonly int PaddedCount;
        public readonly int OriginalCount;

        /// <summary>
        /// Every factory returns default for empty input, and a default has PaddedCount zero, so
        /// this separates "no edges" from a real list.
        /// </summary>
        public bool IsValid => PaddedCount > 0;

        /// <summary>
        /// Spans cover the padded length, so readers that want only real edges must stop at
        /// OriginalCount.
        /// </summary>
        public ReadOnlySpan<float> StartX
        { 
            [MethodImpl(MethodImplOptions.AggressiveInlining)] 
            get => new(_startX, PaddedCount); 
        }

        public ReadOnlySpan<float> StartY
        { 
            [MethodImpl(MethodImplOptions.AggressiveInlining)] 
            get => new(_startY, PaddedCount); 
        }

        public ReadOnlySpan<float> EndX
        { 
            [MethodImpl(MethodImplOptions.AggressiveInlining)] 
            get => new(_endX, PaddedCount); 
        }

        public ReadOnlySpan<float> EndY
        { 
            [MethodImpl(MethodImplOptions.AggressiveInlining)] 
            get => new(_endY, PaddedCount); 
        }

        public ReadOnlySpan<int> Indices
        { 
            [MethodImpl(MethodImplOptions.AggressiveInlining)] 
            get => new(_indices, PaddedCount); 
        }
        
        internal CellSoAEdges(float* startX, float* startY, float* endX, float* endY, int* indices, int paddedCount, int originalCount)
        {
            _startX = startX;
            _startY = startY;
            _endX = endX;
            _endY = endY;
            _indices = indices;
            PaddedCount = paddedCount;
            OriginalCount = originalCount;
        }

        private CellSoAEdges(in AllocatedCellBuffers buffers, int originalCount)
            : this(buffers.StartX, buffers.StartY, buffers.EndX, buffers.EndY, buffers.Indices, buffers.PaddedCount, originalCount)
        {
        }

        /// <summary>
        /// Indices receives positions in edges, which later become the edge index of each stored
        /// param.
        /// </summary>
        internal static CellSoAEdges CreateFromIndices(ReadOnlySpan<int> edgeIndices,
                                                       in NativeList<ProjectedEdge> edges,
                                                       NativeArena arena)
        {
            var count = edgeIndices.Length;
            if (count == 0)
            {
                return default;
            }

            var buffers = AllocBuffers(count, arena);
            for (var i = 0; i < count; i++)
            {
                var idx = edgeIndices[i];
                var edge = edges[idx];
                buffers.StartX[i] = edge.Start.X;
                buffers.StartY[i] = edge.Start.Y;
                buffers.EndX[i] = edge.End.X;
                buffers.EndY[i] = edge.End.Y;
                buffers.Indices[i] = idx;
            }
            buffers.PadLast(count);

            return new CellSoAEdges(in buffers, originalCount: count);
        }

        /// <summary>
        /// Same copy as CreateFromIndices, but it reads the grid's coordinate pool and stores pool
        /// positions in Indices.
        /// </summary>
        internal static CellSoAEdges CreateFromCoords(ReadOnlySpan<int> edgeIndices,
                                                      ReadOnlySpan<IntersectionGridBuilder.ProjectedEdgeCoords> coords,
                                                      NativeArena arena)
        {
            var count = edgeIndices.Length;
            if (count == 0)
            {
                return default;
            }

            var buffers = AllocBuffers(count, arena);
            for (var i = 0; i < count; i++)
            {
                var idx = edgeIndices[i];
                var edge = coords[idx];
                buffers.StartX[i] = edge.Start.X;
                buffers.StartY[i] = edge.Start.Y;
                buffers.EndX[i] = edge.End.X;
                buffers.EndY[i] = edge.End.Y;
                buffers.Indices[i] = idx;
            }
            buffers.PadLast(count);

            return new CellSoAEdges(in buffers, originalCount: count);
        }

        /// <summary>
        /// Copies the entries at the given parent positions. Indices takes the parent's stored
        /// index, not the local position p, so the link to the original edge survives every level
        /// of subdivision. Example: if parent entry 7 stores 42 and localIndices[0] is 7, the
        /// sub-cell's entry 0 stores 42.
        /// </summary>
        internal static CellSoAEdges CreateSubCell(in CellSoAEdges parent,
                                                   ReadOnlySpan<int> localIndices,
                                                   NativeArena arena)
        {
            var count = localIndices.Length;
            if (count == 0)
            {
                return default;
            }

            var buffers = AllocBuffers(count, arena);
            var pSx = parent._startX;
            var pSy = parent._startY;
            var pEx = parent._endX;
            var pEy = parent._endY;
            var pIdx = parent._indices;

            for (var i = 0; i < count; i++)
            {
                var p = localIndices[i];
                buffers.StartX[i] = pSx[p];
                buffers.StartY[i] = pSy[p];
                buffers.EndX[i] = pEx[p];
                buffers.EndY[i] = pEy[p];
                buffers.Indices[i] = pIdx[p];
            }
            buffers.PadLast(count);

            return new CellSoAEdges(in buffers, originalCount: count);
        }

        /// <summary>
        /// Five columns of the padded length, all from the same arena.
        /// </summary>
        private static AllocatedCellBuffers AllocBuffers(int count, NativeArena arena)
        {
            var padded = Simd.PadToWidth(count);
            return new AllocatedCellBuffers(
                arena.Alloc<float>(padded),
                arena.Alloc<float>(padded),
                arena.Alloc<float>(padded),
                arena.Alloc<float>(padded),
                arena.Alloc<int>(padded),
                padded);
        }

        private readonly struct AllocatedCellBuffers
        {
            public readonly float* StartX;
            public readonly float* StartY;
            public readonly float* EndX;
            public readonly float* EndY;
            public readonly int* Indices;
            public readonly int PaddedCount;

            public AllocatedCellBuffers(float* startX, float* startY, float* endX, float* endY, int* indices, int paddedCount)
            {
                StartX = startX;
                StartY = startY;
                EndX = endX;
                EndY = endY;
                Indices = indices;
                PaddedCount = paddedCount;
            }

            /// <summary>
            /// Fills slots originalCount to PaddedCount − 1 with copies of the last real edge, so
            /// vector lanes past the real data hold an actual edge. For example, 5 edges padded to
            /// 8 make slots 5, 6 and 7 repeat slot 4. Does nothing for zero edges or when there is
            /// no padding.
            /// </summary>
            public void PadLast(int originalCount)
            {
                if (originalCount <= 0 || originalCount >= PaddedCount)
                {
                    return;
                }

                var last = originalCount - 1;
                var sx = StartX[last];
                var sy = StartY[last];
                var ex = EndX[last];
                var ey = EndY[last];
                var idx = Indices[last];
                for (var j = originalCount; j < PaddedCount; j++)
                {
                    StartX[j] = sx;
                    StartY[j] = sy;
                    EndX[j] = ex;
                    EndY[j] = ey;
                    Indices[j] = idx;
                }
            }
        }
    }
}
