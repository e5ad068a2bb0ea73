/*
 * Finds edges that lie on the same projected line and produces split parameters for them, working
 * in parallel over line groups. LineGroupsCsr.Build hashes each edge by the LineKey of its
 * endpoints. It keeps only lines that carry a silhouette edge and at least two edges in total, and
 * packs their members into one array with prefix offsets. FindAndSplit runs one Parallel.For
 * iteration per group, and each iteration writes into a buffer obtained from the shared
 * ParametersCollector. The helpers below project points onto one axis, merge near-equal
 * coordinates with a magnitude-aware tolerance, and turn interior coordinates into edge
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

internal static partial class CollinearOverlapFinder
{
    /// <summary>
    /// Pairs an edge with its class and its index inside that class's list, so a group member can
    /// be traced back to Silhouette or NonSilhouette; equality compares all three members.
    /// </summary>
    internal readonly struct ClassifiedEdge(ProjectedEdge Edge, bool IsSilhouette, int IndexWithinClass) : IEquatable<ClassifiedEdge>
    {
        public ProjectedEdge Edge { get; init; } = Edge;
        public bool IsSilhouette { get; init; } = IsSilhouette;
        public int IndexWithinClass { get; init; } = IndexWithinClass;

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(nameof(ClassifiedEdge));
            builder.Append(" { ");
            if (PrintMembers(builder)) builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Edge = ");
            builder.Append(Edge.ToString());
            builder.Append(", IsSilhouette = ");
            builder.Append(IsSilhouette.ToString());
            builder.Append(", IndexWithinClass = ");
            builder.Append(IndexWithinClass.ToString());
            return true;
        }

        public static bool operator !=(ClassifiedEdge left, ClassifiedEdge right)
        {
            return !(left == right);
        }

        public static bool operator ==(ClassifiedEdge left, ClassifiedEdge right)
        {
            return left.Equals(right);
        }

        public override int GetHashCode()
        {
            // Combines the three member hashes by repeated multiply-and-add with a fixed odd
            // constant, so equal values always give equal hashes.
            return (EqualityComparer<ProjectedEdge>.Default.GetHashCode(Edge) * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(IsSilhouette)) * -1521134295 + EqualityComparer<int>.Default.GetHashCode(IndexWithinClass);
        }

        public override bool Equals(object? obj)
        {
            return obj is ClassifiedEdge edge && Equals(edge);
        }

        public bool Equals(ClassifiedEdge other)
        {
            return EqualityComparer<ProjectedEdge>.Default.Equals(Edge, other.Edge) && EqualityComparer<bool>.Default.Equals(IsSilhouette, other.IsSilhouette) && EqualityComparer<int>.Default.Equals(IndexWithinClass, other.IndexWithinClass);
        }

        public void Deconstruct(out ProjectedEdge Edge, out bool IsSilhouette, out int IndexWithinClass)
        {
            Edge = this.Edge;
            IsSilhouette = this.IsSilhouette;
            IndexWithinClass = this.IndexWithinClass;
        }
    }

    /// <summary>
    /// Number of float ULPs used as the scale-dependent part of the merge tolerance; see
    /// GetMergeTolerance.
    /// </summary>
    private const int MergeToleranceUlps = 8;

    internal static void FindAndSplit(ClassifiedProjectedEdges edges,
        ParametersCollector<EdgeParam> allEdgeParams,
        CancellationToken cancellationToken)
    {
        // The using disposes the native group buffers when FindAndSplit returns, which is after
        // Parallel.For has finished every iteration.
        using var groups = LineGroupsCsr.Build(edges);
        if (groups.GroupCount == 0) return;

        // Process groups — only groups with >= 2 edges enter here
        var groupsLocal = groups;
        var parallelOptions = new ParallelOptions { CancellationToken = cancellationToken };
        // Each worker gets its own buffer through localInit, so iterations never share a list; a
        // cancelled token makes Parallel.For throw OperationCanceledException.
        Parallel.For(0, groups.GroupCount,
            parallelOptions,
            () => allEdgeParams.CreateBuffer(),
            (int groupIndex, ParallelLoopState _, ParametersCollector<EdgeParam>.ThreadLocalParamsBuffer buffer) =>
            {
                SplitLineGroupByOverlaps(groupsLocal.GetGroupSpan(groupIndex), edges, ref buffer.List, cancellationToken);
                return buffer;
            },
            static _ => { });
    }

    /// <summary>
    /// Maps both edge classes into one integer range: silhouette edges occupy [0, S) and
    /// non-silhouette edges occupy [S, S+N), where S is Silhouette.Count. For example, with S = 4,
    /// non-silhouette edge 2 is stored as 6 and decodes back to 2.
    /// </summary>
    internal readonly struct EdgeGlobalIndex
    {
        private readonly int _edgeIndex;

        private EdgeGlobalIndex(int edgeIndex)
        {
            _edgeIndex = edgeIndex;
        }
        private int ToSilhouetteEdgeIndex() => _edgeIndex;
        private int ToNonSilhouetteEdgeIndex(ClassifiedProjectedEdges edges) => _edgeIndex - edges.Silhouette.Count;

        public static EdgeGlobalIndex ForSilhouetteEdge(int edgeIndex) => new(edgeIndex);

        public static EdgeGlobalIndex FromNonSilhouetteEdge(int edgeIndex, ClassifiedProjectedEdges edges) => new(edgeIndex + edges.Silhouette.Count);

        private bool IsSilhouetteEdge(ClassifiedProjectedEdges edges) => _edgeIndex < edges.Silhouette.Count;

        public ClassifiedEdge GetClassifiedEdge(ClassifiedProjectedEdges edges)
        {
            if (IsSilhouetteEdge(edges))
            {
                int silhouetteIndex = ToSilhouetteEdgeIndex();
                return new ClassifiedEdge(edges.Silhouette[silhouetteIndex], true, silhouetteIndex);
            }
            else
            {
                int nonSilhouetteIndex = ToNonSilhouetteEdgeIndex(edges);
                return new ClassifiedEdge(edges.NonSilhouette[nonSilhouetteIndex], false, nonSilhouetteIndex);
            }
        }

        public ProjectedEdge GetEdge(ClassifiedProjectedEdges edges) => GetClassifiedEdge(edges).Edge;
    }

    /// <summary>
    /// Compressed layout of line groups: _data holds all member indices back to back, and _offsets
    /// holds GroupCount + 1 prefix sums, so group g spans _offsets[g] to _offsets[g+1].
    /// </summary>
    internal struct LineGroupsCsr : IDisposable
    {
        private NativeArray<EdgeGlobalIndex> _data;
        private NativeList<int> _offsets;
        private int _groupCount;

        private LineGroupsCsr(NativeArray<EdgeGlobalIndex> data, NativeList<int> offsets, int groupCount)
        {
            _data = data;
            _offsets = offsets;
            _groupCount = groupCount;
        }

        public readonly int GroupCount => _groupCount;

        /// <summary>
        /// groupIndex must lie in [0, GroupCount); the slice length comes from two consecutive
        /// prefix sums.
        /// </summary>
        public readonly ReadOnlySpan<EdgeGlobalIndex> GetGroupSpan(int groupIndex)
        {
            int start = _offsets[groupIndex];
            int end = _offsets[groupIndex + 1];
            return _data.AsReadOnlySpan().Slice(start, end - start);
        }

        public void Dispose()
        {
            _data.Dispose();
            _offsets.Dispose();
            // Resetting the count makes GroupCount read 0 after disposal.
            _groupCount = 0;
        }

        public static LineGroupsCsr Build(ClassifiedProjectedEdges edges)
        {
            int silhouetteCount = edges.Silhouette.Count;
            int nonSilhouetteCount = edges.NonSilhouette.Count;
            // Capacity is sized from the silhouette count because only silhouette edges can create
            // keys.
            using var groupMap = new NativeHashMap<LineKey, int>(silhouetteCount);

            // Phase 1: count silhouette edges per LineKey — O(S)
            for (int i = 0; i < silhouetteCount; i++)
            {
                var edge = edges.Silhouette[i];
                Vector2 start = edge.Start, end = edge.End;
                var key = LineKey.FromEndpoints(in start, in end);
                ref int count = ref groupMap.GetOrAddValueRef(in key, out bool existed);
                if (existed) ++count; else count = 1;
            }

            // Phase 2: increment count only for existing silhouette keys — O(N)
            for (int i = 0; i < nonSilhouetteCount; i++)
            {
                var edge = edges.NonSilhouette[i];
                Vector2 start = edge.Start, end = edge.End;
                var key = LineKey.FromEndpoints(in start, in end);
                ref int count = ref groupMap.TryGetValueRef(in key, out bool found);
                if (found) ++count;
                // If not found — no silhouette edge on this line, skip
            }

            // Build CSR layout: only keys with count >= 2
            using var offsets = new NativeHashMap<LineKey, int>(groupMap.Count);
            using var offsetPlaces = new NativeList<int>(groupMap.Count + 1);
            int runningOffset = 0;
            offsetPlaces.Add(in runningOffset);
            int groupCount = 0;
            int totalGroupedEdges = 0;

            foreach (var kvp in groupMap)
            {
                // A line with a single edge can't overlap anything. For example, counts A=3, B=1,
                // C=2 produce offsets [0, 3, 5], with A as group 0 and C as group 1.
                if (kvp.Value < 2) continue; // singleton — no overlap possible

                LineKey lineKey = kvp.Key;
                offsets.Add(in lineKey, in groupCount);
                totalGroupedEdges += kvp.Value;
                offsetPlaces.Add(in totalGroupedEdges);
                ++groupCount;
            }
            // With no groups, an empty data array and the single-entry offset list are returned;
            // callers see GroupCount 0.
            if (groupCount == 0)
            {
                using var emptyData = new NativeArray<EdgeGlobalIndex>(0);
                return new LineGroupsCsr(emptyData.Move(), offsetPlaces.Move(), 0);
            }

            using var data = new NativeArray<EdgeGlobalIndex>(totalGroupedEdges);
            // Per-group write cursors start at each group's offset and advance as members are
            // placed.
            using var writePositions = new NativeArray<int>(groupCount);
            for (int g = 0; g < groupCount; g++)
                writePositions[g] = offsetPlaces[g];

            // Phase 3: fill CSR using same skip logic as Phase 2
            for (int i = 0; i < silhouetteCount; i++)
            {
                var edge = edges.Silhouette[i];
                Vector2 start = edge.Start, end = edge.End;
                var key = LineKey.FromEndpoints(in start, in end);
                if (offsets.TryGetValue(in key, out int groupIndex))
                {
                    data[writePositions[groupIndex]] = EdgeGlobalIndex.ForSilhouetteEdge(i);
                    ++writePositions[groupIndex];
                }
            }

            for (int i = 0; i < nonSilhouetteCount; i++)
            {
                var edge = edges.NonSilhouette[i];
                Vector2 start = edge.Start, end = edge.End;
                var key = LineKey.FromEndpoints(in start, in end);
                if (offsets.TryGetValue(in key, out int groupIndex))
                {
                    data[writePositions[groupIndex]] = EdgeGlobalIndex.FromNonSilhouetteEdge(i, edges);
                    ++writePositions[groupIndex];
                }
            }

            return new LineGroupsCsr(data.Move(), offsetPlaces.Move(), groupCount);
        }
    }

    private static float AxisCoord(in Vector2 point, bool sortByX)
    {
        return sortByX ? point.X : point.Y;
    }

    /// <summary>
    /// Returns the larger of a fixed floor of 5e-5 and 8 ULPs at |coord|. At 1.0 the ULP is about
    /// 1.19e-7, so 8 ULPs is about 9.5e-7 and the floor wins. At 1024 the ULP is about 1.22e-4, so
    /// the tolerance is about 9.8e-4. The floor dominates for magnitudes below 64.
    /// </summary>
    private static float GetMergeTolerance(float coord)
    {
        float abs = Math.Abs(coord);
        // MathF.BitIncrement(abs) - abs gives the ULP size at this magnitude
        float ulp = MathF.BitIncrement(abs) - abs;
        return Math.Max(1e-4f * 0.5f, MergeToleranceUlps * ulp);
    }

    /// <summary>
    /// Compacts ascending values in place by keeping the first value of each cluster, and returns
    /// the new length (0 for empty input). With a tolerance of 5e-5, [0, 3e-5, 6e-5, 2] becomes [0,
    /// 6e-5, 2] and the method returns 3.
    /// </summary>
    private static int MergeCloseSorted(Span<float> sortedValues)
    {
        if (sortedValues.Length == 0) return 0;

        int writeIndex = 0;
        // Each element is compared against the last accepted value (writeIndex),
        // not the previous element (i-1). This prevents a chain
        // v0, v5ulp, v10ulp from collapsing into v0-v10ulp=10ulp > tolerance.
        for (int i = 1; i < sortedValues.Length; i++)
        {
            // The tolerance is taken at both magnitudes so the comparison stays symmetric when the
            // values span binades.
            float tol = Math.Max(GetMergeTolerance(sortedValues[writeIndex]), // ← anchor
                                 GetMergeTolerance(sortedValues[i]));
            if (sortedValues[i] - sortedValues[writeIndex] > tol)
                sortedValues[++writeIndex] = sortedValues[i];
        }
        return writeIndex + 1;
    }

    /// <summary>
    /// Emits the coordinates strictly between the edge's endpoints, kept clear of each endpoint by
    /// the tolerance, as parameters along the edge. For example, start 10, end 0 and coords [0,
    /// 2.5, 5, 10] give params 0.75 and 0.5, and 10 stops the loop. A zero-length edge emits
    /// nothing: any coord above lowerBound is already at or above upperBound, so the division is
    /// never reached.
    /// </summary>
    private static void EmitSplitParamsForEdge(int silhouetteEdgeIndex, float startCoord, float endCoord, ReadOnlySpan<float> uniqueCoords, ref ChunkedNativeList<EdgeParam> edgeParams, CancellationToken cancellationToken)
    {
        float minCoord = Math.Min(startCoord, endCoord);
        float maxCoord = Math.Max(startCoord, endCoord);
        float tolerance = GetMergeTolerance(minCoord);
        float lowerBound = minCoord + tolerance;
        float upperBound = maxCoord - GetMergeTolerance(maxCoord);
        float segmentLength = endCoord - startCoord;

        // Skips every coordinate at or below lowerBound by binary search.
        int firstIndex = UpperBound(uniqueCoords, lowerBound);
        for (int j = firstIndex; j < uniqueCoords.Length; j++)
        {
            // The token is checked once every 64 indices to keep the per-item cost low.
            if ((j & 63) == 0)
                cancellationToken.ThrowIfCancellationRequested();
            float coord = uniqueCoords[j];
            if (coord >= upperBound) break;

            float param = (coord - startCoord) / segmentLength;
            AddEdgeParam(ref edgeParams, silhouetteEdgeIndex, param);
        }
    }

    /// <summary>
    /// Returns the index of the first element greater than value, or the length if there is none;
    /// the input must be ascending.
    /// </summary>
    private static int UpperBound(ReadOnlySpan<float> sortedValues, float value)
    {
        int left = 0;
        int right = sortedValues.Length;
        while (left < right)
        {
            int middle = left + ((right - left) >> 1);
            if (sortedValues[middle] <= value) left = middle + 1;
            else right = middle;
        }
        return left;
    }

    private static void AddEdgeParam(ref ChunkedNativeList<EdgeParam> edgeParams, int edgeIndex, float param)
    {
        // Parameters that fail the strict-interior check are dropped, not stored.
        if (!SplittingParams.SplittingPointIsStrictlyInsideEdge(param)) return;
        edgeParams.Add(new EdgeParam(edgeIndex, param));
    }
}
