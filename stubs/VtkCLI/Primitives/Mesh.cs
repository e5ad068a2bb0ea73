// Stand-in for the Primitives mesh that VtkCLI's decimation takes and gives, written from its caller
// (GraphicViewSimplifyTool). Compiled into the library, not a project of its own: its vertices are the library's own
// positions (Prisarix.Common.ValueObjects' Position3D), which a project that the library references cannot see.
using System;
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;

namespace Primitives
{
    /// <summary>
    /// A triangle mesh: every three indices into <see cref="Vertices"/> make one triangle.
    /// </summary>
    public sealed class Mesh
    {
        public Mesh(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
        {
            Vertices = vertices ?? throw new ArgumentNullException(nameof(vertices));
            Indices = indices ?? throw new ArgumentNullException(nameof(indices));
        }

        public IReadOnlyList<Position3D> Vertices { get; }

        public IReadOnlyList<int> Indices { get; }
    }
}
