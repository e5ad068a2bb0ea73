using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// A straight-line segment in 2D projection space.
/// </summary>
/// <param name="Start">First endpoint of the segment.</param>
/// <param name="End">Second endpoint of the segment.</param>
/// <param name="MeshId">Identifier of the <see cref="Mesh"/> this segment belongs to.</param>
public readonly record struct Segment(Vector3 Start, Vector3 End, int MeshId);
