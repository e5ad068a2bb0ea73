using System;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
///     Compressed Sparse Row uniform grid for accelerating spatial triangle queries in parallel processing.
/// </summary>
internal sealed class CsrUniformGrid2D : IDisposable
{
    /// <summary>
    ///     Minimum allocation size for the <see cref="NativeArena"/> backing CSR row buffers.
    /// </summary>
    private const long MinArenaBytes = 65536;

    /// <summary>
    ///     Cell size to use when the scene area is zero.
    /// </summary>
    private const float FallbackCellSize = 1f;

    /// <summary>
    ///     Divisor applied to the median coarse triangle size to obtain the reference coarse cell size.
    /// </summary>
    private const float CoarseMedianDivisor = 4f;

    /// <summary>
    ///     Constants controlling the tolerance relationship between relative to
    ///     triangle size, global position, and minimal floating point error.
    ///     Tuned empirically. Adjust if needed.
    /// </summary>
    private const float ToleranceFactorRelativeToTriSize = 1e-4f;
    private const float ToleranceFactorRelativeToTriGlobalPosition = 6e-7f;

    /// <summary>
    ///     Upper bound on grid cells a single triangle may touch before it is diverted to the
    ///     oversized-triangle list.
    /// </summary>
    private const int MaxCellsPerTriangle = 256;

    /// <summary>
    ///     Maximum total cell inserts in the fine grid, as a multiple of the triangle count.
    /// </summary>
    private const int MaxInsertsFactor = 10;

    /// <summary>
    ///     Maximum chunks per grid dimension. Each chunk covers <see cref="ChunkSize"/> × <see cref="ChunkSize"/>
    ///     cells and holds <see cref="CellsPerChunk"/> <c>{offset, count}</c> pairs.
    ///     1000 × 1000 chunks × 32768 bytes = 32 GB worst-case for a degenerate large-span/tiny-triangle scene.
    /// </summary>
    private const int MaxChunksPerAxis = 1000;

    /// <summary>
    ///     Bit-shift and mask for splitting a cell coordinate into a chunk index and a local index.
    /// </summary>
    private const int ChunkShift = 6;

    private const int ChunkSize = 1 << ChunkShift;  // 64
    private const int ChunkMask = ChunkSize - 1;     // 63

    /// <summary>
    ///     Number of <c>(offset, count)</c> int32 pairs per chunk.
    /// </summary>
    private const int CellsPerChunk = ChunkSize * ChunkSize;  // 4096 pairs * 8 B = 32768 B

    /// <summary>
    ///     Maximum cells per axis (<see cref="MaxChunksPerAxis"/> × <see cref="ChunkSize"/>).
    /// </summary>
    private const int MaxCellsPerAxis = 64000;

    /// <summary>
    ///     Number of int slots per grid cell in chunk memory: offset at index 0, count at index 1.
    /// </summary>
    private const int CellDataStride = 2;
    private const int CellOffsetIndex = 0;
    private const int CellCountIndex = 1;

    private const int SubGridShift = 2;
    private const int SubGridSize = 1 << SubGridShift; // 4
    private const int SubCellCount = SubGridSize * SubGridSize; // 16

    /// <summary>
    ///     Threshold above which a top-level cell gets subdivided into a
    ///     <see cref="SubGridSize"/> × <see cref="SubGridSize"/> grid for faster range queries.
    /// </summary>
    private const int HotCellThreshold = 512;

    /// <summary>
    ///     Maximum total sub-cell triangle references as a multiple of cell triangle count.
    ///     Cells whose sub-grid would exceed this budget keep a flat layout.
    /// </summary>
    private const float MaxSubGridDuplication = 4f;

    /// <summary>
    ///     Percentiles and divisors for the cell-size sweeps; the triangle size at each
    ///     percentile is tried with each divisor.
    /// </summary>
    private static readonly float[] FinePercentiles = [0.10f, 0.25f, 0.50f, 0.75f, 0.90f, 0.95f];
    private static readonly float[] CoarsePercentiles = [0.25f, 0.50f, 0.75f, 0.90f];
    private static readonly float[] CandidateDivisors = [1f, 2f, 4f];

    /// <summary>
    ///     Cell-size override. When non-<see langword="null"/>,
    ///     the adaptive search is bypassed and the grid uses the forced value, while
    ///     the coarse grid remains enabled so the oversized-triangle path is preserved.
    ///     Must be strictly positive when set; see <see cref="CsrUniformGrid2D(float?)"/>.
    /// </summary>
    private readonly float? _forcedCellSize;

    private NativeArena? _arena;
    private Vector2 _min;

    /// <summary>Fine grid layer, primarily for triangles fitting in the smaller grid.</summary>
    private GridLayer _fine;

    /// <summary>
    ///     Optional pre-computed sub-grids for heavily populated fine grid cells, keyed by flat index <c>cellY * GridWidth + cellX</c>.
    ///     Only present when <see cref="_hasSubGrids"/> is true.
    /// </summary>
    private NativeHashMap<int, SubGrid> _subGrids;
    private bool _hasSubGrids;

    /// <summary>
    ///     Optional coarse grid layer, for speedy lookup of larger triangles that don't fit in the fine grid but are still
    ///     small enough to be worth a second layer of queries.
    /// </summary>
    private GridLayer _coarse;
    private bool _hasCoarseGrid;
    private int _coarseTriangleCount;

    private int _oversizedCount;

    private ProjectionBasis _basis = ProjectionBasis.Standard;
    private SoATriangles _oversizedTriangles = SoATriangles.Empty;
    private bool _isEmpty = true;

    /// <summary>
    ///     Initialises the grid with an optional forced cell-size override.
    ///     When <paramref name="forcedCellSize"/> is non-<see langword="null"/>
    ///     the adaptive search is bypassed and every Build call uses the supplied value as
    ///     the fine-grid cell size. The coarse grid is unaffected (it uses its own adaptive
    ///     median-based size), so the oversized-triangle path remains exercised so that no big triangles
    ///     are dropped.
    /// </summary>
    /// <param name="forcedCellSize">Optional positive cell-size override; <see langword="null"/> to use the adaptive search.</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="forcedCellSize"/> is non-<see langword="null"/> but not strictly positive.</exception>
    public CsrUniformGrid2D(float? forcedCellSize = null)
    {
        // A null value passes this pattern; only set values of zero or below are rejected.
        if (forcedCellSize is <= 0f)
            throw new ArgumentOutOfRangeException(nameof(forcedCellSize));
        _forcedCellSize = forcedCellSize;
    }

    /// <summary>
    ///     Count of triangles that did not fit in either regular grid.
    /// </summary>
    public int OversizedCount => _oversizedCount;

    /// <summary>
    ///     Fine grid dimension, in cells.
    /// </summary>
    public int GridWidth => _fine.GridWidth;

    /// <summary>
    ///     Fine grid dimension, in cells.
    /// </summary>
    public int GridHeight => _fine.GridHeight;

    /// <summary>
    ///     Fine grid cell size, in world units.
    /// </summary>
    public float ActualCellSize => _fine.CellSize;

    /// <summary>
    ///     The projection basis this grid was built from, or <see cref="ProjectionBasis.Standard"/>
    ///     if <see cref="Build"/> has not yet been called.
    /// </summary>
    public ProjectionBasis Basis => _basis;

    /// <summary>
    ///     Triangles that fit in neither grid, packed as SoA.
    /// </summary>
    internal SoATriangles OversizedTriangles => _oversizedTriangles;

    /// <inheritdoc />
    public void Dispose()
    {
        ResetState();
    }

