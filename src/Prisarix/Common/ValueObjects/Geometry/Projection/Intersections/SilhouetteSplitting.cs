namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// One-shot builder + bulk storage for every silhouette edge's splitting params.
/// </summary>
/// <remarks>
/// Construction happens via <see cref="Build"/>, which consumes the silhouette
/// and the per-edge param collectors to produce a single instance. One arena holds
/// the per-edge <see cref="SplittingParams"/> array and all deduplicated params.
/// Per-edge <see cref="EdgeSplitting"/> views are handed out by the indexer.
/// Disposing this container releases the silhouette and the params arena.
/// </remarks>
internal struct SilhouetteSplitting : IDisposable
{
    // Upper bound on the arena allocations a single Build is expected to make.
    private const int MaxArenaAllocationsPerBuild = 20;

    // Extra bytes added to each build arena request to absorb the alignment padding
    // of the allocations made from it.
    private const int BuildArenaAlignmentSlack = 1280;

    // Smallest byte size requested for a build arena.
    private const int MinArenaByteSize = 256;

    // Below this dedup count the parallel fork/join overhead exceeds the per-iteration CPU
    // saved by splitting the dedup walk, so Build runs the single-thread loop instead.
    private const int ParallelSortDedupThreshold = 1024;

    private NativeList<ProjectedEdge> _silhouette;
    // All per-edge SplittingParams (and the params they point to) live in the arena
    // owned by _splittingParamsOwner.
    private readonly unsafe SplittingParams* _splittingParams;
    private readonly NativeArena _splittingParamsOwner;

    /// <summary>The "no silhouette" instance — what <see cref="Build"/> returns
    /// when the silhouette is empty. It owns no params arena.</summary>
    public static readonly SilhouetteSplitting Empty = default;

    /// <summary>Constructs the container around an already-populated
    /// silhouette + consolidated params produced by <see cref="Build"/>.</summary>
    private unsafe SilhouetteSplitting(
        NativeList<ProjectedEdge> silhouette,
        SplittingParams* splittingParams,
        NativeArena splittingParamsOwner)
    {
        _silhouette = silhouette;
        _splittingParams = splittingParams;
        _splittingParamsOwner = splittingParamsOwner;
    }

    /// <summary><c>true</c> iff the container holds no edges.</summary>
    public readonly bool IsEmpty => _silhouette.Count == 0;

    /// <summary>Number of edges in the container. Range <c>[0, n)</c>
    /// for <c>SilhouetteSplitting[i]</c>.</summary>
    public readonly int Count => _silhouette.Count;

