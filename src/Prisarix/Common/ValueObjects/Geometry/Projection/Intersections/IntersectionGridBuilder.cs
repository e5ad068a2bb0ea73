using System;
using System.Numerics;
using Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// Builds the spatial grid for intersection detection.
/// The grid accelerates neighbor lookups: instead of O(n*m) comparisons,
/// only edges in the same cell (or adjacent cells) are compared.
/// </summary>
internal static partial class IntersectionGridBuilder
{
    #region Constants

    /// <summary>
    /// Minimum grid dimension per axis (1 = no subdivision on that axis).
    /// </summary>
    private const int MinGridDim = 1;

    /// <summary>
    /// Maximum grid dimension per axis.
    /// </summary>
    private const int MaxGridDim = 2048;

    /// <summary>
    /// Number of int slots per cell used for arena allocation sizing.
    /// </summary>
    private const int IntSlotsPerCell = 12;

    /// <summary>
    /// Estimated edges per cell for arena allocation sizing.
    /// </summary>
    private const int EdgesPerCellEstimate = 4;

    /// <summary>
    /// Headroom in bytes added to arena size to prevent wasteful extra blocks
    /// from arena alignment overhead.
    /// </summary>
    private const int ArenaHeadroomBytes = 4096;

    /// <summary>
    /// Minimum arena size in bytes. Prevents excessive overhead for small projections
    /// where the computed size would be below the arena's allocation granularity.
    /// </summary>
    private const int MinArenaBytes = 64 * 1024;

    /// <summary>
    /// Estimated bytes per edge for the non-silhouette coordinate pool:
    /// two <see cref="Vector2"/> endpoints (8 + 8 bytes).
    /// </summary>
    private const int NonSilCoordsBytesPerEdge = 16;

    /// <summary>
    /// Doubles the rasterization buffer for corner crossings where the DDA emits
    /// up to two extra cell entries per corner crossing.
    /// </summary>
    private const int DdaCornerCrossingMultiplier = 2;

    /// <summary>
    /// Ratio of cell size to average silhouette segment length.
    /// A value greater than 1.0 ensures segments are roughly smaller than cells,
    /// which means each segment touches at most 2-3 cells on average.
    /// </summary>
    private const float CellSizeToSegmentRatio = 1.5f;

    /// <summary>
    /// Threshold for near-zero denominator in ray-AABB intersection.
    /// Edges with |delta| below this are treated as axis-aligned.
    /// </summary>
    private const float NearZeroDelta = 1e-20f;

    /// <summary>
    /// Tolerance for DDA corner-crossing detection: when |tMaxX - tMaxY| is within this
    /// bound the ray passes exactly through a cell corner, so both adjacent cells are added
    /// and both step variables advance simultaneously.
    /// </summary>
    private const float CornerCrossingTolerance = 1e-7f;

    /// <summary>
    /// When the edge AABB spans at most this many cells (total count), all cells in the
    /// bounding box are enumerated directly instead of running the DDA raster.
    /// This avoids per-step overhead (floating-point comparisons, direction checks)
    /// for the vast majority of edges in typical CAD models where most segments
    /// are shorter than one grid cell.
    /// </summary>
    private const int DdaBboxThreshold = 8;

    #endregion

    /// <summary>
    /// Converts 2D cell coordinates to a flat CSR array index using column-major order.
    /// </summary>
    /// <param name="cellX">Cell X index in <c>[0, CellsX)</c>.</param>
    /// <param name="cellY">Cell Y index in <c>[0, CellsY)</c>.</param>
    /// <param name="cellsY">Number of cells along the Y axis.</param>
    /// <returns>Flat index into the CSR offset array.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static int FlattenCellIndex(int cellX, int cellY, int cellsY) => cellX * cellsY + cellY;

    /// <summary>
    /// Converts a flat CSR array index back to 2D cell coordinates.
    /// Inverse of <see cref="FlattenCellIndex"/>.
    /// </summary>
    /// <param name="flatIndex">Flat index from the CSR offset array.</param>
    /// <param name="cellsY">Number of cells along the Y axis.</param>
    /// <returns>Cell coordinates as <c>(X, Y)</c>.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static (int X, int Y) UnflattenCellIndex(int flatIndex, int cellsY) =>
        (flatIndex / cellsY, flatIndex % cellsY);

