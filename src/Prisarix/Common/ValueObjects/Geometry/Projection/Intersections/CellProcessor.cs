/*
 * Finds intersection params between edges that share one grid cell and appends them to a shared
 * list of edge params. Process walks a range of cells and copies each cell's silhouette and
 * non-silhouette edges into padded structure-of-arrays buffers. It sends crowded cells to
 * CellSubdivider, which comes back here through ProcessCell. ProcessCell picks a scalar loop for
 * small cells and a vector loop for larger ones; both test every silhouette pair once and every
 * silhouette/non-silhouette pair, and neither tests two non-silhouette edges. Each hit must pass
 * an owner test on its point and then an inside-edge test. Only then is a param stored for the
 * silhouette edge, and also for the other edge when it is a silhouette edge.
 */
using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections
{
    /// <summary>
    /// Intersects edges within a single grid cell in both scalar and SIMD flavors.
    /// </summary>
    internal static class CellProcessor
    {
        /// <summary>
        /// Compared against padded counts, so padding in each list can push a cell over this value
        /// even when it holds fewer real edges.
        /// </summary>
        private const int SimdDispatchThreshold = 32;

        /// <summary>
        /// Shared by Process and CellSubdivider for one set of edges; both paths visit the same
        /// pairs and differ in how each pair is tested.
        /// </summary>
        internal static void ProcessCell(in CellSoAEdges silhouetteEdges,
                                         in CellSoAEdges nonSilhouetteEdges,
                                         ref ChunkedNativeList<EdgeParam> edgeParams,
                                         in ParallelIntersectionFinder.OwnerCellParams ownerCell,
                                         CancellationToken cancellationToken)
        {
            // Non-silhouette edges count only when present; a default list contributes nothing.
            var totalCount = silhouetteEdges.PaddedCount + (nonSilhouetteEdges.IsValid ? nonSilhouetteEdges.PaddedCount : 0);
            if (totalCount >= SimdDispatchThreshold)
            {
                ProcessCellSIMD(silhouetteEdges, nonSilhouetteEdges, ref edgeParams, cancellationToken, ownerCell);
            }
            else
            {
                ProcessCellScalar(silhouetteEdges, nonSilhouetteEdges, ref edgeParams, cancellationToken, ownerCell);
            }
        }

        /// <summary>
        /// Processes the grid cells <c>[fromCell, toCell)</c>: gathers each cell's silhouette edges (from
        /// the silhouette list) and non-silhouette edges (from the grid's coordinate pool, since the
        /// non-silhouette list may already be freed) into SoA buffers from <paramref name="arena"/>,
        /// then intersects them, through <see cref="CellSubdivider"/> when the cell is crowded. The
        /// caller resets the arena after the range.
        /// </summary>
        internal static void Process(int fromCell,
                                     int toCell,
                                     in IntersectionGridBuilder.IntersectionGrid grid,
                                     Silhouette.ClassifiedProjectedEdges allEdges,
                                     ref ChunkedNativeList<EdgeParam> edgeParams,
                                     NativeArena arena,
                                     CancellationToken cancellationToken)
        {
            // Non-silhouette coordinates come from the grid's own pool, and cell.NonSilhouette
            // holds positions in that pool, which become the Indices of the copied edges.
            var silhouette = allEdges.Silhouette;
            var nonSilhouetteCoords = grid.NonSilCoords.AsSpan();
            for (var cellIndex = fromCell; cellIndex < toCell; cellIndex++)
            {
                // Cancellation is polled once per cell here, and again inside the pair loops.
                cancellationToken.ThrowIfCancellationRequested();

                ref readonly var cell = ref grid[cellIndex];
                // Indices of this copy are positions in allEdges.Silhouette, which is the index
                // later stored in each EdgeParam.
                var silhouetteEdges = CellSoAEdges.CreateFromIndices(cell.Silhouette.AsSpan(), in silhouette, arena);
                // Stays default, with IsValid false, when the cell has no non-silhouette edges, so
                // no arena memory is taken for them.
                var nonSilhouetteEdges = cell.NonSilhouette.Count > 0
                    ? CellSoAEdges.CreateFromCoords(cell.NonSilhouette.AsSpan(), nonSilhouetteCoords, arena)
                    : default;

                // Real, unpadded counts decide subdivision: more than 2000 edges in total start a
                // median split at depth 0.
                if (silhouetteEdges.OriginalCount + nonSilhouetteEdges.OriginalCount > CellSubdivider.SubdivisionThreshold)
                {
                    CellSubdivider.Process(silhouetteEdges, nonSilhouetteEdges, ref edgeParams, 0, arena, cell.OwnerCell, cancellationToken);
                }
                else
                {
                    ProcessCell(silhouetteEdges, nonSilhouetteEdges, ref edgeParams, cell.OwnerCell, cancellationToken);
                }
            }
        }

        /// <summary>
        /// Starting j at i + 1 tests each unordered silhouette pair once; silhouette edge i is then
        /// tested against every non-silhouette edge. Only OriginalCount entries are read, so
        /// padding copies are ignored. Example: 3 silhouette and 2 non-silhouette edges give the
        /// pairs (0,1), (0,2) and (1,2), plus 3 × 2 mixed tests.
        /// </summary>
        internal static void ProcessCellScalar(in CellSoAEdges silhouetteEdges,
                                     in CellSoAEdges nonSilhouetteEdges,
                                     ref ChunkedNativeList<EdgeParam> edgeParams,
                                     CancellationToken cancellationToken,
                                     in ParallelIntersectionFinder.OwnerCellParams ownerCell)
        {
            for (int i = 0; i < silhouetteEdges.OriginalCount; i++)
            {
                var silhouetteEdge = GetDecomposedEdge(silhouetteEdges, i);
                for (int j = i + 1; j < silhouetteEdges.OriginalCount; j++)
                {
                    // Cancellation is polled only when j is a multiple of 64, which keeps the
                    // check out of most iterations.
                    if ((j & 63) == 0)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    var silhouetteOtherEdge = GetDecomposedEdge(silhouetteEdges, j);
                    TryIntersectAndSaveParams(
                        silhouetteEdge,
                        silhouetteOtherEdge,
                        ref edgeParams,
                        true,
                        ownerCell
                    );
                }

                if (nonSilhouetteEdges.IsValid)
                {
                    for (int j = 0; j < nonSilhouetteEdges.OriginalCount; j++)
                    {
                        if ((j & 63) == 0)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                        }

                        var nonSilhouetteEdge = GetDecomposedEdge(nonSilhouetteEdges, j);
                        TryIntersectAndSaveParams(
                            silhouetteEdge,
                            nonSilhouetteEdge,
                            ref edgeParams,
                            false,
                            ownerCell
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Reads one edge from the columns and keeps the cell's Indices span with its position, so
        /// the global index is looked up only when a hit is recorded.
        /// </summary>
        private static EdgeWithinCellDecomposed GetDecomposedEdge(in CellSoAEdges cell, int indexWithinCell)
        {
            var x0 = cell.StartX[indexWithinCell];
            var y0 = cell.StartY[indexWithinCell];
            var x1 = cell.EndX[indexWithinCell];
            var y1 = cell.EndY[indexWithinCell];
            return new EdgeWithinCellDecomposed(GetDecomposedEdge(x0, y0, x1, y1), cell.Indices, indexWithinCell);
        }

        /// <summary>
        /// The tester rejects pairs that do not intersect or whose params fail its checks; accepted
        /// params go on to the owner test.
        /// </summary>
        private static void TryIntersectAndSaveParams(in EdgeWithinCellDecomposed silhouetteEdge,
                                                      in EdgeWithinCellDecomposed otherEdge,
                                                      ref ChunkedNativeList<EdgeParam> edgeParams,
                                                      bool otherIsSilhouette,
                                                      in ParallelIntersectionFinder.OwnerCellParams ownerCell)
        {
            if (!IntersectionTester.TryIntersectAndCheckParams(
                silhouetteEdge.Edge,
                otherEdge.Edge,
                out var silhouetteParam,
                out var otherParam))
            {
                return;
            }

            TryAddEdgeParamsIfOwned(
                ref edgeParams,
                silhouetteEdge.Edge,
                silhouetteParam,
                GetEdgeIndex(silhouetteEdge),
                otherParam,
                GetEdgeIndex(otherEdge),
                otherIsSilhouette,
                ownerCell);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void TryAddEdgeParamsIfOwned(
            ref ChunkedNativeList<EdgeParam> edgeParams,
            in IntersectionTester.EdgeDecomposed silhouetteEdgeDecomposed,
            float silhouetteParam,
            int silhouetteEdgeIndex,
            float otherParam,
            int otherEdgeIndex,
            bool otherIsSilhouette,
            in ParallelIntersectionFinder.OwnerCellParams ownerCell)
        {
            var intX = silhouetteEdgeDecomposed.x0 + silhouetteParam * silhouetteEdgeDecomposed.dx;
            var intY = silhouetteEdgeDecomposed.y0 + silhouetteParam * silhouetteEdgeDecomposed.dy;
            
            if (!ownerCell.IsOwner(intX, intY))
            {
                return;
            }

            AddEdgeParam(ref edgeParams, silhouetteEdgeIndex, silhouetteParam);
            if (otherIsSilhouette)
            {
                AddEdgeParam(ref edgeParams, otherEdgeIndex, otherParam);
            }
        }

        /// <summary>
        /// Maps a position within the cell to the index stored in Indices, which is a
        /// silhouette-list position or a coordinate-pool position.
        /// </summary>
        private static int GetEdgeIndex(in EdgeWithinCellDecomposed edge)
        {
            return edge.CellEdgeIndices[edge.IndexWithinCell];
        }

        /// <summary>
        /// Visits the same pairs as the scalar loop. Each block of Simd.Width silhouette edges is
        /// walked edge by edge as scalar A, against whole vectors of later edges as B. In the
        /// diagonal block, lanes up to k are skipped, so no edge meets itself and no pair is tested
        /// twice. Example with width 8 and 10 edges: in block 0, k = 3 saves lanes 4–7 of vector 0
        /// and lanes 0–1 of vector 8. Block 8 holds 2 real edges, so k = 0 saves lane 1 only,
        /// giving the pair (8, 9).
        /// </summary>
        internal static void ProcessCellSIMD(in CellSoAEdges silhouetteEdges,
                                     in CellSoAEdges nonSilhouetteEdges,
                                     ref ChunkedNativeList<EdgeParam> edgeParams,
                                     CancellationToken cancellationToken,
                                     in ParallelIntersectionFinder.OwnerCellParams ownerCell)
        {
            var simdSize = Simd.Width;
            for (var simdStartIndex = 0; simdStartIndex < silhouetteEdges.PaddedCount; simdStartIndex += simdSize)
            {
                // Real edges in this block; trailing padding lanes never act as edge A.
                var notPaddedCountInVector = GetNotPaddedCountInSimdVector(simdStartIndex, simdSize, silhouetteEdges.OriginalCount);
                for (var j = simdStartIndex; j < silhouetteEdges.PaddedCount; j += simdSize)
                {
                    if ((j & 63) == 0)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    var silhouetteOtherEdge = GetDecomposedEdgeSIMD(silhouetteEdges, j, simdSize);

                    // Check only not paddind part of silhouetteOtherEdge
                    var notPaddedCountInOtherVector = GetNotPaddedCountInSimdVector(j, simdSize, silhouetteEdges.OriginalCount);
                    for (var k = 0; k < notPaddedCountInVector; k++)
                    {
                        // In the diagonal block saving starts after lane k; saveTo keeps padding
                        // lanes of B out.
                        var saveFrom = j == simdStartIndex ? k + 1 : 0;
                        var saveTo = notPaddedCountInOtherVector;

                        var rawSilhouetteEdge = GetDecomposedEdge(silhouetteEdges, simdStartIndex + k);
                        TryIntersectAndSaveParamsSIMD(
                            rawSilhouetteEdge,
                            silhouetteOtherEdge,
                            silhouetteEdges,
                            ref edgeParams,
                            true,
                            saveFrom,
                            saveTo,
                            ownerCell
                        );
                    }
                }

                if (nonSilhouetteEdges.IsValid)
                {
                    // Every real silhouette edge of the block meets every real non-silhouette
                    // lane, so saveFrom is 0 here.
                    for (var j = 0; j < nonSilhouetteEdges.PaddedCount; j += simdSize)
                    {
                        if ((j & 63) == 0)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                        }

                        var nonSilhouetteEdge = GetDecomposedEdgeSIMD(nonSilhouetteEdges, j, simdSize);

                        // Check only not paddind part of nonSilhouetteEdge
                        var notPaddedCountInOtherVector = GetNotPaddedCountInSimdVector(j, simdSize, nonSilhouetteEdges.OriginalCount);
                        for (var k = 0; k < notPaddedCountInVector; k++)
                        {
                            var saveTo = notPaddedCountInOtherVector;
                            var rawSilhouetteEdge = GetDecomposedEdge(silhouetteEdges, simdStartIndex + k);
                            TryIntersectAndSaveParamsSIMD(
                                rawSilhouetteEdge,
                                nonSilhouetteEdge,
                                nonSilhouetteEdges,
                                ref edgeParams,
                                false,
                                0,
                                saveTo,
                                ownerCell
                            );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads Simd.Width consecutive entries of each column as one Vector&lt;float&gt;. Slice
        /// needs start + width within PaddedCount, which holds while PaddedCount is a multiple of
        /// the width and the start steps by it. The cast must yield a full Vector&lt;float&gt;, or
        /// [0] throws. Padding lanes hold copies of the last real edge, so their geometry is real,
        /// but callers drop their results through the save range.
        /// </summary>
        private static EdgeWithinCellDecomposedSIMD GetDecomposedEdgeSIMD(in CellSoAEdges cell,
                                                                          int startIndexWithinCell,
                                                                          int simdSize)
        {
            var startX = cell.StartX.Slice(startIndexWithinCell, simdSize);
            var startY = cell.StartY.Slice(startIndexWithinCell, simdSize);
            var endX = cell.EndX.Slice(startIndexWithinCell, simdSize);
            var endY = cell.EndY.Slice(startIndexWithinCell, simdSize);

            var startXSimd = MemoryMarshal.Cast<float, Vector<float>>(startX)[0];
            var startYSimd = MemoryMarshal.Cast<float, Vector<float>>(startY)[0];
            var endXSimd = MemoryMarshal.Cast<float, Vector<float>>(endX)[0];
            var endYSimd = MemoryMarshal.Cast<float, Vector<float>>(endY)[0];

            var dxSimd = endXSimd - startXSimd;
            var dySimd = endYSimd - startYSimd;

            return new EdgeWithinCellDecomposedSIMD(
                new IntersectionTester.EdgeDecomposedSIMD(startXSimd, startYSimd, dxSimd, dySimd),
                cell.Indices,
                startIndexWithinCell
            );
        }

        /// <summary>
        /// Tests scalar edge A against all lanes at once, then handles lanes [saveFromSimdIndex,
        /// saveToSimdIndex) one by one. Lanes without a valid hit are skipped. Each remaining
        /// lane's edge B is rebuilt from the columns for the spatial check, and survivors pass
        /// through the same owner and inside-edge filters as on the scalar path.
        /// </summary>
        private static void TryIntersectAndSaveParamsSIMD(in EdgeWithinCellDecomposed silhouetteEdge,
                                                          in EdgeWithinCellDecomposedSIMD otherEdge,
                                                          in CellSoAEdges otherCell,
                                                          ref ChunkedNativeList<EdgeParam> edgeParams,
                                                          bool otherIsSilhouette,
                                                          int saveFromSimdIndex,
                                                          int saveToSimdIndex,
                                                          in ParallelIntersectionFinder.OwnerCellParams ownerCell)
        {
            var simdResult = IntersectionTester.IntersectSIMD(silhouetteEdge.Edge, otherEdge.Edge);

            var silhouetteDecomposed = silhouetteEdge.Edge;
            var otherStartIndexWithinCell = otherEdge.StartIndexWithinCell;
            for (var i = saveFromSimdIndex; i < saveToSimdIndex; i++)
            {
                if (simdResult.HasValidIntersection[i] == 0)
                {
                   continue; 
                }
                var param = simdResult.ParamsA[i];
                var otherParam = simdResult.ParamsB[i];

                // Lane i of the vector is entry StartIndexWithinCell + i of the cell's columns.
                var otherEdgeAbsoluteIndex = otherStartIndexWithinCell + i;
                var otherEdgeX = otherCell.StartX[otherEdgeAbsoluteIndex];
                var otherEdgeY = otherCell.StartY[otherEdgeAbsoluteIndex];
                var otherDecomposedEdge = new IntersectionTester.EdgeDecomposed(otherEdgeX,
                                         otherEdgeY,
                                         otherCell.EndX[otherEdgeAbsoluteIndex] - otherEdgeX,
                                         otherCell.EndY[otherEdgeAbsoluteIndex] - otherEdgeY
                    );

                // Not strictly necessary because we can consider parameters slightly greater that 1 or  
                // less than 0, but it's better to filter very large params to avoid extra work
                if (!IntersectionTester.PassesSpatialValidation(silhouetteDecomposed, otherDecomposedEdge, param, otherParam))
                {
                    continue;
                }
                
                TryAddEdgeParamsIfOwned(
                    ref edgeParams,
                    silhouetteDecomposed,
                    param,
                    GetEdgeIndex(silhouetteEdge),
                    otherParam,
                    GetEdgeIndexSimd(otherEdge, i),
                    otherIsSilhouette,
                    ownerCell
                );
            }
        }

        /// <summary>
        /// Lane i maps to the global index stored at StartIndexWithinCell + i.
        /// </summary>
        private static int GetEdgeIndexSimd(in EdgeWithinCellDecomposedSIMD edge, int indexWithinSimd)
        {
            return edge.CellEdgeIndices[edge.StartIndexWithinCell + indexWithinSimd];
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void AddEdgeParam(ref ChunkedNativeList<EdgeParam> edgeParams, int edgeIndexWithinSilhouette, float param)
        {
            if (!SplittingParams.SplittingPointIsStrictlyInsideEdge(param))
            {
                return;
            }

            edgeParams.Add(new EdgeParam(edgeIndexWithinSilhouette, param));
        }

        /// <summary>
        /// Real edges in the vector that starts at simdVectorStartIndex: min(total − start, width).
        /// For example, 10 edges, start 8 and width 8 give 2.
        /// </summary>
        private static int GetNotPaddedCountInSimdVector(int simdVectorStartIndex, int simdSize, int totalNotPaddedCount)
        {
            return Math.Min(totalNotPaddedCount - simdVectorStartIndex, simdSize);
        }

        /// <summary>
        /// Builds the start-plus-delta form from a ProjectedEdge for callers outside this class.
        /// </summary>
        internal static IntersectionTester.EdgeDecomposed GetDecomposedEdge(in ProjectedEdge edge)
        {
            return GetDecomposedEdge(edge.Start.X, edge.Start.Y, edge.End.X, edge.End.Y);
        }


        /// <summary>
        /// Keeping start and delta means the point at param t is (x0 + t·dx, y0 + t·dy), the form
        /// TryAddEdgeParamsIfOwned evaluates.
        /// </summary>
        private static IntersectionTester.EdgeDecomposed GetDecomposedEdge(float x0,
                                                                           float y0,
                                                                           float x1,
                                                                           float y1)
        {
            var dx = x1 - x0;
            var dy = y1 - y0;
            return new IntersectionTester.EdgeDecomposed(x0, y0, dx, dy);
        }

        /// <summary>
        /// Scalar edge plus the span needed to resolve its global index; it is a ref struct because
        /// it holds a span.
        /// </summary>
        private readonly ref struct EdgeWithinCellDecomposed
        {
            public readonly IntersectionTester.EdgeDecomposed Edge;
            public readonly ReadOnlySpan<int> CellEdgeIndices;
            public readonly int IndexWithinCell;
            public EdgeWithinCellDecomposed(IntersectionTester.EdgeDecomposed edge, ReadOnlySpan<int> cellEdgeIndices, int indexWithinCell)
            {
                Edge = edge;
                CellEdgeIndices = cellEdgeIndices;
                IndexWithinCell = indexWithinCell;
            }
        }

        /// <summary>
        /// Vector of edges plus the cell's index span and the cell position of lane 0.
        /// </summary>
        private readonly ref struct EdgeWithinCellDecomposedSIMD
        {   
            public readonly IntersectionTester.EdgeDecomposedSIMD Edge;
            public readonly ReadOnlySpan<int> CellEdgeIndices;
            public readonly int StartIndexWithinCell;
            public EdgeWithinCellDecomposedSIMD(IntersectionTester.EdgeDecomposedSIMD edge, ReadOnlySpan<int> cellEdgeIndices, int startIndexWithinCell)
            {
                Edge = edge;
                CellEdgeIndices = cellEdgeIndices;
                StartIndexWithinCell = startIndexWithinCell;
            }
        }
    }
}
