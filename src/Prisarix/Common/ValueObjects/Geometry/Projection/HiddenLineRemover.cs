using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;
using Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Computes hidden-line-removed projections of a <see cref="Scene"/> along a given view direction.
///
/// Pipeline:
///   1. rasterise a coarse depth buffer used to skip fully occluded meshes and occluded edges
///   2. classify every mesh's edges into silhouette and non-silhouette edges and project them
///      onto the image plane (in parallel, one mesh per iteration)
///   3. find triangle-triangle intersections and add them as silhouette edges
///   4. split the silhouette at intersections and test each piece for occlusion
/// </summary>
internal sealed class HiddenLineRemover
{
    // Test hook: switches the depth pre-filter off.
    internal static bool DisableDepthFilterForTest = false;
    /// <summary>
    /// Used to size each mesh's edge lists from its index count, one slot per triangle; the lists
    /// can still grow past that.
    /// </summary>
    private const int IndicesPerTriangle = 3;
    private readonly IIntersectionFinder _intersectionFinder;
    private readonly Occlusion.ITriangleLineOcclusionDetector _occlusionDetector;

    public HiddenLineRemover(IIntersectionFinder intersectionFinder,
                             Occlusion.ITriangleLineOcclusionDetector occlusionDetector)
    {
        Guard.ThrowIf.Argument.IsNull(intersectionFinder);
        Guard.ThrowIf.Argument.IsNull(occlusionDetector);
        _intersectionFinder = intersectionFinder;
        _occlusionDetector = occlusionDetector;
    }

    /// <summary>
    /// Tolerance is absolute, in image-plane units, so an edge shorter than about 1e-7 on both axes
    /// counts as a point and is dropped.
    /// </summary>
    private static bool IsPointEqual(in Vector2 a, in Vector2 b)
        => Math.Abs(a.X - b.X) < 1e-7f && Math.Abs(a.Y - b.Y) < 1e-7f;

    /// <summary>
    /// An empty scene returns an empty result before the basis or the depth buffer is built.
    /// </summary>
    public ProjectionResult Project(Scene scene, in Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        if (scene.Meshes.Count == 0)
        {
            return new ProjectionResult(Array.Empty<Segment>());
        }

        // Compute the orthonormal projection basis once: X and Y lie in the image plane,
        // Z is the view direction. Every projection in this pipeline uses the same basis.
        ProjectionBasis basis = viewDirection.CompleteToAnyOrthonormalBasis();

        // Coarse depth buffer used to drop fully occluded meshes and occluded edges early.
        Depth.DepthBuffer db = Depth.DepthPreFilter.Rasterize(scene, in basis, 2048, cancellationToken);
        // Every native resource below gets its own try/finally, so an exception or cancellation at
        // any stage frees what was already allocated.
        try
        {
            // Per-call shared state bundled into a single readonly struct for the per-mesh lambda.
            var ctx = new ProjectionContext(basis, db);

            IReadOnlyList<Mesh> meshes = scene.Meshes;

            // Per-mesh edge collections; each Parallel.For iteration writes only its own slot.
            var perMeshEdges = new PerMeshEdges(meshes.Count);
            try
            {
                // Each iteration writes only its own index in perMeshEdges, so no locking is
                // needed; cancellation stops scheduling new meshes.
                Parallel.For(0, meshes.Count,
                             new ParallelOptions { CancellationToken = cancellationToken },
                             meshIndex =>
                             {
                                 (NativeList<ProjectedEdge> silhouette, NativeList<ProjectedEdge> nonSilhouette) =
                                     ClassifyAndProjectMeshEdges(meshes[meshIndex], ctx, cancellationToken);
                                 // Set moves the lists out, so the locals hold no storage
                                 // afterwards and nothing is freed twice.
                                 perMeshEdges.Set(meshIndex, ref silhouette, ref nonSilhouette);
                             });
                // Parallel.For can finish all iterations even after a late cancellation, so it is
                // checked again here.
                cancellationToken.ThrowIfCancellationRequested();

                // The depth buffer is not needed past this point; release it early.
                db.Dispose();
                // Resetting the field and the copy in ctx to default makes the outer finally's
                // Dispose act on an empty buffer instead of freeing it a second time.
                db = default;
                ctx = ctx with { DepthBuffer = default };

                using NativeArray<bool> culled = new(perMeshEdges.MeshCount);
                for (int i = 0; i < perMeshEdges.MeshCount; i++)
                    culled[i] = perMeshEdges.IsCulled(i);

                cancellationToken.ThrowIfCancellationRequested();

                // Culled meshes are passed so intersections are searched only among meshes that
                // still have visible edges.
                var triTriIntersections = TriTriIntersectionFinder.FindIntersections(scene, culled.AsReadOnlySpan(), cancellationToken);
                try
                {
                    using (var projectedMeshEdges = BuildProjectedEdges(
                        ref perMeshEdges,
                        in triTriIntersections,
                        in ctx,
                        cancellationToken))
                    {
                        // Move hands the list out and leaves the local empty, so the finally below
                        // disposes nothing a second time; the intersections are no longer needed
                        // once merged.
                        triTriIntersections.Move().Dispose();

                        using (var splitTestedSilhouette = _intersectionFinder.SplitSilhouetteByIntersections(projectedMeshEdges, cancellationToken))
                        {
                            // The merged edges are released as soon as the split silhouette
                            // exists, which lowers peak memory during occlusion testing.
                            projectedMeshEdges.Dispose();
                            if (splitTestedSilhouette.IsEmpty)
                            {
                                return new ProjectionResult(Array.Empty<Segment>());
                            }

                            var results = new ConcurrentQueue<Segment>();
                            // SetScene must run before TestOcclusion, and gets the same basis and
                            // culling flags used for the edges.
                            _occlusionDetector.SetScene(scene, basis, culled.AsReadOnlySpan(), cancellationToken);

                            // The detector may report segments from several threads, hence the
                            // concurrent queue; the static lambda captures nothing.
                            _occlusionDetector.TestOcclusion(
                                splitTestedSilhouette,
                                static (ConcurrentQueue<Segment> dc, Segment seg) => dc.Enqueue(seg),
                                results,
                                cancellationToken);

                            // The output order follows the queue and may change from run to run.
                            return new ProjectionResult(results.ToArray());
                        }
                    }
                }
                finally
                {
                    triTriIntersections.Dispose();
                }
            }
            finally
            {
                perMeshEdges.Dispose();
            }

        }
        finally
        {
            db.Dispose();
        }
    }

