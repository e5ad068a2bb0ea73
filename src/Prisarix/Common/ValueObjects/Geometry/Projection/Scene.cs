using System.Collections.Generic;

using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// A collection of <see cref="Mesh" /> instances submitted for projection together.
/// </summary>
/// <param name="Meshes">The meshes to project.</param>
[PublicAPI]
public sealed record Scene(IReadOnlyList<Mesh> Meshes);
