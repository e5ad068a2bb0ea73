using System.Collections.Generic;
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Triangle mesh data a <see cref="Mesh"/> can be made from.
/// </summary>
public interface IMeshData
{
    /// <summary>Vertex positions.</summary>
    IReadOnlyList<Vector3> Vertices { get; }

    /// <summary>Triangle vertex indices into <see cref="Vertices"/>, three per triangle.</summary>
    IReadOnlyList<int> Indices { get; }

    /// <summary>Mesh id.</summary>
    int MeshId { get; }
}
