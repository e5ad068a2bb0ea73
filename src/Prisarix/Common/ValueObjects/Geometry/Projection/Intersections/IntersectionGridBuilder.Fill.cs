using System;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

internal static partial class IntersectionGridBuilder
{
    /// <summary>
    /// Writes each edge's index into every cell it is rasterized into (unfiltered — the fill pass of
    /// <see cref="CountEdgesPerCell"/>). <paramref name="cellCursors"/> starts at each cell's offset
    /// and is advanced past every index written.
    /// </summary>
    private static void FillFlatIndices(
        ReadOnlySpan<ProjectedEdge> edges,
        in BoundingBox silhouetteBbox,
        in GridDivisionParameters gridParams,
        Span<int> flatIndices,
        Span<int> cellCursors,
        Span<int> cellBuffer)
    {
        for (var i = 0; i < edges.Length; i++)
        {
            var cellCount = RasterizeCells(edges[i], silhouetteBbox, gridParams, cellBuffer);

            for (var j = 0; j < cellCount; j++)
            {
                flatIndices[cellCursors[cellBuffer[j]]++] = i;
            }
        }
    }

    /// <summary>
    /// As <see cref="FillFlatIndices"/>, but only into cells holding a silhouette edge, the same rule
    /// <see cref="CountEdgesPerCellFiltered"/> counted with, so every cell receives exactly its count.
    /// </summary>
    private static void FillFlatIndicesFiltered(
        ReadOnlySpan<ProjectedEdge> edges,
        in BoundingBox silhouetteBbox,
        in GridDivisionParameters gridParams,
        Span<int> flatIndices,
        Span<int> cellCursors,
        ReadOnlySpan<int> silhouetteCounts,
        Span<int> cellBuffer)
    {
        for (var i = 0; i < edges.Length; i++)
        {
            var cellCount = RasterizeCells(edges[i], silhouetteBbox, gridParams, cellBuffer);

            for (var j = 0; j < cellCount; j++)
            {
                var cellIndex = cellBuffer[j];
                if (silhouetteCounts[cellIndex] > 0)
                {
                    flatIndices[cellCursors[cellIndex]++] = i;
                }
            }
        }
    }
}