    /// <summary>
    /// The arena is disposed last. Sub-grids, oversized triangles and row data all point into it,
    /// so nothing may read them after this.
    /// </summary>
    private unsafe void ResetState()
    {
        _isEmpty = true;
        _min = default;

        FreeChunkPtrs(_fine.ChunkPtrs, _fine.ChunkPtrsLen);
        if (_fine.RowOffsets != null)
            NativeMemory.Free(_fine.RowOffsets);
        _fine = default;

        // The map is only valid when _hasSubGrids is set, so it is disposed only then.
        if (_hasSubGrids)
        {
            _subGrids.Dispose();
            _hasSubGrids = false;
        }

        _hasCoarseGrid = false;

        FreeChunkPtrs(_coarse.ChunkPtrs, _coarse.ChunkPtrsLen);
        if (_coarse.RowOffsets != null)
            NativeMemory.Free(_coarse.RowOffsets);
        _coarse = default;

        _coarseTriangleCount = 0;
        _oversizedCount = 0;
        _oversizedTriangles = SoATriangles.Empty;

        if (_arena is not null)
        {
            _arena.Dispose();
            _arena = null;
        }
    }

    private static unsafe void FreeChunkPtrs(int** ptrs, int len)
    {
        if (ptrs == null)
            return;
        for (var ci = 0; ci < len; ci++)
        {
            if (ptrs[ci] != null)
                NativeMemory.Free(ptrs[ci]);
        }
        NativeMemory.Free(ptrs);
    }

