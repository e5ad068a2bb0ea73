using System;
using System.Threading;
using Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Tells which pieces of the split silhouette are hidden behind the scene's triangles.
/// </summary>
internal interface ITriangleLineOcclusionDetector : IDisposable
{
    /// <summary>
    /// Indexes the triangles of the scene's meshes that are not culled; must be called before
    /// <see cref="TestOcclusion{TContext}"/>.
    /// </summary>
    /// <param name="scene">Scene whose triangles may hide the lines.</param>
    /// <param name="basis">Projection basis the lines were projected with.</param>
    /// <param name="culledMeshes">One flag per mesh, <c>true</c> for a mesh left out; empty for none.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    void SetScene(Scene scene, in ProjectionBasis basis, ReadOnlySpan<bool> culledMeshes, CancellationToken cancellationToken = default);

    /// <summary>
    /// Tests every piece of <paramref name="silhouette"/> between two consecutive splitting params
    /// and reports the visible ones to <paramref name="onVisible"/>, possibly from several threads.
    /// </summary>
    /// <param name="silhouette">Split silhouette.</param>
    /// <param name="onVisible">Called once per visible segment with <paramref name="context"/>.</param>
    /// <param name="context">Passed through to <paramref name="onVisible"/>.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    void TestOcclusion<TContext>(SilhouetteSplitting silhouette,
                                 Action<TContext, Segment> onVisible,
                                 TContext context,
                                 CancellationToken cancellationToken = default);
}
