using System;
using System.Numerics;
using System.Threading;

using Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

internal static partial class CollinearOverlapFinder
{
    /// <summary>
    /// Above this many endpoint coordinates the scratch buffer comes from the heap instead of the stack.
    /// </summary>
    private const int MaxStackCoords = 256;

    /// <summary>
    /// Splits every silhouette edge of one group of collinear edges where another edge of the group
    /// starts or ends inside it, so each overlapping run becomes a piece of its own. The group's
    /// endpoints are compared along one axis: X, unless the line is steeper than 45 degrees.
    /// </summary>
    private static void SplitLineGroupByOverlaps(ReadOnlySpan<EdgeGlobalIndex> group,
        ClassifiedProjectedEdges edges,
        ref ChunkedNativeList<EdgeParam> edgeParams,
        CancellationToken cancellationToken)
    {
        if (group.Length < 2) return;

        ProjectedEdge first = group[0].GetEdge(edges);
        Vector2 direction = first.End - first.Start;
        bool sortByX = Math.Abs(direction.X) >= Math.Abs(direction.Y);

        int coordCount = group.Length * 2;
        Span<float> coords = coordCount <= MaxStackCoords ? stackalloc float[coordCount] : new float[coordCount];
        for (int i = 0; i < group.Length; i++)
        {
            ProjectedEdge edge = group[i].GetEdge(edges);
            Vector2 start = edge.Start, end = edge.End;
            coords[2 * i] = AxisCoord(in start, sortByX);
            coords[2 * i + 1] = AxisCoord(in end, sortByX);
        }

        coords.Sort();
        int uniqueCount = MergeCloseSorted(coords);
        ReadOnlySpan<float> uniqueCoords = coords.Slice(0, uniqueCount);

        for (int i = 0; i < group.Length; i++)
        {
            if ((i & 63) == 0)
                cancellationToken.ThrowIfCancellationRequested();

            ClassifiedEdge classified = group[i].GetClassifiedEdge(edges);
            // Only silhouette edges are split; non-silhouette edges only lend their endpoints.
            if (!classified.IsSilhouette) continue;

            Vector2 start = classified.Edge.Start, end = classified.Edge.End;
            EmitSplitParamsForEdge(classified.IndexWithinClass,
                AxisCoord(in start, sortByX),
                AxisCoord(in end, sortByX),
                uniqueCoords,
                ref edgeParams,
                cancellationToken);
        }
    }
}