    /// <summary>
    /// Determines the grid dimension along one axis by dividing the bounding dimension by the cell size,
    /// clamped to the valid range.
    /// </summary>
    /// <param name="minCoordinate">Minimum coordinate of the silhouette bounding box along this axis.</param>
    /// <param name="maxCoordinate">Maximum coordinate of the silhouette bounding box along this axis.</param>
    /// <param name="cellSize">Target cell size. Must be positive.</param>
    /// <returns>Number of grid cells along this axis, in <c>[<see cref="MinGridDim"/>, <see cref="MaxGridDim"/>]</c>.</returns>
    private static int GetGridDim(float minCoordinate, float maxCoordinate, float cellSize)
        => Math.Clamp(checked((int)Math.Ceiling((maxCoordinate - minCoordinate) / cellSize)), MinGridDim, MaxGridDim);

    #region Types

    /// <summary>
    /// Cold-path coordinate data for a non-silhouette edge.
    /// Stored in a separate array indexed by the global edge identifier,
    /// keeping the hot grid data (3 ints per edge) free of skip candidates.
    /// </summary>
    internal readonly struct ProjectedEdgeCoords(Vector2 start, Vector2 end)
    {
        public readonly Vector2 Start = start;
        public readonly Vector2 End = end;
    }

    /// <summary>
    /// Flat view over the non-silhouette coordinate buffer.
    /// Avoids per-element bounds checks when reading coordinates during cell iteration.
    /// </summary>
    internal readonly unsafe struct NonSilhouetteCoords(ProjectedEdgeCoords* coords, int count)
    {
        public int Count { get; } = count;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public ReadOnlySpan<ProjectedEdgeCoords> AsSpan() => new(coords, Count);
    }

    /// <summary>
    /// Immutable parameters describing the grid layout computed from projection geometry.
    /// </summary>
    internal readonly record struct GridDivisionParameters(
        int CellsX,
        int CellsY,
        float CellWidth,
        float CellHeight)
    {
    }

    /// <summary>
    /// Ready-to-use spatial grid for intersection detection.
    /// Holds the pre-built cell array and the arena backing it.
    /// </summary>
    /// <remarks>
    /// The arena memory (including cell entries) must be kept alive
    /// until <see cref="Dispose"/> is called. After calling
    /// <see cref="Dispose"/>, all pointers become invalid.
    /// </remarks>
    internal readonly unsafe struct IntersectionGrid(
        NativeArena arena,
        ParallelIntersectionFinder.CellEntry* cells,
        int cellCount,
        NonSilhouetteCoords nonSilCoords) : IDisposable
    {
        /// <summary>Backing arena that owns all allocations.</summary>
        private readonly NativeArena _arena = arena;

        /// <summary>Pre-built cell array (non-empty cells only).</summary>
        private readonly ParallelIntersectionFinder.CellEntry* _cells = cells;

        /// <summary>Number of non-empty cell entries in the array.</summary>
        internal readonly int CellCount = cellCount;

        /// <summary>Pool of non-silhouette endpoint coordinates indexed by global edge id.</summary>
        internal readonly NonSilhouetteCoords NonSilCoords = nonSilCoords;

        /// <summary>The non-empty cell at <paramref name="index"/>, in <c>[0, CellCount)</c>; not range-checked.</summary>
        internal ref readonly ParallelIntersectionFinder.CellEntry this[int index] => ref _cells[index];

        /// <summary>
        /// Releases the arena, which invalidates every cell view and the coordinate pool at once.
        /// </summary>
        public void Dispose() => _arena.Dispose();
    }

    /// <summary>
    /// Internal container for a compressed sparse row (CSR) layer.
    /// </summary>
    private readonly ref struct CsrLayer(Span<int> counts, Span<int> offsets, Span<int> flatIndices)
    {
        /// <summary>Per-cell edge count. Length = <c>CellsX * CellsY</c>.</summary>
        public readonly Span<int> Counts = counts;

        /// <summary>Prefix-sum offset array. Length = <c>CellsX * CellsY + 1</c>.</summary>
        public readonly Span<int> Offsets = offsets;

        /// <summary>Flat edge index array for this layer.</summary>
        public readonly Span<int> FlatIndices = flatIndices;
    }

    #endregion

    #region Dimension computation

