using System.Threading;
using Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// Finds where the projected silhouette edges cross each other (and the non-silhouette edges) in the
/// image plane and splits the silhouette there.
/// </summary>
internal interface IIntersectionFinder
{
    /// <summary>
    /// Splits every silhouette edge of <paramref name="edges"/> at its image-plane crossings. The
    /// result owns the silhouette it was built from and must be disposed.
    /// </summary>
    /// <param name="edges">Classified projected edges; the silhouette list is taken over by the result.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    SilhouetteSplitting SplitSilhouetteByIntersections(ClassifiedProjectedEdges edges, CancellationToken cancellationToken = default);
}