    /// <summary>
    ///     Build the grid from a scene's triangle data. The scene is walked several times over
    ///     fixed grid bounds computed from the adaptive cell size. Follows pipeline:
    ///     <list type="number">
    ///       <item><description>Derive cell size and allocate the flat row buffers.</description></item>
    ///       <item><description>Count × offset × fill; oversized triangles fall back to <c>OversizedBuilder</c>.</description></item>
    ///       <item><description>Build sub-grids for hot fine cells.</description></item>
    ///       <item><description>Pack oversized triangles into SIMD-padded SoA.</description></item>
    ///     </list>
    /// </summary>
    /// <param name="scene">Scene to build from.</param>
    /// <param name="basis"> <see cref="ProjectionBasis"/> built from scene camera paramaters.</param>
    /// <param name="culledMeshes">Span indicating which meshes in the scene have been culled. Only unculled triangles are added to the grid. An empty span indicates all meshes are to be built.</param>
    /// <exception cref="OperationCanceledException">One or more tasks in the build operation has been cancelled.</exception>
    public unsafe void Build(Scene scene, in ProjectionBasis basis, ReadOnlySpan<bool> culledMeshes, CancellationToken cancellationToken = default)
    {
        // The basis is assigned before ResetState, which does not touch it. Even an empty build
        // reports the basis it was given.
        _basis = basis;

        // Implementation detail: Destroy old grid data and prepare for a fresh state.
        ResetState();

        // This uses the same culling rule as ForeachTriangle. A non-empty culledMeshes must have
        // an entry for every mesh.
        var culledMeshesProvided = !culledMeshes.IsEmpty;
        var totalTubs = 0;
        for (var meshIndex = 0; meshIndex < scene.Meshes.Count; meshIndex++)
        {
            if (culledMeshesProvided && culledMeshes[meshIndex])
                continue;

            totalTubs += scene.Meshes[meshIndex].Indices.Count / 3;
        }

        // Nothing to index; leave _isEmpty = true so Query( ) can early-exit.
        if (totalTubs == 0)
            return;

        // Collect the scene bounding box and one size per triangle (the larger side of its projected AABB).
        // The sizes are sorted so that their percentiles can drive the fine and coarse cell-size sweeps.
        var triangleSizes = new NativeList<float>(totalTubs);
        try
        {
            // The visitor writes through a pointer, so the sizes land in the list that Build owns
            // and disposes.
            var aabbAndSizesVisitor = new AabbAndSizesVisitor(&triangleSizes, this);
            ForeachTriangle(scene, ref aabbAndSizesVisitor, culledMeshes, cancellationToken);
            _isEmpty = false;
            _min = aabbAndSizesVisitor.SceneMin;
            triangleSizes.Sort();
            var sorted = triangleSizes.AsReadOnlySpan();
            SetupFineGrid(sorted,
                aabbAndSizesVisitor.SceneMax.X - aabbAndSizesVisitor.SceneMin.X,
                aabbAndSizesVisitor.SceneMax.Y - aabbAndSizesVisitor.SceneMin.Y);
            // This must follow SetupFineGrid, because the coarse split is derived from the fine
            // cell size.
            SetupCoarseGrid(sorted,
                aabbAndSizesVisitor.SceneMax.X - aabbAndSizesVisitor.SceneMin.X,
                aabbAndSizesVisitor.SceneMax.Y - aabbAndSizesVisitor.SceneMin.Y);
            cancellationToken.ThrowIfCancellationRequested();

            _oversizedCount = 0;
            _coarseTriangleCount = 0;
            // Count-and-grid allocations.
            // Implementation: After computing grid dimensions, first we must count how many triangles land
            // in each cell, then compute prefix-sum offset and a temporary filling index.
            // Walk triangles → increment the count slot of each chunk cell touched.
            var countVisitor = new CountVisitor(this);
            // The count pass must run after both layers have their dimensions and before
            // AllocateRowBuffers, which turns the counts into offsets.
            ForeachTriangle(scene, ref countVisitor, culledMeshes, cancellationToken);
            AllocateRowBuffers();
            cancellationToken.ThrowIfCancellationRequested();

            // Filling of each cell.
            // Implementation: Write triangle data into the fine grid, the coarse grid or the oversized list.
            FillRowBuffers(scene, culledMeshes, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            // Build sub-grids to further break down heavily populated cells for faster local queries.
            BuildSubGrids(cancellationToken);
        }
        finally
        {
            triangleSizes.Dispose();
        }
    }

    private void SetupFineGrid(ReadOnlySpan<float> triangleSizes, float sceneWidth, float sceneHeight)
    {
        var cellSize = ComputeCellSize(triangleSizes, sceneWidth, sceneHeight);
        _fine = AllocateGridDimensions(sceneWidth, sceneHeight, cellSize);
    }

    private void SetupCoarseGrid(ReadOnlySpan<float> triangleSizes, float sceneWidth, float sceneHeight)
    {
        // With MaxCellsPerTriangle = 256 the cap is 16 fine cells per side. Sizes at or above it
        // are treated as coarse candidates; for example, cell size 0.5 gives a cap of 8.
        var capForCoarse = _fine.CellSize * MathF.Sqrt(MaxCellsPerTriangle);
        // The sizes are sorted, so the insertion point of the cap splits them into fine candidates
        // (below it) and coarse candidates (from it on).
        var splitIndex = triangleSizes.BinarySearch(capForCoarse);
        if (splitIndex < 0)
            splitIndex = ~splitIndex;
        // The coarse grid exists only when at least one triangle reaches the cap. This is only an
        // estimate; FillRowBuffers turns the grid off again if no triangle actually lands in it.
        _hasCoarseGrid = splitIndex < triangleSizes.Length;
        if (!_hasCoarseGrid)
            return;

        var cellSize = ComputeCoarseCellSize(triangleSizes, splitIndex, sceneWidth, sceneHeight);
        _coarse = AllocateGridDimensions(sceneWidth, sceneHeight, cellSize);
    }

    /// <summary><para>
    ///     Create the grid's structure, containing information on the size and
    ///     list of data chunks for each row and column.
    ///     The width and height of the grid is computed based on the cell size
    ///     and the scene bounding box. The chunk pointer array is allocated
    ///     with zeroed memory, holding one <c>int*</c> per chunk (chunksX × chunksY entries). </para>
    /// </summary>
    private static unsafe GridLayer AllocateGridDimensions(
        float sceneWidth, float sceneHeight, float cellSize)
    {
        // Compute the required grid width, given its two-dimensional sceen space.
        var gridWidth = checked((Int32)MathF.Ceiling(sceneWidth / cellSize) + 1);
        var gridHeight = checked((Int32)MathF.Ceiling(sceneHeight / cellSize) + 1);

        // Determine the size of the chunk grid, in terms of 64x64-cell chunks.
        // Performs safe integer rounding to clamp them into ceiling of chunks, e.g. [grid width (60) + chunk size (64) - 1] >> 6 == 1 chunk.
        var chunksX = checked(gridWidth + ChunkSize - 1) >> ChunkShift;
        var chunksY = checked(gridHeight + ChunkSize - 1) >> ChunkShift;
        var chunkPtrsLen = checked(chunksX * chunksY);
        // Zeroed so every chunk starts as null. Chunks are then allocated only for cells that a
        // triangle touches.
        var chunkPtrs = (int**)NativeMemory.AllocZeroed((nuint)chunkPtrsLen, (nuint)sizeof(int*));
        return new GridLayer(cellSize, gridWidth, gridHeight,
            chunksX, chunkPtrs, chunkPtrsLen, null, null);
    }

    /// <summary> Allocate and zero flat row buffers, backed by an arena. </summary>
    private unsafe void AllocateRowBuffers()
    {
        // Determine the length of the flat (combined) row arrays given the number of slots inside each cell.
        var fineTotalLength = ComputeRowOffsets(
            _fine.ChunkPtrs,
            _fine.ChunksX,
            _fine.GridWidth,
            _fine.GridHeight, out long* fineLocalRowOffsets);

        float* fineFlatRowData = null;
        try
        {
            // With the coarse grid: repeat operation, allocate it instead.
            long coarseTotalLength = 0;

            long* coarseLocalRowOffsets = null;
            float* coarseFlatRowData = null;
            // The nested handlers free each row-offset array if the arena allocation throws,
            // because the layers do not own them yet.
            try
            {
                if (_hasCoarseGrid)
                    coarseTotalLength = ComputeRowOffsets(
                        _coarse.ChunkPtrs,
                        _coarse.ChunksX,
                        _coarse.GridWidth,
                        _coarse.GridHeight, out coarseLocalRowOffsets);

                // Oversized triangles are stored in the arena too: ten floats per padded triangle slot.
                var arenaBytes = (fineTotalLength + coarseTotalLength) * 4;
                if (_oversizedCount > 0)
                    arenaBytes += Simd.PadToWidth(_oversizedCount) * 10L * 4;
                arenaBytes = Math.Max(arenaBytes, MinArenaBytes);

                _arena = new NativeArena(arenaBytes);
                if (fineTotalLength > 0)
                    fineFlatRowData = _arena.Alloc<float>(fineTotalLength);
                if (coarseTotalLength > 0)
                    coarseFlatRowData = _arena.Alloc<float>(coarseTotalLength);
            }
            catch
            {
                NativeMemory.Free(coarseLocalRowOffsets);
                throw;
            }

            if (_hasCoarseGrid)
                _coarse = _coarse.WithRowBuffers(coarseFlatRowData, coarseLocalRowOffsets);
        }
        catch
        {
            NativeMemory.Free(fineLocalRowOffsets);
            throw;
        }

        // The fine layer gets its buffers only after everything else has succeeded. This way a
        // throw never leaves it pointing at freed row offsets.
        _fine = _fine.WithRowBuffers(fineFlatRowData, fineLocalRowOffsets);
    }

    /// <summary><para>Walk triangles and write vertex data per cell at filling index, incrementing count by one.</para>
    /// <para><b>Cursor chunks must be zeroed <i>entire</i> to prevent ghost data.</b></para></summary>
    private unsafe void FillRowBuffers(
        Scene scene,
        ReadOnlySpan<bool> culledMeshes,
        CancellationToken cancellationToken)
    {
        var visitCursorChunks = AllocateCursorChunks(_fine.ChunkPtrs, _fine.ChunkPtrsLen);
        try
        {
            var fillVisitCoarseCursorChunles = _hasCoarseGrid
                ? (nuint)AllocateCursorChunks(_coarse.ChunkPtrs, _coarse.ChunkPtrsLen)
                : 0;
            try
            {
                // Instantiate the struct-based visitor to fill cells, passing in the cursor values.
                var fillVisitor = new FillVisitor(this,
                    visitCursorChunks,
                    (int**)fillVisitCoarseCursorChunles);
                ForeachTriangle(scene, ref fillVisitor, culledMeshes, cancellationToken);
                _oversizedTriangles = _oversizedCount > 0
                    ? fillVisitor.BuildOversized()
                    : SoATriangles.Empty;
            }
            finally
            {
                if (fillVisitCoarseCursorChunles != 0)
                    FreeChunkPtrs((int**)fillVisitCoarseCursorChunles, _coarse.ChunkPtrsLen);
            }
        }
        finally
        {
            FreeChunkPtrs(visitCursorChunks, _fine.ChunkPtrsLen);
        }
        // The size-based split can predict coarse triangles that then fit the fine grid after all.
        // Disabling the layer here lets CoarseQuery return early.
        if (_hasCoarseGrid && _coarseTriangleCount == 0)
            _hasCoarseGrid = false;
    }

    private void BuildSubGrids(CancellationToken cancellationToken)
    {
        var subs = new NativeHashMap<int, SubGrid>();
        try
        {
            PopulateSubGrids(ref subs, cancellationToken);

            if (subs.Count > 0)
            {
                _subGrids = subs;
                _hasSubGrids = true;
            }
        }
        finally
        {
            if (!_hasSubGrids) { subs.Dispose(); }
        }
    }

    private unsafe void PopulateSubGrids(ref NativeHashMap<int, SubGrid> subGrids, CancellationToken cancellationToken = default)
    {
        for (var cellRowIdx = 0; cellRowIdx < _fine.GridHeight; cellRowIdx++)
        {
            // Cancellation is checked once every 64 rows, which keeps the token check out of the
            // inner loop.
            if ((cellRowIdx & ChunkMask) == 0)
                cancellationToken.ThrowIfCancellationRequested();

            var chunkRowOffset = ChunkRowOffset(cellRowIdx, _fine.ChunksX);
            var localYBlock = LocalYBase(cellRowIdx);
            for (var colIdx = 0; colIdx < _fine.ChunksX; colIdx++)
            {
                var chunk = (int*)_fine.ChunkPtrs[chunkRowOffset + colIdx];
                if (chunk == null) { continue; }
                var countI32 = Math.Min(ChunkSize, _fine.GridWidth - colIdx * ChunkSize);

                for (var local = 0; local < countI32; local++)
                {
                    var li = (localYBlock + local) * CellDataStride;
                    var count = chunk[li + CellCountIndex];
                    if (count < HotCellThreshold) { continue; }

                    var cellX = colIdx * ChunkSize + local;
                    var key = CellKey(cellX, cellRowIdx, _fine.GridWidth);
                    var cellMin = _min + new Vector2(cellX * _fine.CellSize, cellRowIdx * _fine.CellSize);
                    var cellMax = cellMin + new Vector2(_fine.CellSize, _fine.CellSize);
                    var rowOffset = _fine.RowOffsets[cellRowIdx];
                    if (rowOffset < 0) continue;
                    var offset = chunk[li + CellOffsetIndex];

                    // The data is floats. Stepping through an int pointer moves the same 4 bytes
                    // per element, so offset lands on the cell's first float.
                    var offsetData = (int*)(_fine.FlatRowData + rowOffset) + offset;   // offset index in rowData

                    if (SubGrid.TryBuild(count, (float*)offsetData, cellMin, cellMax, in _basis, _arena!, out var grid))
                        subGrids.Add(key, grid);
                }
            }
        }
    }

    /// <summary>
    ///     Returns the minimum allowed grid cell size given the scene's 2D-planar side length
    ///     so that the chunk-pointer array fits in <c>MaxChunksPerAxis × MaxChunksPerAxis</c> chunk pointers.<br/>
    ///     E.g., 60000 ÷ (1000 × 64) = 0.9375f.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static float ComputeMinCellSize(float sceneWidth, float sceneHeight)
        => MathF.Max(sceneWidth, sceneHeight) / (MaxChunksPerAxis * ChunkSize);

    /// <summary>
    ///     Query cost function.
    /// </summary>
    /// <param name="cellSize">Grid size/density.</param>
    /// <param name="totalCells">Given density, sum of grid positions that contribute to query cost.</param>
    /// <param name="area">Current two-dimensional structure.</param>
    /// <param name="overflowCount">Number of triangles that exceed threshold bounds.</param>
    /// <returns>Rough cost estimate for the ranges search at the given grid density.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static float ComputeQueryCost(float cellSize, long totalCells, float area, int overflowCount)
    {
        return cellSize * cellSize * totalCells / area + overflowCount;
    }

    /// <summary>
    ///     Fine grid cell-size sweep.
    /// <para>
    ///     Starts from the median triangle size and tries
    ///     every (percentile × divisor) candidate, scoring each by
    ///     area-scaled query cost (<see cref="ComputeQueryCost"/>). Candidates that
    ///     would touch more than <see cref="MaxInsertsFactor"/> × triangle count cells are skipped.
    ///     The winning cell size is clamped to
    ///     <see cref="ComputeMinCellSize"/>.</para>
    /// </summary>
    private float ComputeCellSize(ReadOnlySpan<float> triangleSizes, float sceneWidth, float sceneHeight)
    {
        if (_forcedCellSize is { } forced)
            return forced;

        var totalTriangles = triangleSizes.Length;
        var area = sceneWidth * sceneHeight;
        var minCellSize = ComputeMinCellSize(sceneWidth, sceneHeight);

        // A zero-width or zero-height scene would make area zero and the cost divide by zero.
        if (area <= 0f)  // Should not happen if there are triangles, but guard against it just in case.
            return Math.Max(FallbackCellSize, minCellSize);

        var median = triangleSizes[totalTriangles / 2];

        var bestScore = float.MaxValue;
        var bestCellSize = median;
        var maxAllowedCells = (long)MaxInsertsFactor * totalTriangles;

        var percentiles = FinePercentiles;

        foreach (var percentile in percentiles)
        {
            // Index into the sorted sizes. For example, the 0.90 percentile of 100 sizes is index
            // (int)(0.9 × 99) = 89.
            var percentileIndex = (int)(percentile * (totalTriangles - 1));
            var percentileSize = triangleSizes[percentileIndex];

            foreach (var divisor in CandidateDivisors)
            {
                var cellSize = percentileSize / divisor;
                // Raising the candidate to the minimum keeps the grid within MaxChunksPerAxis
                // chunks per side.
                if (cellSize < minCellSize) cellSize = minCellSize;

                var (totalCells, overflowCount) = EvaluateGridCost(
                    triangleSizes, 0, totalTriangles, 1f / cellSize);

                // This rejects cell sizes whose total inserts would exceed 10 per triangle, which
                // bounds memory.
                if (totalCells > maxAllowedCells)
                    continue;

                var score = ComputeQueryCost(cellSize, totalCells, area, overflowCount);

                if (score < bestScore)
                {
                    bestScore = score;
                    bestCellSize = cellSize;
                }
            }
        }

        // The default median is not clamped inside the loop, so the minimum is applied again here.
        return MathF.Max(bestCellSize, minCellSize);
    }

    /// <summary>
    ///     Coarse grid cell-size sweep.
    /// <para>
    ///     The reference candidate is the coarse triangles' median / 4.
    ///     The sweep searches every percentile × divisor candidate.
    ///     </para>
    /// </summary>
    private static float ComputeCoarseCellSize(
        ReadOnlySpan<float> sortedSizes,
        int splitIndex,
        float sceneWidth,
        float sceneHeight)
    {
        var totalTriangles = sortedSizes.Length;
        var area = sceneWidth * sceneHeight;
        var minCellSize = ComputeMinCellSize(sceneWidth, sceneHeight);

        // Handle scenarios with empty space
        if (area <= 0f)
            return Math.Max(FallbackCellSize, minCellSize);

        var coarseCount = totalTriangles - splitIndex;
        // The median is taken over the coarse candidates only, which start at splitIndex.
        var median = sortedSizes[splitIndex + coarseCount / 2];

        // This is the result when no candidate wins, for example when every score is NaN.
        var bestCellSize = median / CoarseMedianDivisor;
        var bestScore = float.MaxValue;

        foreach (var percentile in CoarsePercentiles)
        {
            var percentileIndex = splitIndex + (int)(percentile * (coarseCount - 1));
            var percentileSize = sortedSizes[percentileIndex];

            foreach (var divisor in CandidateDivisors)
            {
                var cellSize = percentileSize / divisor;
                if (cellSize < minCellSize)
                    cellSize = minCellSize;

                var (totalCells, overflowCount) = EvaluateGridCost(
                    sortedSizes, splitIndex, totalTriangles, 1f / cellSize);

                var score = ComputeQueryCost(cellSize, totalCells, area, overflowCount);

                if (score < bestScore)
                {
                    bestScore = score;
                    bestCellSize = cellSize;
                }
            }
        }

        return MathF.Max(bestCellSize, minCellSize);
    }

    // ── Grid Cell Spanning (Shared helper) ─────────────────────────────

    /// <summary> Sum the cells touched by triangles that fit, and count the triangles that touch more than <see cref="MaxCellsPerTriangle"/> cells. </summary>
    /// <returns>
    ///   <c>totalCells</c> (cells touched by fitting triangles) and <c>overflowCount</c> (oversized triangles).
    /// </returns>
    private static (long totalCells, int overflowCount) EvaluateGridCost(
        ReadOnlySpan<float> sortedSizes, int startIndex, int endIndex, float inverseCellSize)
    {
        long totalCells = 0;
        var overflowCount = 0;
        for (var i = startIndex; i < endIndex; i++)
        {
            // Number of cells a triangle of this size can touch along one side, counting the
            // straddle. For example, size 3 with cell 2 gives ceil(1.5) + 1 = 3, so 9 cells.
            var spanPerSide = (int)MathF.Ceiling(sortedSizes[i] * inverseCellSize) + 1;
            var cellsTouched = (long)spanPerSide * spanPerSide;
            if (cellsTouched > MaxCellsPerTriangle)
                overflowCount++;
            else
                totalCells += cellsTouched;
        }
        return (totalCells, overflowCount);
    }

    // ── Chunk Allocation and Freeing ─────────────────────────────────────

    private static unsafe void CountInChunks(
        in GridLayer layer,
        int cellMinX, int cellMinY, int cellMaxX, int cellMaxY)
    {
        for (var cy = cellMinY; cy <= cellMaxY; cy++)
        {
            var rowOffset = ChunkRowOffset(cy, layer.ChunksX);
            var localYBase = LocalYBase(cy);
            for (var cx = cellMinX; cx <= cellMaxX; cx++)
            {
                var chunkIdx = rowOffset + (cx >> ChunkShift);
                var chunk = layer.ChunkPtrs[chunkIdx];
                if (chunk == null)
                {
                    // Allocate new chunk array on demand.
                    chunk = (int*)NativeMemory.AllocZeroed(CellsPerChunk * CellDataStride, sizeof(int));
                    layer.ChunkPtrs[chunkIdx] = chunk;
                }

                var localIdx = localYBase + (cx & ChunkMask);
                var countPtr = chunk + (localIdx * CellDataStride + CellCountIndex);
                *countPtr += 1;
            }
        }
    }

    private static unsafe void ComputePrefixSumsAndRowSizes(
        int** chunkPtrs, int chunksX, int gridWidth, int gridHeight,
        int* rowSizes)
    {
        // Pass 2: Compute prefix-sum offsets and total size for each y, and accumulate that
        // vertical total size into a temp array.
        for (var cy = 0; cy < gridHeight; cy++)
        {
            var chunkRowOffset = ChunkRowOffset(cy, chunksX);
            var localYBase = LocalYBase(cy);
            var cumulativeSlots = 0;
            for (var chunkCx = 0; chunkCx < chunksX; chunkCx++)
            {
                var chunk = chunkPtrs[chunkRowOffset + chunkCx];
                if (chunk == null)
                    continue;

                var validCellsInChunk = Math.Min(ChunkSize, gridWidth - chunkCx * ChunkSize);
                for (var i = 0; i < validCellsInChunk; i++)
                {
                    var localIdx = (localYBase + i) * CellDataStride;
                    var count = chunk[localIdx + CellCountIndex];
                    if (count <= 0)
                        continue;

                    // Offsets are relative to the row start, not to the whole buffer. Readers add
                    // RowOffsets[cy] first.
                    chunk[localIdx + CellOffsetIndex] = cumulativeSlots;
                    var paddedCount = Simd.PadToWidth(count);
                    // MaxInsertsFactor is 10, which matches the ten float streams FillCells writes
                    // per triangle. If the stream count changes, this reserve must change with it
                    // or writes will run into the next cell.
                    cumulativeSlots += paddedCount * MaxInsertsFactor;
                }
            }
            rowSizes[cy] = cumulativeSlots;
        }
    }

    private static unsafe long ComputeRowOffsets(int** chunkPtrs, int chunksX,
        int gridWidth, int gridHeight, out long* rowOffsets)
    {
        var rowSizes = (int*)NativeMemory.AllocZeroed((nuint)gridHeight, sizeof(int));
        long totalLength = 0;

        try
        {
            ComputePrefixSumsAndRowSizes(chunkPtrs, chunksX, gridWidth, gridHeight, rowSizes);

            rowOffsets = (long*)NativeMemory.Alloc((nuint)gridHeight, sizeof(long));

            try
            {
                // Stage 2: The total sizes per row in grid become the row begining;
                // with the last row's end being the final length of the array.
                for (var i = 0; i < gridHeight; i++)
                {
                    if (rowSizes[i] > 0)
                    {
                        rowOffsets[i] = totalLength;
                        totalLength += rowSizes[i];
                    }
                    else
                    {
                        // -1 marks a row with no data. Query and sub-grid code check for it before
                        // indexing FlatRowData.
                        rowOffsets[i] = -1;
                    }
                }
            }
            catch
            {
                NativeMemory.Free(rowOffsets);
                rowOffsets = null;
                throw;
            }
        }
        finally
        {
            NativeMemory.Free(rowSizes);
        }

        return totalLength;
    }

    private static unsafe int** AllocateCursorChunks(
        int** chunkPtrs,
        int chunkPtrsLen)
    {
        var cursorChunks = (int**)NativeMemory.AllocZeroed(
            (nuint)chunkPtrsLen, (nuint)sizeof(int*));

        // Loop for allocation and relationship between cursor chunks and grid chunks (as some may have no corresponding parent).
        for (var i = 0; i < chunkPtrsLen; i++)
        {
            // Cursor chunks mirror only the grid chunks that exist. FillCells only visits cells
            // that were counted, so it never reaches a null cursor chunk.
            if (chunkPtrs[i] != null)
            {
                // One int per cell holds its fill cursor. It must start at zero, or fills begin
                // mid-cell and leave stale slots.
                cursorChunks[i] = (int*)NativeMemory.AllocZeroed(
                    CellsPerChunk, sizeof(int));
            }
        }

        return cursorChunks;
    }

    /// <summary><para>
    ///     Fill all cells spanned by triangle into the grid, writing ten values per cell into the flat
    ///     row buffer at rowOffset[cy] + cell.offset + filling index[n] × padded-count, with
    ///     filling index[n]  increasing by one per inserts.
    ///     Ten values: three vertices each x, y, z; and the in-plane tolerance.
    ///     </para>
    /// </summary>
    private static unsafe void FillCells(
        in GridLayer layer,
        int** cursorChunks,
        int cellMinX, int cellMinY,
        int cellMaxX, int cellMaxY,
        in Vector3 v1, in Vector3 v2, in Vector3 v3)
    {
        var inPlaneTolerance = CalculateInPlaneTolerance(v1, v2, v3);
        for (var cy = cellMinY; cy <= cellMaxY; cy++)
        {
            var rowData = layer.FlatRowData + layer.RowOffsets[cy];
            var rowChunkIndexOffset = ChunkRowOffset(cy, layer.ChunksX);
            var localYBase = LocalYBase(cy);
            for (var cx = cellMinX; cx <= cellMaxX; cx++)
            {
                var chunkIdx = rowChunkIndexOffset + (cx >> ChunkShift);
                var chunk = layer.ChunkPtrs[chunkIdx];

                var localIdx = localYBase + (cx & ChunkMask);
                var localIdxData = localIdx * CellDataStride;
                var offset = chunk[localIdxData + CellOffsetIndex];
                var paddedCount = Simd.PadToWidth(chunk[localIdxData + CellCountIndex]);
                // The cursor holds how many triangles this cell has received so far in this pass.
                // It is the slot inside each of the ten streams, so it must stay below the cell's
                // count from the count pass.
                var filling = cursorChunks[chunkIdx][localIdx];

                // 10 write streams per cell (v1x v1y v1z v2x v2y v2z v3x v3y v3z, tolerance)
                rowData[offset + filling] = v1.X;
                rowData[offset + paddedCount + filling] = v1.Y;
                rowData[offset + paddedCount * 2 + filling] = v1.Z;
                rowData[offset + paddedCount * 3 + filling] = v2.X;
                rowData[offset + paddedCount * 4 + filling] = v2.Y;
                rowData[offset + paddedCount * 5 + filling] = v2.Z;
                rowData[offset + paddedCount * 6 + filling] = v3.X;
                rowData[offset + paddedCount * 7 + filling] = v3.Y;
                rowData[offset + paddedCount * 8 + filling] = v3.Z;
                rowData[offset + paddedCount * 9 + filling] = inPlaneTolerance;

                cursorChunks[chunkIdx][localIdx] = filling + 1;
            }
        }
    }

    // Walks every triangle of every unculled mesh. Used by Build.
    private static void ForeachTriangle<TVisitor>(Scene scene, ref TVisitor visitor,
        ReadOnlySpan<bool> culledMeshes, CancellationToken cancellationToken)
        where TVisitor : struct, ITriangleVisitor
    {
        var culledMeshesProvided = !culledMeshes.IsEmpty;
        for (var meshIndex = 0; meshIndex < scene.Meshes.Count; meshIndex++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (culledMeshesProvided && culledMeshes[meshIndex])
                continue;

            var mesh = scene.Meshes[meshIndex];
            var indices = mesh.Indices;
            var vertices = mesh.Vertices;
            var triangleCount = indices.Count / 3;

            for (var triangleIndex = 0; triangleIndex < triangleCount; triangleIndex++)
            {
                var t3I = triangleIndex * 3;
                var i0 = indices[t3I];
                var i1 = indices[t3I + 1];
                var i2 = indices[t3I + 2];

                var v1 = vertices[i0];
                var v2 = vertices[i1];
                var v3 = vertices[i2];
                visitor.Visit(in v1, in v2, in v3);
            }
        }
    }

    // Walk visitor - computes the SceneMin/SceneMax AABB and collects triangle sizes.
    private unsafe struct AabbAndSizesVisitor(NativeList<float>* triangleSizes, CsrUniformGrid2D grid) : ITriangleVisitor
    {
        public Vector2 SceneMin = new(float.MaxValue, float.MaxValue);
        public Vector2 SceneMax = new(float.MinValue, float.MinValue);

        private readonly NativeList<float>* _triangleSizes = triangleSizes;
        private readonly CsrUniformGrid2D _grid = grid;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Visit(in Vector3 v1, in Vector3 v2, in Vector3 v3)
        {
            var (triMin, triMax) = _grid.TriangleBounds(in v1, in v2, in v3);
            SceneMin = Vector2.Min(SceneMin, triMin);
            SceneMax = Vector2.Max(SceneMax, triMax);
            var extent = triMax - triMin;
            var size = SseMathHelpers.FastMax(extent.X, extent.Y);
            _triangleSizes->Add(size);
        }
    }

    // Phase 1 walk visitor - count triangles per cell.
    // Triangles too large for the fine grid go to the coarse grid;
    // those too large for both are counted as oversized.
    private readonly struct CountVisitor(CsrUniformGrid2D grid) : ITriangleVisitor
    {
        private readonly CsrUniformGrid2D _grid = grid;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Visit(in Vector3 v1, in Vector3 v2, in Vector3 v3)
        {
            var (triMin, triMax) = _grid.TriangleBounds(in v1, in v2, in v3);
            var (cellMinX, cellMinY, cellMaxX, cellMaxY) = DetermineCellBounds(triMin, triMax, _grid._min, in _grid._fine);
            // This fine, then coarse, then oversized decision must match FillVisitor.Visit
            // exactly. The counts here size every cell and the arena, so any mismatch makes the
            // fill pass write past a cell's reserved slots.
            if (!IsOversized(cellMinX, cellMinY, cellMaxX, cellMaxY))
            {
                CountInChunks(in _grid._fine, cellMinX, cellMinY, cellMaxX, cellMaxY);
            }
            else if (_grid._hasCoarseGrid)
            {
                var (coarseMinX, coarseMinY, coarseMaxX, coarseMaxY) =
                    DetermineCellBounds(triMin, triMax, _grid._min, in _grid._coarse);
                if (!IsOversized(coarseMinX, coarseMinY, coarseMaxX, coarseMaxY))
                {
                    CountInChunks(in _grid._coarse,
                        coarseMinX, coarseMinY, coarseMaxX, coarseMaxY);
                    _grid._coarseTriangleCount++;
                }
                else
                {
                    // _oversizedCount from this pass sizes both the arena region and the oversized
                    // builder used by the fill pass.
                    _grid._oversizedCount++;
                }
            }
            else
            {
                _grid._oversizedCount++;
            }
        }
    }

    // Phase 3 callback - fill grid.
    // Implementation: Triangles too large for the fine grid go to the coarse grid;
    // those too large for both go to the oversized builder.
    private struct FillVisitor : ITriangleVisitor
    {
        private readonly CsrUniformGrid2D _grid;
        private readonly unsafe int** _cursorChunks;
        private readonly unsafe int** _coarseCursorChunks;

        private SoATriangles.Builder _oversizedBuilder;

        public unsafe FillVisitor(CsrUniformGrid2D grid, int** cursorChunks,
            int** coarseCursorChunks)
        {
            _grid = grid;
            _cursorChunks = cursorChunks;
            _coarseCursorChunks = coarseCursorChunks;
            _oversizedBuilder = grid._oversizedCount > 0
                ? new SoATriangles.Builder(grid._oversizedCount, grid._arena!)
                : default;  // No oversized triangles: the builder stays unused.
        }

        public SoATriangles BuildOversized() => _oversizedBuilder.Build();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe void Visit(in Vector3 v1, in Vector3 v2, in Vector3 v3)
        {
            var (triMin, triMax) = _grid.TriangleBounds(in v1, in v2, in v3);

            var (cellMinX, cellMinY, cellMaxX, cellMaxY) =
                DetermineCellBounds(triMin, triMax, _grid._min, _grid._fine);

            if (!IsOversized(cellMinX, cellMinY, cellMaxX, cellMaxY))
            {
                FillCells(_grid._fine, _cursorChunks, cellMinX, cellMinY, cellMaxX, cellMaxY,
                    in v1, in v2, in v3);
                return;
            }

            if (_grid._hasCoarseGrid)
            {
                var (coarseMinX, coarseMinY, coarseMaxX, coarseMaxY) =
                    DetermineCellBounds(triMin, triMax, _grid._min, _grid._coarse);
                if (!IsOversized(coarseMinX, coarseMinY, coarseMaxX, coarseMaxY))
                {
                    FillCells(_grid._coarse, _coarseCursorChunks,
                        coarseMinX, coarseMinY,
                        coarseMaxX, coarseMaxY,
                        in v1, in v2, in v3);
                    return;
                }
            }

            var inPlaneTolerance = CalculateInPlaneTolerance(v1, v2, v3);
            _oversizedBuilder.Add(in v1, in v2, in v3, inPlaneTolerance);
        }
    }

    /// <summary>Fan out to a particular visitor function for callbacks.
    /// </summary>
    private interface ITriangleVisitor
    {
        void Visit(in Vector3 v1, in Vector3 v2, in Vector3 v3);
    }

    // ── Grid layer ────────────────────────────────────────

    /// <summary>
    ///     A computed snapshot of two-dimensional space (size, flat array of points in that space,
    ///     structure for the entire grid of chunks, and row structure for tracking flat array offsets and row chunks).
    /// <para>
    ///     On Build, each layer's <c>chunkPtrs</c> array is allocated with one <c>int*</c> entry per chunk,
    ///     all zeroed on allocation, with each entry storing a null pointer until a chunk
    ///     is needed. Non-null entries point to an array of
    ///     <c>ChunkSize * ChunkSize</c> cells. Each cell stores an <c>{offset, count}</c>
    ///     pair, with the number of pairs described in <c>CellsPerChunk</c>. This array is zero initialised to indicate "empty" until offsets are computed.
    /// </para></summary>
    private readonly unsafe struct GridLayer(
        float cellSize,
        int gridWidth,
        int gridHeight,
        int chunksX,
        int** chunkPtrs,
        int chunkPtrsLen,
        float* flatRowData,
        long* rowOffsets)
    {
        public readonly float CellSize = cellSize;
        public readonly float InvCellSize = 1f / cellSize;
        public readonly int GridWidth = gridWidth;
        public readonly int GridHeight = gridHeight;
        public readonly int ChunksX = chunksX;
        public readonly int** ChunkPtrs = chunkPtrs;
        public readonly int ChunkPtrsLen = chunkPtrsLen;
        public readonly float* FlatRowData = flatRowData;
        public readonly long* RowOffsets = rowOffsets;
        public GridLayer WithRowBuffers(float* flatRowData, long* rowOffsets) =>
            new GridLayer(CellSize, GridWidth, GridHeight,
                    ChunksX, ChunkPtrs, ChunkPtrsLen, flatRowData, rowOffsets);
    }

    // ── Sub-grid support for hot cells ───────────────────────────

    /// <summary>
    ///     Represents a sub-grid within a top-level grid cell, used for better locality and cache behavior when a grid cell contains
    ///     lots of triangles. Each sub-grid cell stores a <see cref="SoATriangles"/> array holding every
    ///     triangle whose bounding box overlaps that sub-grid cell.
    /// </summary>
    private readonly unsafe struct SubGrid
    {
        private readonly SoATriangles* _subCells;
        private readonly Vector2 _cellMin;
        private readonly float _invSubCellSize;

        private SubGrid(SoATriangles* subCells, Vector2 cellMin, float invSubCellSize)
        {
            _subCells = subCells;
            _cellMin = cellMin;
            _invSubCellSize = invSubCellSize;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SoATriangles Query(Vector2 point)
        {
            var sx = (point.X - _cellMin.X) * _invSubCellSize;
            var sy = (point.Y - _cellMin.Y) * _invSubCellSize;
            // The clamp maps points on or just past the cell edge to the edge sub-cell instead of
            // reading outside the 16 entries.
            var subIx = Math.Clamp((int)MathF.Floor(sx), 0, SubGridSize - 1);
            var subIy = Math.Clamp((int)MathF.Floor(sy), 0, SubGridSize - 1);

            return _subCells[subIy * SubGridSize + subIx];
        }

        // Sub-cell range covered by a triangle's bounding box.
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static (int subMinX, int subMinY, int subMaxX, int subMaxY) ComputeSubGridBounds(
            float v1x, float v1y, float v2x, float v2y, float v3x, float v3y,
            Vector2 cellMin, float invSubCellSizeX, float invSubCellSizeY)
        {
            var triMinX = MathF.Min(MathF.Min(v1x, v2x), v3x);
            var triMinY = MathF.Min(MathF.Min(v1y, v2y), v3y);
            var triMaxX = MathF.Max(MathF.Max(v1x, v2x), v3x);
            var triMaxY = MathF.Max(MathF.Max(v1y, v2y), v3y);

            // The clamp keeps triangles that extend beyond the parent cell inside the 4 × 4 range.
            // Such triangles are stored in the edge sub-cells.
            var subMinX = Math.Clamp(
                (int)MathF.Floor((triMinX - cellMin.X) * invSubCellSizeX), 0, SubGridSize - 1);
            var subMinY = Math.Clamp(
                (int)MathF.Floor((triMinY - cellMin.Y) * invSubCellSizeY), 0, SubGridSize - 1);
            var subMaxX = Math.Clamp(
                (int)MathF.Floor((triMaxX - cellMin.X) * invSubCellSizeX), 0, SubGridSize - 1);
            var subMaxY = Math.Clamp(
                (int)MathF.Floor((triMaxY - cellMin.Y) * invSubCellSizeY), 0, SubGridSize - 1);
            return (subMinX, subMinY, subMaxX, subMaxY);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static unsafe (Vector3 v1, Vector3 v2, Vector3 v3) UnpackTriangleVertices(
            float* cellData, int paddedCount, int t)
        {
            var v1 = new Vector3(cellData[t], cellData[paddedCount + t],
                cellData[paddedCount * 2 + t]);
            var v2 = new Vector3(
                cellData[paddedCount * 3 + t], cellData[paddedCount * 4 + t],
                cellData[paddedCount * 5 + t]);
            var v3 = new Vector3(
                cellData[paddedCount * 6 + t], cellData[paddedCount * 7 + t],
                cellData[paddedCount * 8 + t]);
            return (v1, v2, v3);
        }

        /// <summary>
        ///     Try to build a sub-grid (<see cref="SoATriangles"/>) from a cell's triangle data. Returns false if sub-gridding would duplicate excessively.
        /// <para>Cells here (<paramref name="count"/> ≥ <c>HotCellThreshold</c>) are small regions, the expansion check typically succeeds.</para>
        /// </summary>
        public static unsafe bool TryBuild(int count, float* cellData,
            Vector2 cellMin, Vector2 cellMax, in ProjectionBasis basis,
            NativeArena arena,
            out SubGrid subGrid)
        {
            // cellMin and cellMax come from the fine cell, so the sub-grid splits that cell into 4
            // × 4 parts.
            var cellSize = cellMax - cellMin;
            // Despite the name, this is sub-cells per unit length, the inverse of the sub-cell
            // width. For example, a cell width of 8 gives 0.5, so a point 5 units in maps to
            // floor(2.5) = 2.
            var subCellSizeX = SubGridSize / cellSize.X;
            var subCellSizeY = SubGridSize / cellSize.Y;
            var invSubCellSizeX = subCellSizeX;

            var paddedCount = Simd.PadToWidth(count);

            Span<int> subCounts = stackalloc int[SubCellCount];
            subCounts.Clear();

            // for each triangle/grid cell pair, determine assignee by adding to its subcount index.
            for (var n = 0; n < count; n++)
            {
                var (v1, v2, v3) = UnpackTriangleVertices(cellData, paddedCount, n);

                var p1 = v1.ProjectOnImagePlane(in basis);
                var p2 = v2.ProjectOnImagePlane(in basis);
                var p3 = v3.ProjectOnImagePlane(in basis);
                var (subMinX, subMinY, subMaxX, subMaxY) = ComputeSubGridBounds(
                    p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y,
                    cellMin, subCellSizeX, subCellSizeY);

                for (var sy = subMinY; sy <= subMaxY; sy++)
                for (var sx = subMinX; sx <= subMaxX; sx++)
                    subCounts[sy * SubGridSize + sx] += 1;
            }

            // Count the number of sub-cell references in this set.
            // We want to give its arrays a size bound, as *some* triangles may overlap boundaries.
            var totalSubRefs = 0;

            // totalSubRefs is compared against the triangle count to cap the memory bloat vs cache speed.
            for (var i = 0; i < SubCellCount; i++)
                totalSubRefs += subCounts[i];

            // A triangle that spans several sub-cells is stored in each of them. If references
            // exceed 4 × count, the copies cost more memory than the split saves, so the cell
            // stays flat.
            if (totalSubRefs > count * MaxSubGridDuplication)
            {
                subGrid = default;
                return false;  // No sub grid: the cell keeps its flat layout.
            }

            var subBuilders = new SoATriangles.Builder[SubCellCount];
            for (var i = 0; i < SubCellCount; i++)
            {
                if (subCounts[i] > 0)
                    subBuilders[i] = new SoATriangles.Builder(subCounts[i], arena);
            }

            // This must compute the same bounds as the counting pass, so that each builder
            // receives exactly subCounts[i] triangles.
            for (var n = 0; n < count; n++)
            {
                var (v1, v2, v3) = UnpackTriangleVertices(cellData, paddedCount, n);

                var p1 = v1.ProjectOnImagePlane(in basis);
                var p2 = v2.ProjectOnImagePlane(in basis);
                var p3 = v3.ProjectOnImagePlane(in basis);
                var (subMinX, subMinY, subMaxX, subMaxY) = ComputeSubGridBounds(
                    p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y,
                    cellMin, subCellSizeX, subCellSizeY);

                var t = CalculateInPlaneTolerance(v1, v2, v3);
                for (var sy = subMinY; sy <= subMaxY; sy++)
                for (var sx = subMinX; sx <= subMaxX; sx++)
                    subBuilders[sy * SubGridSize + sx].Add(in v1, in v2, in v3, t);
            }

            // Sub-cell arrays live in the arena, so they stay valid until ResetState disposes the
            // arena.
            var subCells = arena.Alloc<SoATriangles>(SubCellCount);
            for (var i = 0; i < SubCellCount; i++)
                subCells[i] = subCounts[i] > 0 ? subBuilders[i].Build() : SoATriangles.Empty;

            subGrid = new SubGrid(subCells, cellMin, invSubCellSizeX);
            return true;
        }
    }

    // ── Helpers ──────────────────────────────────────────

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal unsafe SoATriangles Query(Vector2 point)
    {
        if (_isEmpty)
            return SoATriangles.Empty;
        if (!TryLookupChunkCell(point, _fine.InvCellSize, _fine.GridWidth, _fine.GridHeight,
                _fine.ChunksX, _fine.ChunkPtrs, out var chunk, out var baseIdx,
                out var count, out var cellX, out var cellY))
        {
            return SoATriangles.Empty;
        }

        // Only cells at or above the threshold can have a sub-grid, so cold cells skip the hash
        // lookup. A hot cell whose TryBuild failed falls through to the flat layout.
        if (_hasSubGrids && count >= HotCellThreshold)
        {
            var key = CellKey(cellX, cellY, _fine.GridWidth);

            if (_subGrids.TryGetValue(key, out var sg))
                return sg.Query(point);
        }

        return MakeSoATriangles(chunk, baseIdx, count, _fine.RowOffsets, cellY, _fine.FlatRowData);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal unsafe SoATriangles CoarseQuery(Vector2 point)
    {
        if (!_hasCoarseGrid)
            return SoATriangles.Empty;
        if (!TryLookupChunkCell(point, _coarse.InvCellSize,
                _coarse.GridWidth, _coarse.GridHeight, _coarse.ChunksX, _coarse.ChunkPtrs,
                out var chunk, out var baseIdx, out var count, out var cellX,
                out var cellY))
        {
            return SoATriangles.Empty;
        }

        return MakeSoATriangles(chunk, baseIdx, count,
            _coarse.RowOffsets, cellY, _coarse.FlatRowData);
    }

    /// <returns><c>false</c> when the query should early-exit (out of bounds or empty cell).</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private unsafe bool TryLookupChunkCell(Vector2 point, float invCellSize, int gridWidth, int gridHeight,
        int chunksX, int** chunkPtrs,
        out int* chunk, out int baseIdx, out int count, out int cellX, out int cellY)
    {
        cellX = (int)MathF.Floor((point.X - _min.X) * invCellSize);
        cellY = (int)MathF.Floor((point.Y - _min.Y) * invCellSize);

        chunk = null;
        baseIdx = 0;
        count = 0;
        // Casting to uint turns a negative cell index into a huge value, so one compare per axis
        // rejects both sides of the grid. The non-short-circuit | keeps this branch-light.
        if (unchecked((uint)cellX >= (uint)gridWidth)
            | unchecked((uint)cellY >= (uint)gridHeight))
        {
            return false;
        }

        chunk = chunkPtrs[ChunkIndex(cellX, cellY, chunksX)];
        if (chunk == null)
            return false;

        baseIdx = LocalIndex(cellX, cellY) * CellDataStride;
        count = chunk[baseIdx + CellCountIndex];
        return count > 0;
    }

    /// <summary> Set up 2D reference for SoA triangle. </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static unsafe SoATriangles MakeSoATriangles(int* chunk, int baseIdx, int count,
        long* rowOffsets, int cellY, float* flatRowData)
    {
        var rowOffset = rowOffsets[cellY];
        if (rowOffset < 0) return SoATriangles.Empty;

        var offset = chunk[baseIdx + CellOffsetIndex];
        var paddedCount = Simd.PadToWidth(count);

        var dataStart = flatRowData + rowOffset + offset;
        return new SoATriangles(dataStart, paddedCount, count);
    }

    /// <summary>Chunk index for cell coordinates</summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int ChunkIndex(int cellX, int cellY, int chunksX) =>
        (cellY >> ChunkShift) * chunksX + (cellX >> ChunkShift);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int ChunkRowOffset(int cellY, int chunksX) => (cellY >> ChunkShift) * chunksX;

    // ── Local-index helpers ────

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int LocalYBase(int cellY) => (cellY & ChunkMask) << ChunkShift;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int LocalIndex(int cellX, int cellY) =>
        LocalYBase(cellY) + (cellX & ChunkMask);

    // ── Key helper (used by PopulateSubGrids + Query) ──────────────────────────

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int CellKey(int cellX, int cellY, int gridWidth) =>
        cellY * gridWidth + cellX;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private Vector2 Project(in Vector3 point) => point.ProjectOnImagePlane(in _basis);

    /// <summary>Project three points and compute their AABB in 2D.</summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private (Vector2 min, Vector2 max) TriangleBounds(in Vector3 v1, in Vector3 v2, in Vector3 v3)
    {
        var p1 = Project(in v1);
        var p2 = Project(in v2);
        var p3 = Project(in v3);

        var min = Vector2.Min(Vector2.Min(p1, p2), p3);
        var max = Vector2.Max(Vector2.Max(p1, p2), p3);return (min, max);
    }

    /// <summary>Compute the grid cell bounds for a given triangle's AABB, clamped to grid dimensions.</summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static (int minX, int minY, int maxX, int maxY) DetermineCellBounds(
        Vector2 triMin, Vector2 triMax, Vector2 origin, in GridLayer layer)
    {
        // Cell indices are clamped to the grid. A triangle reaching slightly outside the scene box
        // then still maps to edge cells.
        var triMinShifted = (triMin - origin) * layer.InvCellSize;
        var triMaxShifted = (triMax - origin) * layer.InvCellSize;
        var cellMinX = Math.Max(0, (int)MathF.Floor(triMinShifted.X));
        var cellMinY = Math.Max(0, (int)MathF.Floor(triMinShifted.Y));
        var cellMaxX = Math.Min(layer.GridWidth - 1, (int)MathF.Floor(triMaxShifted.X));
        var cellMaxY = Math.Min(layer.GridHeight - 1, (int)MathF.Floor(triMaxShifted.Y));
        return (cellMinX, cellMinY, cellMaxX, cellMaxY);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool IsOversized(int cellMinX, int cellMinY, int cellMaxX, int cellMaxY)
    {
        // A long is used so that a huge span cannot overflow the product before it is compared.
        var cellCount = (long)(cellMaxX - cellMinX + 1) * (cellMaxY - cellMinY + 1);
        return cellCount > MaxCellsPerTriangle;
    }

    /// <summary>
    ///     The in-plane precision tolerance for a triangle, i.e. `longestSide × 1e-4 + 6e-7 × max(|x|, |y|, |z|)` over its vertices.
    /// <para>
    ///     Helps inlining, while being used both by the grid cells and the sub-grid cells.
    /// </para>
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static float CalculateInPlaneTolerance(in Vector3 v1, in Vector3 v2, in Vector3 v3)
    {
        var l1 = v2 - v1;
        var l2 = v3 - v1;
        var l3 = v3 - v2;
        var sideMax = MathF.Max(MathF.Max(l1.Length(), l2.Length()), l3.Length());
        var maxAbsX = MathF.Max(MathF.Max(MathF.Abs(v1.X), MathF.Abs(v2.X)), MathF.Abs(v3.X));
        var maxAbsY = MathF.Max(MathF.Max(MathF.Abs(v1.Y), MathF.Abs(v2.Y)), MathF.Abs(v3.Y));
        var maxAbsZ = MathF.Max(MathF.Max(MathF.Abs(v1.Z), MathF.Abs(v2.Z)), MathF.Abs(v3.Z));

        var globalPosition = MathF.Max(MathF.Max(maxAbsX, maxAbsY), maxAbsZ);
        return (sideMax * ToleranceFactorRelativeToTriSize) + (globalPosition * ToleranceFactorRelativeToTriGlobalPosition);
    }
}