    /// <summary>
    /// Computes grid parameters from the projection geometry.
    /// </summary>
    /// <remarks>
    /// The grid adapts to the silhouette size and average edge length.
    /// </remarks>
    /// <param name="silhouetteEdges">Classified projected edges.</param>
    /// <param name="silhouetteBbox">2D bounding box of the silhouette edges.</param>
    /// <param name="divisionParameters">
    /// When the method returns <c>true</c>, contains the computed grid parameters;
    /// otherwise, a default (zero) instance.
    /// </param>
    /// <returns><c>true</c> if the silhouette is non-degenerate and a grid was produced;
    /// <c>false</c> if no silhouette edges exist or the bounding box is zero-size.</returns>
    internal static bool TryGetGridDivisionParameters(
            in NativeList<ProjectedEdge> silhouetteEdges,
            in BoundingBox silhouetteBbox,
            out GridDivisionParameters divisionParameters)
    {
        var avgLength = 0.0f;
        for (var i = 0; i < silhouetteEdges.Count; i++)
        {
            var e = silhouetteEdges[i];
            avgLength += Vector2.Distance(e.Start, e.End);
        }

        // The cell size is 1.5 times the mean silhouette edge length. For example, four edges of
        // length 2 give 2 * 1.5 = 3. An empty list yields 0 and is rejected below.
        avgLength = (silhouetteEdges.Count > 0 ? avgLength / silhouetteEdges.Count : 0.0f) * CellSizeToSegmentRatio;

        // Degenerate case: every silhouette vertex coincides. Avoids the
        // subsequent division by zero that would produce NaN and throw OverflowException.
        if (avgLength < CornerCrossingTolerance)
        {
            divisionParameters = default;

            return false;
        }

        // For example, a box 10 wide with a cell size of 3 gives ceil(10 / 3.0) = 4 cells. The
        // clamp to 1..2048 means a very large box can end up with cells wider than avgLength, and
        // a zero-width box still gets one cell.
        var cellsX = GetGridDim(silhouetteBbox.MinX, silhouetteBbox.MaxX, avgLength);
        var cellsY = GetGridDim(silhouetteBbox.MinY, silhouetteBbox.MaxY, avgLength);

        // The cell size is recomputed so the cells tile the box exactly. In the example above, 10
        // / 4 gives a width of 2.5 rather than 3.
        var width = (silhouetteBbox.MaxX - silhouetteBbox.MinX) / cellsX;
        var height = (silhouetteBbox.MaxY - silhouetteBbox.MinY) / cellsY;

        // Defensive: if float arithmetic yields sub-tolerance cell dims despite
        // the avgLength guard, avoid a divide-by-zero later in the pipeline.
        if (width < CornerCrossingTolerance || height < CornerCrossingTolerance)
        {
            divisionParameters = default;

            return false;
        }

        divisionParameters = new(cellsX, cellsY, width, height);

        return true;
    }

    #endregion

    #region Building

    /// <summary>
    /// Rasterizes projected edges into the grid, building CSR layers for
    /// both silhouette and non-silhouette edges.
    /// </summary>
    /// <remarks>
    /// Allocates an arena block large enough for cell entries, CSR arrays, and
    /// coordinate pool.
    /// </remarks>
    /// <param name="edges">Classified projected edges.</param>
    /// <param name="gridDivisionParams">Grid dimensions and cell size from <see cref="TryGetGridDivisionParameters"/>.</param>
    /// <param name="silhouetteBbox">2D bounding box of the silhouette edges, used as the grid origin.</param>
    /// <returns>The built <see cref="IntersectionGrid"/>, ready for parallel intersection detection.</returns>
    internal static IntersectionGrid Build(
            ClassifiedProjectedEdges edges,
            in GridDivisionParameters gridDivisionParams,
            in BoundingBox silhouetteBbox)
    {
        // Sizes are computed in long, because 2048 * 2048 = 4,194,304 cells multiplied by the slot
        // estimates would exceed int.
        var totalCells = (long)gridDivisionParams.CellsX * gridDivisionParams.CellsY;
        var totalEdges = (long)edges.Silhouette.Count + edges.NonSilhouette.Count;
        // This is only an estimate. For example, 100 cells and 50 edges of which 20 are
        // non-silhouette give 100*12*4 + 50*4*4 + 20*16 + 4096 = 10,016 bytes, which is raised to
        // the 64 KiB minimum.
        var arenaBytes = Math.Max(
            (totalCells * IntSlotsPerCell * EdgesPerCellEstimate) + (totalEdges * EdgesPerCellEstimate * 4L) +
            (edges.NonSilhouette.Count * (long)NonSilCoordsBytesPerEdge) + ArenaHeadroomBytes,
            MinArenaBytes);
        var arena = new NativeArena(arenaBytes);

        // On success the arena is owned by the returned grid and freed by its Dispose. On any
        // failure it is freed here before the exception is rethrown.
        try
        {
            return BuildGrid(edges, gridDivisionParams, silhouetteBbox, arena);
        }
        catch
        {
            arena.Dispose();

            throw;
        }
    }

