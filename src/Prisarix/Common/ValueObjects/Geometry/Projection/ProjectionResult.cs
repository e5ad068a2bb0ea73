using System.Collections.Generic;

using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The result of projecting a <see cref="Scene" />: the visible 2D segments.
/// </summary>
/// <param name="VisibleSegments">The surviving projected segments.</param>
[PublicAPI]
public sealed record ProjectionResult(
    IReadOnlyList<Segment> VisibleSegments
);
