/*
 * Splits a crowded cell's edges at the median of their centres along the longer axis of their
 * bounding box, then intersects each half, recursing while a half stays above the threshold. An
 * edge that reaches across the split goes into both halves. So two edges that cross at a point
 * share a half: below the split both minima are under it, and at or above it both maxima reach it.
 * The whole set goes to CellProcessor.ProcessCell instead when the box is degenerate, when the
 * smaller side holds under a quarter of the placements, or when the depth limit stops recursion.
 * All scratch spans and sub-cell buffers come from the given arena and are not released here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections
{
    internal static class CellSubdivider
    {
        /// <summary>
        /// Real edge count above which a cell is split; CellProcessor.Process uses it too.
        /// </summary>
        internal  const  int SubdivisionThreshold = 2000;
        /// <summary>
        /// Smallest share of all placements the lesser side must hold for a split to go ahead.
        /// </summary>
        private const float MinBalanceRatio = 0.25f;
        /// <summary>
        /// Process runs at depths 0 to 3, because ProcessSubCell stops recursing once depth + 1
        /// reaches this value.
        /// </summary>
        private const int MaxSubdivisionDepth = 4;
        /// <summary>
        /// Per-edge side flags; an edge carries both when it spans the split value.
        /// </summary>
        private const byte LeftBit = 0b01;
        private const byte RightBit = 0b10;

        internal static void Process(in CellSoAEdges silhouetteEdges,
                                     in CellSoAEdges nonSilhouetteEdges,
                                     ref ChunkedNativeList<EdgeParam> edgeParams,
                                     int depth,
                                     NativeArena arena,
                                     in ParallelIntersectionFinder.OwnerCellParams ownerCell,
                                     CancellationToken cancellationToken)
        {
            // Bounds start at the extreme values so the first edge replaces them.
            var minX = float.MaxValue;
            var minY = float.MaxValue;
            var maxX = float.MinValue;
            var maxY = float.MinValue;
            UpdateBounds(silhouetteEdges, ref minX, ref minY, ref maxX, ref maxY);
            if (nonSilhouetteEdges.IsValid)
            {
                UpdateBounds(nonSilhouetteEdges, ref minX, ref minY, ref maxX, ref maxY);
            }

            var width = maxX - minX;
            var height = maxY - minY;
            // Splits across the longer side; on a tie, X is used.
            var splitByX = width >= height;
            var maxExtent = splitByX ? width : height;

            // Since this is the longer extent, all edges lie within an almost single point, where
            // a median split cannot separate them.
            if (maxExtent < 1e-7f)
            {
                CellProcessor.ProcessCell(silhouetteEdges, nonSilhouetteEdges, ref edgeParams, ownerCell, cancellationToken);
                return;
            }

            var midPoint = ComputeMedianCenter(silhouetteEdges, nonSilhouetteEdges, splitByX, arena);

            var silhouetteCount = silhouetteEdges.OriginalCount;
            var nonSilhouetteCount = nonSilhouetteEdges.IsValid ? nonSilhouetteEdges.OriginalCount : 0;

            // Classes line up with real edges only; padding slots are not classified.
            var silhouetteClasses = arena.AllocSpan<byte>(silhouetteCount);
            var (silhouetteLeftCount, silhouetteRightCount) = ClassifyEdges(silhouetteEdges, splitByX, midPoint,
                silhouetteClasses);
            
            var nonSilhouetteClasses = arena.AllocSpan<byte>(nonSilhouetteCount);
            var nonSilhouetteLeftCount = 0;
            var nonSilhouteRightCount = 0;
            if (nonSilhouetteEdges.IsValid)
            {
                var res = ClassifyEdges(nonSilhouetteEdges, splitByX, midPoint, nonSilhouetteClasses);
                nonSilhouetteLeftCount = res.leftCount;
                nonSilhouteRightCount = res.rightCount;
            }

            var totalLeftCount = silhouetteLeftCount + nonSilhouetteLeftCount;
            var totalRightCount = silhouetteRightCount + nonSilhouteRightCount;
            // Edges placed in both halves count twice, so totalCount can exceed the number of
            // edges. Example: 2600 placed left and 900 right give 900 / 3500 ≈ 0.257, enough to
            // split. 2600 and 800 give about 0.235, and the cell is processed whole.
            var totalCount = totalLeftCount + totalRightCount;
            var minCount = Math.Min(totalLeftCount, totalRightCount);

            if ((float)minCount / totalCount < MinBalanceRatio)
            {
                CellProcessor.ProcessCell(silhouetteEdges, nonSilhouetteEdges, ref edgeParams, ownerCell, cancellationToken);
                return;
            }

            // Spans are sized exactly by the counts, so BuildSubCellIndices fills them completely.
            var silhouetteLeftIndices = arena.AllocSpan<int>(silhouetteLeftCount);
            var silhouetteRightIndices = arena.AllocSpan<int>(silhouetteRightCount);
            BuildSubCellIndices(silhouetteClasses, silhouetteLeftIndices, silhouetteRightIndices);

            var nonSilhouetteLeftIndices = arena.AllocSpan<int>(nonSilhouetteLeftCount);
            var nonSilhouetteRightIndices = arena.AllocSpan<int>(nonSilhouteRightCount);
            if (nonSilhouetteEdges.IsValid)
            {
                BuildSubCellIndices(nonSilhouetteClasses, nonSilhouetteLeftIndices, nonSilhouetteRightIndices);
            }

            // Both halves get the same depth and owner cell; ProcessSubCell decides whether to go
            // one level deeper.
            ProcessSubCell(silhouetteEdges, 
                           nonSilhouetteEdges, 
                           silhouetteLeftIndices,
                           nonSilhouetteLeftIndices,
                           ref edgeParams, 
                           depth, 
                           arena, 
                           ownerCell,
                           cancellationToken);
            
            ProcessSubCell(silhouetteEdges,
                           nonSilhouetteEdges, 
                           silhouetteRightIndices,
                           nonSilhouetteRightIndices,
                           ref edgeParams, 
                           depth, 
                           arena, 
                           ownerCell,
                           cancellationToken);
        }

        /// <summary>
        /// Collects the centre of each real edge along the split axis, silhouette edges first, and
        /// returns the value selected at position total / 2. With 5 centres, position 2, the third
        /// smallest, is the split.
        /// </summary>
        private static float ComputeMedianCenter(in CellSoAEdges silhouetteEdges,
                                                        in CellSoAEdges nonSilhouetteEdges,
                                                        bool splitByX,
                                                        NativeArena arena)
        {
            var totalOriginalCount = silhouetteEdges.OriginalCount +
                (nonSilhouetteEdges.IsValid ? nonSilhouetteEdges.OriginalCount : 0);
            var centers = arena.AllocSpan<float>(totalOriginalCount);
            var count = FillEdgeCenters(silhouetteEdges, splitByX, centers, 0);

            if (nonSilhouetteEdges.IsValid)
            {
                FillEdgeCenters(nonSilhouetteEdges, splitByX, centers, count);
            }

            return SelectNthSmallest(centers, totalOriginalCount / 2);
        }

        /// <summary>
        /// Writes midpoints of the chosen coordinate from writeOffset on and returns how many it
        /// wrote, which becomes the offset for the next list.
        /// </summary>
        private static int FillEdgeCenters(in CellSoAEdges edges, bool splitByX, Span<float> centers, int writeOffset)
        {
            var count = edges.OriginalCount;
            if (splitByX)
            {
                for (var i = 0; i < count; i++)
                {
                    centers[writeOffset + i] = (edges.StartX[i] + edges.EndX[i]) * 0.5f;
                }
            }
            else
            {
                for (var i = 0; i < count; i++)
                {
                    centers[writeOffset + i] = (edges.StartY[i] + edges.EndY[i]) * 0.5f;
                }
            }

            return count;
        }

        /// <summary>
        /// Quickselect with the last element as pivot: smaller values move left of storeIndex, the
        /// pivot lands there, and the search narrows to the side holding k. It reorders values in
        /// place and needs 0 ≤ k &lt; values.Length; an empty span fails at the final read.
        /// Example: [5, 1, 4, 2, 3] with k = 2 partitions to [1, 2, 3, 5, 4], the pivot lands at 2,
        /// and 3 is returned.
        /// </summary>
        internal static float SelectNthSmallest(Span<float> values, int k)
        {
            var lo = 0;
            var hi = values.Length - 1;

            while (lo < hi)
            {
                var pivot = values[hi];
                var storeIndex = lo;

                for (var i = lo; i < hi; i++)
                {
                    if (values[i] < pivot)
                    {
                        // swap values[i] and values[storeIndex]
                        (values[i], values[storeIndex]) = (values[storeIndex], values[i]);
                        storeIndex++;
                    }
                }

                // swap values[storeIndex] and values[hi]
                (values[storeIndex], values[hi]) = (values[hi], values[storeIndex]);

                if (k == storeIndex)
                {
                    return values[k];
                }

                if (k < storeIndex)
                {
                    hi = storeIndex - 1;
                }
                else
                {
                    lo = storeIndex + 1;
                }
            }

            // Reached when the range shrinks to one element, which is then at its sorted position.
            return values[k];
        }

        /// <summary>
        /// An edge goes left when its minimum along the axis is below midPoint and right when its
        /// maximum is at or above it. An edge that is not left has min ≥ midPoint and so max ≥
        /// midPoint, which gives every edge with non-NaN coordinates at least one side. An edge
        /// lying exactly on midPoint goes right only.
        /// </summary>
        private static (int leftCount, int rightCount) ClassifyEdges(
            in CellSoAEdges edges,
            bool splitByX,
            float midPoint,
            Span<byte> classes)
        {
            var leftCount = 0;
            var rightCount = 0;
            var originalCount = edges.OriginalCount;

            for (var i = 0; i < originalCount; i++)
            {
                float edgeMin, edgeMax;
                if (splitByX)
                {
                    var x0 = edges.StartX[i];
                    var x1 = edges.EndX[i];
                    edgeMin = x0 < x1 ? x0 : x1;
                    edgeMax = x0 > x1 ? x0 : x1;
                }
                else
                {
                    var y0 = edges.StartY[i];
                    var y1 = edges.EndY[i];
                    edgeMin = y0 < y1 ? y0 : y1;
                    edgeMax = y0 > y1 ? y0 : y1;
                }

                byte sides = 0;
                if (edgeMin < midPoint)
                {
                    sides |= LeftBit;
                    leftCount++;
                }

                if (edgeMax >= midPoint)
                {
                    sides |= RightBit;
                    rightCount++;
                }

                classes[i] = sides;
            }

            return (leftCount, rightCount);
        }

        /// <summary>
        /// Turns the side flags into parent-local positions for each half, in ascending order; an
        /// edge with both bits appears in both lists.
        /// </summary>
        private static void BuildSubCellIndices(ReadOnlySpan<byte> classes,
                                                Span<int> leftIndices,
                                                Span<int> rightIndices)
        {
            var leftPos = 0;
            var rightPos = 0;
            for (var i = 0; i < classes.Length; i++)
            {
                if ((classes[i] & LeftBit) != 0)
                {
                    leftIndices[leftPos++] = i;
                }

                if ((classes[i] & RightBit) != 0)
                {
                    rightIndices[rightPos++] = i;
                }
            }
        }

        /// <summary>
        /// Widens the running box with both ends of every real edge; padding slots are not read.
        /// </summary>
        private static void UpdateBounds(in CellSoAEdges edges,
                                         ref float minX,
                                         ref float minY,
                                         ref float maxX,
                                         ref float maxY)
        {
            var originalCount = edges.OriginalCount;
            for (var i = 0; i < originalCount; i++)
            {
                var x0 = edges.StartX[i];
                var y0 = edges.StartY[i];
                var x1 = edges.EndX[i];
                var y1 = edges.EndY[i];

                minX = MathF.Min(minX, MathF.Min(x0, x1));
                minY = MathF.Min(minY, MathF.Min(y0, y1));
                maxX = MathF.Max(maxX, MathF.Max(x0, x1));
                maxY = MathF.Max(maxY, MathF.Max(y0, y1));
            }
        }

        /// <summary>
        /// A half with no silhouette edges is dropped, because non-silhouette pairs are never
        /// tested, and so is a half with fewer than two edges. Otherwise the half is copied into
        /// its own buffers. It is split again while it holds more than 2000 edges and depth + 1
        /// stays below 4, and intersected directly otherwise.
        /// </summary>
        private static void ProcessSubCell(in CellSoAEdges parentSilhouette,
                                           in CellSoAEdges parentNonSilhouette,
                                           ReadOnlySpan<int> silhouetteLocalIndices,
                                           ReadOnlySpan<int> nonSilhouetteLocalIndices,
                                           ref ChunkedNativeList<EdgeParam> edgeParams,
                                           int depth,
                                           NativeArena arena,
                                           in ParallelIntersectionFinder.OwnerCellParams ownerCell,
                                           CancellationToken cancellationToken)
        {
            var silhouetteCount = silhouetteLocalIndices.Length;
            var nonSilhouetteCount = nonSilhouetteLocalIndices.Length;
            if (silhouetteCount == 0 || (silhouetteCount + nonSilhouetteCount) < 2)
            {
                return;
            }

            var subSilhouette = CellSoAEdges.CreateSubCell(parentSilhouette, silhouetteLocalIndices, arena);
            var subNonSilhouette = default(CellSoAEdges);
            // Built only when the half has non-silhouette edges; otherwise it stays default and
            // the intersect code skips it.
            if (parentNonSilhouette.IsValid && nonSilhouetteCount > 0)
            {
                subNonSilhouette = CellSoAEdges.CreateSubCell(parentNonSilhouette, nonSilhouetteLocalIndices, arena);
            }

            var subCount = silhouetteCount + nonSilhouetteCount;
            if (subCount > SubdivisionThreshold && depth + 1 < MaxSubdivisionDepth)
            {
                Process(subSilhouette, subNonSilhouette, ref edgeParams, depth + 1, arena, ownerCell, cancellationToken);
            }
            else
            {
                CellProcessor.ProcessCell(subSilhouette, subNonSilhouette, ref edgeParams, ownerCell, cancellationToken);
            }
        }
    }
}