    /// <summary>
    /// Core build logic: AABB→cell rasterization, CSR layer construction, and cell enumeration.
    /// <para>
    /// The grid cache enables skipping silhouette sets whose CSR slice is empty — no intersection is possible
    /// because at least one set in every candidate must be non-empty.
    /// </para>
    /// </summary>
    private static IntersectionGrid BuildGrid(
            ClassifiedProjectedEdges edges,
            in GridDivisionParameters gridDivisionParams,
            in BoundingBox silhouetteBbox,
            NativeArena arena)
    {
        // Phase A — silhouette CSR
        var totalCells = gridDivisionParams.CellsX * gridDivisionParams.CellsY;
        // A DDA walk emits one cell per axis step, at most CellsX + CellsY - 1 cells, and each
        // corner crossing can add up to two more. Doubling CellsX + CellsY + 1 covers that worst
        // case. The bounding-box path emits at most DdaBboxThreshold cells, which also fits
        // because the smallest grid (1x1) gives a buffer of 6 and a bounding box there holds only
        // one cell.
        var bufferLength = 2 * (gridDivisionParams.CellsX + gridDivisionParams.CellsY + 1);
        var cellBuffer = arena.AllocSpan<int>(bufferLength);

        var silhouetteEdges = edges.Silhouette;
        // A default span is empty, which selects the unfiltered count and fill for the silhouette
        // layer.
        var silLayer = BuildCsrLayer(silhouetteEdges, silhouetteBbox, gridDivisionParams, totalCells, cellBuffer, arena, default);

        // Phase B — non-silhouette CSR with grid caching (filter against silhouette layer)
        var nonSilhouetteEdges = edges.NonSilhouette;

        // Pre-build the flat pool of non-silhouette endpoint coordinates.
        var nonSilCoords = BuildNonSilhouetteCoords(nonSilhouetteEdges, arena);
        // This must run after the silhouette layer is built, because it reads silLayer.Counts as
        // its filter. Non-silhouette edges are stored only in cells that already hold a silhouette
        // edge.
        var nsLayer = BuildCsrLayer(nonSilhouetteEdges, silhouetteBbox, gridDivisionParams, totalCells, cellBuffer, arena, silLayer.Counts);

        // Phase C — build result cells (zero-allocation Span slices via unsafe array access)
        return BuildIntersectionGrid(totalCells, silLayer, nsLayer, gridDivisionParams, silhouetteBbox, arena, nonSilCoords);
    }

