using JetBrains.Annotations;
using Prisarix.Common.Guard;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;
using Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;
using System;
using System.Numerics;
using System.Threading;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Facade for hidden-line removal and line/surface projection onto a plane
/// </summary>
[PublicAPI]
public sealed class HiddenLineRemovalService
{
    /// <summary>
    /// Runs the full pipeline: intersect + classify + assemble.
    /// </summary>
    /// <param name="scene">The scene. The viewDirection with which the underlying model was built must match
    /// <paramref name="viewDirection"/></param>
    /// <param name="viewDirection">A normalised (recommended) or a non-normalised vector of view direction.
    /// It will be normalised internally. If zero, <see cref="ArgumentException"/> is thrown</param>
    /// <param name="cancellationToken">Optional cancellation token</param>
    /// <returns>Result with visible lines and visible halves of triangles</returns>
    [Pure]
    public ProjectionResult Project(Scene scene,
                                    in Vector3 viewDirection,
                                    CancellationToken cancellationToken = default)
    {
        // A null scene is rejected before any work or allocation is done.
        Argument.IsNull(scene);

        // 1. Normalise
        var vnSquare = Vector3.Dot(viewDirection, viewDirection);
        // Comparing the squared length against float.Epsilon stops a division by a zero or
        // subnormal length, which would give infinities or NaN components.
        if (vnSquare < float.Epsilon) throw new ArgumentException("View direction must not be a zero vector.", nameof(viewDirection));

        // Dividing by the length gives a unit vector; for example (0,0,-2) becomes (0,0,-1).
        var normalisedViewDirection = viewDirection / MathF.Sqrt(vnSquare);

        // 2. Intersection finder for all pairs of objects
        var intersectionFinder = new ParallelIntersectionFinder();

        // 3. Classification + assembly
        using var occlusionDetector = new TriangleLineOcclusionDetector();
        // The remover uses the occlusion detector only within this call; the using declaration
        // disposes it after Project returns or throws.
        var projector = new HiddenLineRemover(intersectionFinder, occlusionDetector);
        return projector.Project(scene, normalisedViewDirection, cancellationToken);
    }
}