    /// <summary>
    /// Per-mesh edge bag holding each mesh's silhouette and non-silhouette edge lists.
    /// A mesh whose silhouette list has no capacity counts as culled.
    /// </summary>
    private struct PerMeshEdges : IDisposable
    {
        /// <summary>
        /// Slots start zeroed; a slot left default by a culled mesh has capacity 0, which is what
        /// IsCulled checks.
        /// </summary>
        private NativeArray<NativeList<ProjectedEdge>> _silhouette;
        private NativeArray<NativeList<ProjectedEdge>> _nonSilhouette;

        public PerMeshEdges(int meshCount)
        {
            _silhouette = NativeArray<NativeList<ProjectedEdge>>.Zeroed(meshCount);
            _nonSilhouette = NativeArray<NativeList<ProjectedEdge>>.Zeroed(meshCount);
        }

        public readonly int MeshCount => _silhouette.Length;

        /// <summary>
        /// Takes ownership of the two edge lists of the mesh at <paramref name="meshIndex"/>.
        /// </summary>
        public void Set(int meshIndex,
                        ref NativeList<ProjectedEdge> silhouette,
                        ref NativeList<ProjectedEdge> nonSilhouette)
        {
            // Move leaves the caller's lists empty, so this struct alone owns and disposes them.
            _silhouette[meshIndex] = silhouette.Move();
            _nonSilhouette[meshIndex] = nonSilhouette.Move();
        }

        public readonly bool IsCulled(int meshIndex) => _silhouette[meshIndex].Capacity == 0;

        public readonly ReadOnlySpan<ProjectedEdge> Silhouette(int meshIndex) => _silhouette[meshIndex].AsReadOnlySpan();

        public readonly ReadOnlySpan<ProjectedEdge> NonSilhouette(int meshIndex) => _nonSilhouette[meshIndex].AsReadOnlySpan();