    /// <summary>
    /// Pre-computes cell entries (non-empty cells only) from the CSR layers.
    /// Stores zero-allocation views over each cell's silhouette and
    /// non-silhouette edge indices with the cell's owner bounds.
    /// </summary>
    private static unsafe IntersectionGrid BuildIntersectionGrid(
        int totalCells,
        CsrLayer silLayer,
        CsrLayer nsLayer,
        in GridDivisionParameters gridParams,
        in BoundingBox silhouetteBbox,
        NativeArena arena,
        NonSilhouetteCoords nonSilCoords)
    {
        // Pass 1: count non-empty cells.
        var nonEmptyCells = 0;

        for (var i = 0; i < totalCells; i++)
        {
            var silCount = silLayer.Counts[i];

            // A cell is kept only if it has at least one silhouette edge and at least two edges in
            // total. A single edge has nothing to cross. This condition must match the one in the
            // fill pass below, because the cell array is sized from this count.
            if (silCount == 0 || silCount + nsLayer.Counts[i] < 2)
            {
                continue;
            }
            nonEmptyCells++;
        }

        // Pass 2: fill cell array.
        var cells = arena.Alloc<ParallelIntersectionFinder.CellEntry>(nonEmptyCells);

        // Pre-hoist constants to locals to avoid struct-field re-read in the loop.
        var cellsX = gridParams.CellsX;
        var cellsY = gridParams.CellsY;
        var cellWidth = gridParams.CellWidth;
        var cellHeight = gridParams.CellHeight;
        var silMinX = silhouetteBbox.MinX;
        var silMinY = silhouetteBbox.MinY;

        var cellIdx = 0;

        // Pin both CSR flat-index buffers for the whole loop so cell pointers
        // are stable and JIT does not re-bound-check per iteration.
        fixed (int* poolSilPtr = &silLayer.FlatIndices.GetPinnableReference())
        fixed (int* poolNsPtr = &nsLayer.FlatIndices.GetPinnableReference())
        {
            for (var i = 0; i < totalCells; i++)
            {
                var silCount = silLayer.Counts[i];

                if (silCount == 0)
                {
                    continue;
                }

                var nsCount = nsLayer.Counts[i];

                // Same rule as the counting pass, so cellIdx ends exactly at nonEmptyCells. For
                // example, 1 silhouette edge plus 0 others is skipped, and 1 plus 1 is kept.
                if (silCount + nsCount < 2)
                {
                    continue;
                }

                var silIndices = new ParallelIntersectionFinder.CellEdgeIndices(poolSilPtr + silLayer.Offsets[i], silCount);

                // A cell can hold only silhouette edges (two or more). It then gets an empty
                // non-silhouette view instead of a pointer into the pool.
                var nsIndices = new ParallelIntersectionFinder.CellEdgeIndices();

                if (nsCount > 0)
                {
                    nsIndices = new(poolNsPtr + nsLayer.Offsets[i], nsCount);
                }

                // The index is column-major. For example, with cellsY = 5, flat index 13 gives (13
                // / 5, 13 % 5) = (2, 3).
                var (cellX, cellY) = UnflattenCellIndex(i, cellsY);

                // Border cells extend to infinity on their outer sides. Geometry clamped into an
                // edge cell from outside the silhouette bounding box still has an owner cell, and
                // the bounds still tile the whole plane without gaps.
                var ownerCellParams = new ParallelIntersectionFinder.OwnerCellParams(
                    cellX == 0 ? float.NegativeInfinity : silMinX + (cellX * cellWidth),
                    cellY == 0 ? float.NegativeInfinity : silMinY + (cellY * cellHeight),
                    cellX == cellsX - 1 ? float.PositiveInfinity : silMinX + ((cellX + 1) * cellWidth),
                    cellY == cellsY - 1 ? float.PositiveInfinity : silMinY + ((cellY + 1) * cellHeight));

                cells[cellIdx] = new(silIndices, nsIndices, ownerCellParams);

                cellIdx++;
            }
        }

        // The grid takes ownership of the arena, and the cells, CSR buffers and coordinate pool
        // all live in it.
        return new(arena, cells, nonEmptyCells, nonSilCoords);
    }

    #endregion

    #region AABB to cell rasterization

