using System;
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;

namespace Evos.Api.Model.Graphic;

/// <summary>
/// A mesh without colour together with the hash of its geometry, so that equal meshes can be
/// stored once and shared.
/// </summary>
public sealed class HashedMeshGraphic
{
    /// <summary>
    /// A mesh of <paramref name="vertices"/> and <paramref name="faces"/> whose geometry hashes to <paramref name="hash"/>.
    /// </summary>
    public HashedMeshGraphic(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces, Guid hash)
    {
        Vertices = vertices ?? throw new ArgumentNullException(nameof(vertices));
        Faces = faces ?? throw new ArgumentNullException(nameof(faces));
        Hash = hash;
    }

    /// <summary> The vertices, in metres. </summary>
    public IReadOnlyList<Position3D> Vertices { get; }

    /// <summary> The vertex indices, three a triangle. </summary>
    public IReadOnlyList<int> Faces { get; }

    /// <summary> The hash of the geometry: equal for meshes of equal vertices and faces. </summary>
    public Guid Hash { get; }
}