        /// <summary>
        /// Copies every non-culled mesh's silhouette and non-silhouette edges into
        /// <paramref name="builder"/>, disposing each mesh's lists after the copy.
        /// </summary>
        /// <param name="builder">Output builder.</param>
        /// <param name="cancellationToken"></param>
        public void MergeInto(ref ClassifiedProjectedEdges.Builder builder, CancellationToken cancellationToken)
        {
            for (int meshIndex = 0; meshIndex < _silhouette.Length; meshIndex++)
            {
                // The token is checked only every 64 meshes (mask 0x3F), which keeps the per-mesh
                // overhead small.
                if (((uint)meshIndex & 0x3FU) == 0u)
                    cancellationToken.ThrowIfCancellationRequested();
                if (IsCulled(meshIndex))
                    continue;
                ReadOnlySpan<ProjectedEdge> sil = Silhouette(meshIndex);
                for (int i = 0; i < sil.Length; i++)
                {
                    builder.Add(sil[i], isSilhouette: true);
                }
                ReadOnlySpan<ProjectedEdge> nonSil = NonSilhouette(meshIndex);
                for (int i = 0; i < nonSil.Length; i++)
                {
                    builder.Add(nonSil[i], isSilhouette: false);
                }
                // Freeing each mesh right after its copy keeps peak memory near one full copy
                // instead of two.
                _silhouette[meshIndex].Dispose();
                _nonSilhouette[meshIndex].Dispose();
                // Slots are reset to default so that Dispose can later run over every slot without
                // freeing one twice.
                _silhouette[meshIndex] = default;
                _nonSilhouette[meshIndex] = default;
            }
        }

        public void Dispose()
        {
            // Culled and already merged slots are default, so disposing them must do nothing.
            for (int meshIndex = 0; meshIndex < _silhouette.Length; meshIndex++)
            {
                _silhouette[meshIndex].Dispose();
                _nonSilhouette[meshIndex].Dispose();
            }
            _silhouette.Dispose();
            _nonSilhouette.Dispose();
        }
    }

    /// <summary>
    /// Projection parameters that are identical for every mesh in a call to <see cref="Project"/>.
    /// </summary>
    private readonly record struct ProjectionContext(
        ProjectionBasis Basis,
        Depth.DepthBuffer DepthBuffer);

    /// <summary>
    /// Per-mesh silhouette classification + orthographic projection. Runs in parallel
    /// across meshes (see the <see cref="Project"/> Parallel.For). Returns the per-mesh
    /// silhouette and non-silhouette edge lists; a culled mesh returns two empty lists.
    /// </summary>
    /// <param name="mesh"></param>
    /// <param name="ctx">Bundled projection parameters (basis + depth buffer).</param>
    /// <param name="cancellationToken">Polled for every edge.</param>
    private static (NativeList<ProjectedEdge> Silhouette, NativeList<ProjectedEdge> NonSilhouette)
        ClassifyAndProjectMeshEdges(Mesh mesh,
                                    in ProjectionContext ctx,
                                    CancellationToken cancellationToken)
    {
        // Drop the entire mesh when the depth buffer shows it fully occluded.
        if (!DisableDepthFilterForTest
            && ctx.DepthBuffer.IsMeshFullyOccluded(mesh, cancellationToken))
        {
            // default gives two lists with no capacity, which PerMeshEdges takes as the mark of a
            // culled mesh.
            return default;
        }

        // Each try/finally frees its list if anything throws; on success Move empties the local
        // first, so the finally frees nothing.
        NativeList<ProjectedEdge> silhouette = new(mesh.Indices.Count / IndicesPerTriangle);
        try
        {
            NativeList<ProjectedEdge> nonSilhouette = new(mesh.Indices.Count / IndicesPerTriangle);
            try
            {
                Silhouette.MeshWithSortedFaceEdges meshWithSortedFaceEdges =
                    new(mesh, cancellationToken);
                try
                {
                    Silhouette.ClassifiedEdgesEnumerable classified = new(meshWithSortedFaceEdges,
                                                                   ctx.Basis.ViewDirection,
                                                                   cancellationToken);

                    foreach (Silhouette.ClassifiedOriginalEdge entry in classified)
                    {
                        (OriginalEdge edge, bool isSilhouette) = entry;
                        cancellationToken.ThrowIfCancellationRequested();

                        (Vector2 projOriginalStart, Vector2 projOriginalEnd) =
                            (edge.Start.ProjectOnImagePlane(ctx.Basis), edge.End.ProjectOnImagePlane(ctx.Basis));
                        // Edges seen end-on collapse to a point in the image and are skipped
                        // before the depth test.
                        if (IsPointEqual(projOriginalStart, projOriginalEnd))
                        {
                            continue;
                        }

                        ProjectedEdge projectedEdge = new(projOriginalStart,
                                                            projOriginalEnd,
                                                            in edge);
                        // Drop edges the depth buffer shows as occluded.
                        if (!DisableDepthFilterForTest && ctx.DepthBuffer.IsEdgeOccluded(edge))
                            continue;

                        if (isSilhouette)
                            silhouette.Add(projectedEdge);
                        else
                            nonSilhouette.Add(projectedEdge);
                    }

                    // Move passes ownership to the caller and leaves the locals empty for the
                    // finally blocks.
                    return (silhouette.Move(), nonSilhouette.Move());
                }
                finally
                {
                    meshWithSortedFaceEdges.Dispose();
                }
            }
            finally
            {
                nonSilhouette.Dispose();
            }
        }
        finally
        {
            silhouette.Dispose();
        }
    }