    /// <summary>
    /// Rasterizes a single 2D edge onto the grid, returning each cell index touched.
    /// <para>
    /// Small edge bounding boxes take a direct scalar path; longer edges fall through to the DDA.
    /// See <see cref="DdaBboxThreshold"/>.
    /// </para>
    /// </summary>
    /// <param name="edge">Projected edge whose 2D AABB defines the cells to emit.</param>
    /// <param name="silhouetteBbox">Grid origin used to convert <c>MinX</c>/<c>MinY</c> to grid coordinates.</param>
    /// <param name="gridParams">Cell dimensions and count along each axis.</param>
    /// <param name="cellBuffer">Caller-owned scratch span with capacity at least
    /// <c>2 * (CellsX + CellsY + 1)</c>; written in traversal order starting at index 0.</param>
    /// <returns>Number of entries written to <paramref name="cellBuffer"/>.</returns>
    internal static int RasterizeCells(
            in ProjectedEdge edge,
            in BoundingBox silhouetteBbox,
            in GridDivisionParameters gridParams,
            Span<int> cellBuffer)
    {
        var x = silhouetteBbox.MinX;
        var y = silhouetteBbox.MinY;
        var w = gridParams.CellWidth;
        var h = gridParams.CellHeight;
        var cellsX = gridParams.CellsX;
        var cellsY = gridParams.CellsY;
        var lastCellX = cellsX - 1;
        var lastCellY = cellsY - 1;

        // Edge AABB — computed once, shared by both the small-edge fast path and the DDA path.
        var minGridX = Math.Min(edge.Start.X, edge.End.X);
        var maxGridX = Math.Max(edge.Start.X, edge.End.X);
        var minGridY = Math.Min(edge.Start.Y, edge.End.Y);
        var maxGridY = Math.Max(edge.Start.Y, edge.End.Y);

        // The int cast truncates toward zero, and the clamp pins any coordinate outside the
        // silhouette box into the first or last cell. Edges that stick out of the box are
        // therefore still recorded in the border cells.
        var negativeCellIndexX = Math.Clamp((int)((minGridX - x) / w), 0, lastCellX);
        var negativeCellIndexY = Math.Clamp((int)((minGridY - y) / h), 0, lastCellY);
        var positiveCellIndexX = Math.Clamp((int)((maxGridX - x) / w), 0, lastCellX);
        var positiveCellIndexY = Math.Clamp((int)((maxGridY - y) / h), 0, lastCellY);

        // Cells spanned by this edge's AABB. If the count is small, enumerate
        // every cell in the AABB directly instead of running the DDA — avoids DDA
        // setup arithmetic for typical short CAD-segment edges.
        var cellWidthInSegment = positiveCellIndexX - negativeCellIndexX + 1;
        var cellHeightInSegment = positiveCellIndexY - negativeCellIndexY + 1;

        // Small boxes enumerate every covered cell, for example 2x4 = 8 cells. A 3x3 box (9 cells)
        // goes to the DDA instead. The fast path may list cells the segment does not actually
        // touch, which only adds candidates and never drops any.
        if ((cellWidthInSegment * cellHeightInSegment) <= DdaBboxThreshold)
        {
            var emitted = 0;

            for (var cx = negativeCellIndexX; cx <= positiveCellIndexX; cx++)
            {
                for (var cy = negativeCellIndexY; cy <= positiveCellIndexY; cy++)
                {
                    cellBuffer[emitted++] = FlattenCellIndex(cx, cy, cellsY);
                }
            }

            return emitted;
        }

        // The DDA starts and ends in the clamped endpoint cells, so an edge that lies partly
        // outside the grid is walked only across its clamped cell range.
        var cellIndexX = Math.Clamp((int)((edge.Start.X - x) / w), 0, lastCellX);
        var cellIndexY = Math.Clamp((int)((edge.Start.Y - y) / h), 0, lastCellY);
        var endCellX = Math.Clamp((int)((edge.End.X - x) / w), 0, lastCellX);
        var endCellY = Math.Clamp((int)((edge.End.Y - y) / h), 0, lastCellY);

        // Same cell check
        if (cellIndexX == endCellX && cellIndexY == endCellY)
        {
            cellBuffer[0] = FlattenCellIndex(cellIndexX, cellIndexY, cellsY);

            return 1;
        }

        var deltaX = edge.End.X - edge.Start.X;
        var deltaY = edge.End.Y - edge.Start.Y;

        // Step direction per axis (-1, 0, +1) on the grid, paired with inverse-delta.
        var dirX = endCellX - cellIndexX;
        var dirY = endCellY - cellIndexY;
        var stepX = dirX > 0 ? 1 : dirX < 0 ? -1 : 0;
        var stepY = dirY > 0 ? 1 : dirY < 0 ? -1 : 0;
        // Each non-corner step moves exactly one axis by one cell, so the Manhattan distance
        // between the start and end cells bounds the number of steps. For example, going from
        // (1,1) to (4,3) takes 3 + 2 = 5 steps.
        var stepCount = Math.Abs(dirX) + Math.Abs(dirY);

        // Calculate ray parameters for traversal. Note the naming pattern: the ray
        // "hits" a boundary and "travels" across a cell. <c>maxHitX</c> is the ray
        // parameter where it crosses the next vertical cell boundary; <c>deltaHitX</c>
        // is the change in that parameter for crossing one full cell width.
        var (maxHitX, deltaHitX) = stepX == 0 || Math.Abs(deltaX) < NearZeroDelta
            ? (float.MaxValue, float.MaxValue)
            : (
                ((stepX > 0 ? x + ((cellIndexX + 1) * w) : x + (cellIndexX * w)) - edge.Start.X) / deltaX,
                Math.Abs(w / deltaX));

        var (maxHitY, deltaHitY) = stepY == 0 || Math.Abs(deltaY) < NearZeroDelta
            ? (float.MaxValue, float.MaxValue)
            : (
                ((stepY > 0 ? y + ((cellIndexY + 1) * h) : y + (cellIndexY * h)) - edge.Start.Y) / deltaY,
                Math.Abs(h / deltaY));

        // DDA traversal
        int currentCellX = cellIndexX, currentCellY = cellIndexY;
        var cellCount = 0;

        // Emit the start cell.
        cellBuffer[cellCount++] = FlattenCellIndex(currentCellX, currentCellY, cellsY);

        for (var step = 0; step < stepCount; step++)
        {
            // A negative difference means the next vertical boundary comes first along the ray. A
            // difference within the tolerance is treated as a corner crossing.
            var hitDelta = maxHitX - maxHitY;

            // When the ray crosses only one boundary type at this step
            // (either purely vertical or purely horizontal), advance that axis only.
            if (hitDelta < -CornerCrossingTolerance)
            {
                currentCellX += stepX;
                maxHitX += deltaHitX;
            }
            else if (hitDelta > CornerCrossingTolerance)
            {
                currentCellY += stepY;
                maxHitY += deltaHitY;
            }
            else
            {
                // Ray passes exactly through a cell corner: emit both adjacent cells
                // so owner-cell assignment is robust regardless of which the rounding
                // resolves to in the marginal case.
                var nextCellX = currentCellX + stepX;
                var nextCellY = currentCellY + stepY;

                // Each neighbour is emitted only if it lies inside the grid, so a corner crossing
                // on the grid border adds one entry rather than two.
                if ((uint)nextCellX < (uint)cellsX)
                {
                    cellBuffer[cellCount++] = FlattenCellIndex(nextCellX, currentCellY, cellsY);
                }

                if ((uint)nextCellY < (uint)cellsY)
                {
                    cellBuffer[cellCount++] = FlattenCellIndex(currentCellX, nextCellY, cellsY);
                }

                currentCellX = nextCellX;
                currentCellY = nextCellY;
                maxHitX += deltaHitX;
                maxHitY += deltaHitY;
                // A corner crossing moves both axes at once, which uses two of the Manhattan steps
                // counted in stepCount. Without this extra increment the loop would run past the
                // end cell.
                step++;
            }

            // Stop once the traversal leaves the grid.
            if ((uint)currentCellX >= (uint)cellsX || (uint)currentCellY >= (uint)cellsY)
            {
                break;
            }

            cellBuffer[cellCount++] = FlattenCellIndex(currentCellX, currentCellY, cellsY);
        }

        return cellCount;
    }

