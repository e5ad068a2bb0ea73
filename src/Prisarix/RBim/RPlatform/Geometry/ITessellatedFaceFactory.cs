/*
 * Builds one tessellated face from an outer loop of vertices and a material id.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    public interface ITessellatedFaceFactory
    {
        ITessellatedFace Create(IReadOnlyCollection<Point3D> outerLoopVertices, RevitElementId materialId);
    }
}
