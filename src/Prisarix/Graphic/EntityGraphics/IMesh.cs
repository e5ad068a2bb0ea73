/*
 * Read-only mesh: vertex points plus a flat integer list for faces.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics
{
    public interface IMesh
    {
        IReadOnlyList<Point3d> Verticies { get; }
        IReadOnlyList<int> Faces { get; }
    }
}