    /// <summary>
    /// Project every triangle-triangle intersection segment onto the image plane and add it
    /// to <paramref name="builder"/> as a silhouette edge. Segments that collapse to a point
    /// are skipped.
    /// </summary>
    private static void ProjectTriTriIntersectionsInto(
        in ChunkedNativeList<TriTriIntersectionFinder.TriTriIntersection> triTriIntersections,
        in ProjectionContext ctx,
        ref ClassifiedProjectedEdges.Builder builder,
        CancellationToken cancellationToken)
    {
        int edgesCount = 0;
        foreach (var ix in triTriIntersections)
        {
            // The token is checked every 64 segments, with collapsed ones counted too so the
            // rhythm holds.
            if ((edgesCount & 63) == 0)
                cancellationToken.ThrowIfCancellationRequested();

            var (projStart, projEnd) = (ix.Start.ProjectOnImagePlane(ctx.Basis), ix.End.ProjectOnImagePlane(ctx.Basis));
            if (IsPointEqual(projStart, projEnd))
            {
                edgesCount++;
                continue;
            }

            // Intersection segments are tagged with the id of the first mesh of the pair.
            builder.Add(
                new ProjectedEdge(projStart, projEnd, new OriginalEdge(ix.MeshIdA, ix.Start, ix.End)),
                isSilhouette: true); // always a silhouette edge
            edgesCount++;
        }
    }

    /// <summary>
    /// Combines all per-mesh silhouette and non-silhouette edges with the projected
    /// triangle-triangle intersections. Silhouette and non-silhouette edges stay in
    /// separate groups.
    /// </summary>
    private static ClassifiedProjectedEdges BuildProjectedEdges(
        ref PerMeshEdges perMeshEdges,
        in ChunkedNativeList<TriTriIntersectionFinder.TriTriIntersection> triTriIntersections,
        in ProjectionContext projectionContext,
        CancellationToken cancellationToken)
    {
        // Capacities: silhouette edges plus tri-tri segments, and non-silhouette edges,
        // of all non-culled meshes.
        int capacity = triTriIntersections.Count;
        // Sizes are totalled before merging, since MergeInto frees the per-mesh lists it reads.
        int nonSilhouetteCapacity = 0;
        for (int meshIndex = 0; meshIndex < perMeshEdges.MeshCount; meshIndex++)
        {
            if (perMeshEdges.IsCulled(meshIndex))
            {
                continue;
            }
            capacity += perMeshEdges.Silhouette(meshIndex).Length;
            nonSilhouetteCapacity += perMeshEdges.NonSilhouette(meshIndex).Length;
        }

        var builder = ClassifiedProjectedEdges.CreateBuilder(capacity, nonSilhouetteCapacity);
        try
        {
            perMeshEdges.MergeInto(ref builder, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // Project triangle-triangle intersection segments through the same basis and
            // tag them as silhouette.
            ProjectTriTriIntersectionsInto(in triTriIntersections, in projectionContext, ref builder, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // Build yields the result; the builder is still disposed in finally, on success and on
            // failure.
            return builder.Build();
        }
        finally
        {
            builder.Dispose();
        }
    }
}