    /// <summary>
    /// Counts how many edges will be placed in each grid cell (unfiltered — all edges count).
    /// </summary>
    private static void CountEdgesPerCell(
        in NativeList<ProjectedEdge> edges,
        in BoundingBox silhouetteBbox,
        in GridDivisionParameters gridParams,
        Span<int> cellCounts,
        Span<int> cellBuffer)
    {
        for (var i = 0; i < edges.Count; i++)
        {
            var cellCount = RasterizeCells(edges[i], silhouetteBbox, gridParams, cellBuffer);

            for (var j = 0; j < cellCount; j++)
            {
                // An edge is counted once for each cell it was rasterized into, so one edge can
                // appear in several cells. A cell emitted twice for the same edge would be counted
                // twice.
                cellCounts[cellBuffer[j]]++;
            }
        }
    }

    /// <summary>
    /// Counts how many edges will be placed in each grid cell, filtered against a precomputed silhouette edge mask.
    /// A cell counts a candidate edge only if its silhouette set is non-empty.
    /// </summary>
    private static void CountEdgesPerCellFiltered(
        in NativeList<ProjectedEdge> edges,
        in BoundingBox silhouetteBbox,
        in GridDivisionParameters gridParams,
        Span<int> cellCounts,
        ReadOnlySpan<int> silhouetteCounts,
        Span<int> cellBuffer)
    {
        for (var i = 0; i < edges.Count; i++)
        {
            var cellCount = RasterizeCells(edges[i], silhouetteBbox, gridParams, cellBuffer);

            for (var j = 0; j < cellCount; j++)
            {
                var cellIndex = cellBuffer[j];

                // Cells without a silhouette edge are not counted, so no slots are reserved for
                // edges that could never be compared there.
                if (silhouetteCounts[cellIndex] > 0)
                {
                    cellCounts[cellIndex]++;
                }
            }
        }
    }

