#pragma warning disable CS1591

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

/// <summary>
/// Represents original edge of polygon and its status in silhouette.
/// </summary>
/// <param name="Edge">The original edge.</param>
/// <param name="IsSilhouette">If <see langword="true"/>, the edge is present at silhouette of the polygon.</param>
internal readonly record struct ClassifiedOriginalEdge(OriginalEdge Edge, bool IsSilhouette);