    /// <summary>Splitting view for edge <paramref name="index"/>: pairs the edge's
    /// <see cref="OriginalEdge"/> with its <see cref="SplittingParams"/>. The params
    /// array has no bounds check of its own, so callers are responsible for staying
    /// within <c>[0, Count)</c>.</summary>
    public readonly unsafe EdgeSplitting this[int index]
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => new(_silhouette[index].OriginalEdge, _splittingParams[index]);
    }

    /// <summary>Disposes the silhouette list and the per-edge params arena.</summary>
    public void Dispose()
    {
        _silhouette.Dispose();
        _splittingParamsOwner?.Dispose();
    }

    /// <summary>
    /// Builds a container from a silhouette + per-edge params, taking ownership of
    /// <paramref name="silhouette"/>.
    /// </summary>
    /// <remarks>
    /// <para>Algorithm shape: 4-pass scatter / sort-dedup / count / copy.</para>
    /// <para><b>Pass 1 (scatter).</b> Count the params of each edge over every collector,
    /// turn the counts into prefix-sum offsets, record the edges that have params, then
    /// scatter every <see cref="EdgeParam.Param"/> into its edge's slot of a flat
    /// <c>float[totalParams]</c> buffer.</para>
    /// <para><b>Pass 2 (sort+dedup).</b> For each non-empty edge, sort its slice in place
    /// and compact values closer than <c>1e-7</c> into one, writing the count of unique
    /// values into <c>dedupCounts[i]</c>. Above <see cref="ParallelSortDedupThreshold"/>
    /// non-empty edges the pass runs in parallel over a range partitioner; each worker
    /// writes to its own edges' slices only.</para>
    /// <para><b>Pass 3 (count).</b> Sum the deduplicated counts into
    /// <c>totalDedupedParams</c>.</para>
    /// <para><b>Pass 4 (copy).</b> Allocate the per-edge struct array + final params
    /// buffer in one arena, copy each edge's deduplicated slice contiguously and emplace a
    /// <see cref="SplittingParams"/> struct for the edge.</para>
    /// <para>When there are no params at all, every edge gets a zeroed
    /// <see cref="SplittingParams"/> (no interior params).</para>
    /// </remarks>
    internal static unsafe SilhouetteSplitting Build(
        ref NativeList<ProjectedEdge> silhouette,
        ParametersCollector<EdgeParam>.CollectedParamBuffers edgeParams,
        System.Threading.CancellationToken cancellationToken)
    {
        // An empty silhouette returns Empty without taking the list, so the caller still owns and
        // must dispose it.
        var edgeCount = silhouette.Count;
        if (edgeCount == 0)
            return Empty;

        var collectorCount = edgeParams.Count;

        // Only the total matters here; a zero total skips every pass and gives each edge a zeroed
        // SplittingParams, that is no interior params.
        int totalParams = 0;
        for (int c = 0; c < collectorCount; c++)
            totalParams += edgeParams[c].List.Count;
        if (totalParams == 0)
        {
            // The slack absorbs alignment padding; one allocation of edgeCount structs is all this
            // arena serves.
            var emptyRefinementsArena = new NativeArena(edgeCount * sizeof(SplittingParams) + BuildArenaAlignmentSlack);
            try
            {
                var emptyRefined = emptyRefinementsArena.AllocZeroed<SplittingParams>(edgeCount);
                // Move hands the list to the new container, so the caller's list no longer owns
                // it.
                return new SilhouetteSplitting(silhouette.Move(), emptyRefined,
                    emptyRefinementsArena);
            }
            catch
            {
                // On failure the arena is released here because no container owns it yet.
                emptyRefinementsArena.Dispose();
                throw;
            }
        }

        // ---- Pass 1 scatter seed: count + offsets + nonEmpty + scattered ----
        using var
            intArena = new NativeArena(Math.Max((edgeCount + 1) * 4 + edgeCount * 4 + edgeCount * 4 + totalParams * 4 +
                                                BuildArenaAlignmentSlack, MinArenaByteSize));

        // ---- counts: per-edge param count, stored one slot to the right so that the
        // prefix sum below turns them into offsets ----
        var offsets = intArena.AllocZeroed<int>(edgeCount + 1);
        // Each count goes to offsets[EdgeIndex + 1] so the prefix sum below leaves offsets[e] as
        // edge e's start and offsets[edgeCount] as totalParams. Counts 2,0,3 give offsets 0,2,2,5.
        for (var c = 0; c < collectorCount; c++)
        {
            var chunks = edgeParams[c].List;
            for (var ci = 0; ci < chunks.Count; ci++)
            {
                var entry = chunks[ci];
                // EdgeIndex must lie in [0, edgeCount); the arena pointers carry no bounds check.
                offsets[entry.EdgeIndex + 1]++;
            }
        }

        var nonEmptyEdges = intArena.Alloc<int>(edgeCount);
        var k = 0;

        // A slot grows over its left neighbour only when its edge has params, so nonEmptyEdges
        // lists those edges in ascending order and k ends as their count.
        for (var i = 1; i <= edgeCount; i++)
        {
            offsets[i] += offsets[i - 1];

            // track which edge has params
            if (offsets[i] > offsets[i - 1])
                nonEmptyEdges[k++] = i - 1;
        }

        // Alloc<float> on the int arena is fine: its size request includes totalParams * 4 bytes.
        var scattered = intArena.Alloc<float>(totalParams);

        // ---- Pass 1 scatter: in-place cursor + write params ----
        // scatterCursorStorage tracks each edge's running write cursor in scattered[] — seeded
        // from offsets and incremented as params are written.
        var scatterCursorStorage = intArena.Alloc<int>(edgeCount);
        // Only the first edgeCount offsets are copied; each edge's cursor starts at its slice
        // start and ends at the next edge's start once all its params are written.
        Unsafe.CopyBlock(scatterCursorStorage, offsets, (uint)(edgeCount * 4));

        for (var c = 0; c < collectorCount; c++)
        {
            var chunks = edgeParams[c].List;
            for (var ci = 0; ci < chunks.Count; ci++)
            {
                var entry = chunks[ci];
                scattered[scatterCursorStorage[entry.EdgeIndex]++] = entry.Param;
            }
        }

        // ---- Pass 2 sort+dedup ----
        // The cursor storage is reused for the per-edge deduplicated counts.
        var dedupCounts = scatterCursorStorage;

        // Each edge's slice and dedupCounts slot are disjoint, so workers need no locking. Empty
        // edges keep their stale cursor value in dedupCounts, which is safe only because passes 3
        // and 4 read nonEmptyEdges entries alone.
        if (k > ParallelSortDedupThreshold)
        {
            var rangePartitioner = Partitioner.Create(0, k);
            var parallelOptions = new ParallelOptions { CancellationToken = cancellationToken };
            Parallel.ForEach(rangePartitioner, parallelOptions, range =>
            {
                // Spans are rebuilt inside the lambda because a Span cannot be captured by a
                // closure.
                ReadOnlySpan<int> offsets1 = new(offsets, edgeCount + 1);
                var scattered1 = new Span<float>(scattered, totalParams);
                var dedupCounts1 = new Span<int>(dedupCounts, edgeCount);
                for (var i = range.Item1; i < range.Item2; i++)
                {
                    var edgeIdx = nonEmptyEdges[i];
                    SortDedup(edgeIdx, offsets1, scattered1, dedupCounts1);
                }
            });
        }
        else
        {
            ReadOnlySpan<int> offsets1 = new(offsets, edgeCount + 1);
            var scattered1 = new Span<float>(scattered, totalParams);
            var dedupCounts1 = new Span<int>(dedupCounts, edgeCount);
            for (var i = 0; i < k; i++)
            {
                var edgeIdx = nonEmptyEdges[i];
                SortDedup(edgeIdx, offsets1, scattered1, dedupCounts1);
            }
        }

        // ---- Pass 3 count deduped ----

        var totalDedupedParams = 0;
        // With params present every non-empty edge keeps at least one value, so the total is
        // positive.
        for (var i = 0; i < k; i++)
            totalDedupedParams += dedupCounts[nonEmptyEdges[i]];

        // ---- Pass 4 finalize (single allocation) + copy deduped → finalized ----
        // Each edge's deduped params are copied from `scattered` into finalScattered, packed
        // one edge after another.
        var finalArena = new NativeArena(Math.Max(totalDedupedParams * 4 + edgeCount * sizeof(SplittingParams) +
                                                  BuildArenaAlignmentSlack, MinArenaByteSize));
        try
        {
            // AllocZeroed leaves edges with no params at interior count 0 and a null pointer,
            // which the indexer never dereferences.
            var refinedEdges = finalArena.AllocZeroed<SplittingParams>(edgeCount);
            float* finalScattered = totalDedupedParams > 0 ? finalArena.Alloc<float>(totalDedupedParams) : (float*)null;
            int finalOffset = 0;

            // Edges are packed in ascending index order, so finalScattered holds the edges'
            // deduped slices back to back.
            for (var i = 0; i < k; i++)
            {
                var idx = nonEmptyEdges[i];
                var dedupCount = dedupCounts[idx];

                var scatterStart = offsets[idx];
                var src = scattered + scatterStart;
                var dst = finalScattered + finalOffset;
                // The deduped values sit at the front of each scattered slice, so copying
                // dedupCount floats from its start is enough.
                Unsafe.CopyBlock(dst, src, (uint)(dedupCount * 4));

                refinedEdges[idx] = new SplittingParams(dst, dedupCount);

                finalOffset += dedupCount;
            }

            return new SilhouetteSplitting(silhouette.Move(), refinedEdges, finalArena);
        }
        catch
        {
            // intArena is disposed by its using declaration on every path; finalArena only on
            // failure, since on success the container owns it.
            finalArena.Dispose();
            throw;
        }
    }

    /// <summary>Sorts <c>scattered[offsets[edgeIdx]..offsets[edgeIdx+1])</c> in place,
    /// compacts values closer than <c>1e-7</c> into one and stores the number of unique
    /// values in <c>dedupCounts[edgeIdx]</c>. The caller excludes length-zero slots. Each
    /// call touches only its own edge's slots, so calls for different edges may run in
    /// parallel.</summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void SortDedup(int edgeIdx,
        ReadOnlySpan<int> offsets, 
        Span<float> scattered,
        Span<int> dedupCounts)
    {
        var edgeStart = offsets[edgeIdx];
        var edgeQty = offsets[edgeIdx + 1] - edgeStart;

        // Length-1 special case: single candidate, no dedup possible.
        if (edgeQty == 1)
        {
            dedupCounts[edgeIdx] = 1;
            return;
        }

        // Length-2 special case: swap into order, then one epsilon compare.
        if (edgeQty == 2)
        {
            var a = scattered[edgeStart];
            var b = scattered[edgeStart + 1];
            if (a > b)
            {
                scattered[edgeStart] = b;
                scattered[edgeStart + 1] = a;
            }

            // Values closer than 1e-7 count as one; 0.3 and 0.30000005 keep one.
            dedupCounts[edgeIdx] = Math.Abs(scattered[edgeStart + 1] - scattered[edgeStart]) < 1e-7f ? 1 : 2;
            return;
        }

        var edges = scattered.Slice(edgeStart, edgeQty);
        edges.Sort();

        int writeIndex = 0;
        // Each value is compared with the last value kept, not its direct neighbour, so a run such
        // as 0, 0.6e-7, 1.2e-7 keeps 0 and 1.2e-7.
        foreach (var value in edges)
            if (writeIndex <= 0 || !(Math.Abs(value - edges[writeIndex - 1]) < 1e-7f))
                edges[writeIndex++] = value;

        dedupCounts[edgeIdx] = writeIndex;
    }
}