    /// <summary>
    /// Computes prefix sums of a per-cell count array into a new array of size <c>length + 1</c>,
    /// allocated from the supplied arena.
    /// <para>
    /// <c>result[0] = 0</c>, <c>result[i + 1] = result[i] + counts[i]</c> for all <c>i</c>.
    /// The last element is the total count.
    /// </para>
    /// </summary>
    private static Span<int> ComputePrefixSums(ReadOnlySpan<int> counts, int length, NativeArena arena)
    {
        var offsets = arena.AllocSpan<int>(length + 1);
        offsets[0] = 0;

        for (var i = 0; i < length; i++)
        {
            // For example, counts [2, 0, 3] give offsets [0, 2, 2, 5]. Cell i occupies
            // [offsets[i], offsets[i + 1]) in the flat index array.
            offsets[i + 1] = offsets[i] + counts[i];
        }

        return offsets;
    }

    /// <summary>
    /// Builds a compressed sparse row (CSR) layer from the given edges and silhouette cache.
    /// </summary>
    private static CsrLayer BuildCsrLayer(
        in NativeList<ProjectedEdge> edges,
        in BoundingBox silhouetteBbox,
        in GridDivisionParameters gridParams,
        int totalCells,
        Span<int> cellBuffer,
        NativeArena arena,
        ReadOnlySpan<int> filterMask)
    {
        // Phase 1: count edges per cell
        var counts = arena.AllocZeroedSpan<int>(totalCells);

        // Silhouette set is built first (no filter). Non-silhouette is filtered
        // against it (counting only occupied cells), so the result is a CSR of
        // cells where both sets are non-empty.
        if (filterMask.IsEmpty)
        {
            CountEdgesPerCell(edges, silhouetteBbox, gridParams, counts, cellBuffer);
        }
        else
        {
            CountEdgesPerCellFiltered(edges, silhouetteBbox, gridParams, counts, filterMask, cellBuffer);
        }

        // Phase 2: prefix sum (length+1 for CSR)
        var offsets = ComputePrefixSums(counts, totalCells, arena);
        // The last prefix sum is the total number of (edge, cell) entries, and it sets the length
        // of the flat index array.
        var totalStored = offsets[totalCells];

        // Phase 3: fill indices array
        var flatIndices = arena.AllocSpan<int>(totalStored);
        var tempOffsets = arena.AllocSpan<int>(totalCells);
        // tempOffsets is a copy of the row starts and works as the per-cell write cursor during
        // filling, which keeps offsets intact for slicing later.
        offsets.Slice(0, totalCells).CopyTo(tempOffsets);

        var edgesReadOnlySpan = edges.AsReadOnlySpan();

        if (filterMask.IsEmpty)
        {
            FillFlatIndices(edgesReadOnlySpan, silhouetteBbox, gridParams, flatIndices, tempOffsets, cellBuffer);
        }
        else
        {
            FillFlatIndicesFiltered(edgesReadOnlySpan, silhouetteBbox, gridParams, flatIndices, tempOffsets, filterMask, cellBuffer);
        }

        return new(counts, offsets, flatIndices);
    }

    /// <summary>
    /// Copies all non-silhouette edge endpoints into a flat block-allocated array
    /// indexed by the original edge index.
    /// </summary>
    internal static unsafe NonSilhouetteCoords BuildNonSilhouetteCoords(
        in NativeList<ProjectedEdge> nonSilhouetteEdges,
        NativeArena arena)
    {
        var count = nonSilhouetteEdges.Count;
        // Entry i holds the endpoints of nonSilhouetteEdges[i], so positions in this pool match
        // positions in the non-silhouette list.
        var coords = arena.Alloc<ProjectedEdgeCoords>(count);
        var edgesSpan = nonSilhouetteEdges.AsReadOnlySpan();

        for (var i = 0; i < count; i++)
        {
            coords[i] = new(edgesSpan[i].Start, edgesSpan[i].End);
        }

        return new(coords, count);
    }

    #endregion
}
