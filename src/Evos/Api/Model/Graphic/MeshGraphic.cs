using System;
using System.Collections.Generic;
using Evos.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Evos.Api.Model.Graphic;

/// <summary>
/// A triangle mesh of the exchange model: vertices in metres, three vertex indices a face, and a
/// colour.
/// </summary>
public sealed class MeshGraphic
{
    /// <summary>
    /// A mesh of <paramref name="vertices"/> and <paramref name="faces"/> (three indices a triangle).
    /// </summary>
    public MeshGraphic(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces, Color color)
    {
        Vertices = vertices ?? throw new ArgumentNullException(nameof(vertices));
        Faces = faces ?? throw new ArgumentNullException(nameof(faces));
        if (faces.Count % 3 != 0)
        {
            throw new ArgumentException("The faces must be triangles: three indices a face.", nameof(faces));
        }
        foreach (int index in faces)
        {
            if (index < 0 || index >= vertices.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(faces), index, "A face index is out of the vertices.");
            }
        }
        Color = color ?? throw new ArgumentNullException(nameof(color));
    }

    /// <summary> The vertices, in metres. </summary>
    public IReadOnlyList<Position3D> Vertices { get; }

    /// <summary> The vertex indices, three a triangle. </summary>
    public IReadOnlyList<int> Faces { get; }

    /// <summary> The colour of the mesh. </summary>
    public Color Color { get; }
}
