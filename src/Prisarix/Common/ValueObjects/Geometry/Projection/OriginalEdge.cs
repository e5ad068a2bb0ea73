/*
 * Pairs an edge's two 3D endpoints with the id of its mesh.
 */
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

internal readonly record struct OriginalEdge(int MeshId, Vector3 Start, Vector3 End);
