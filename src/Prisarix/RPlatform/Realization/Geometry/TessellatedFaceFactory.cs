/*
 * Builds a Revit tessellated face from platform-neutral vertices and a material id, converts each
 * to its Revit form, and returns the face wrapped as ITessellatedFace.
 */
#region Usings

using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;

#endregion

namespace Prisarix.RPlatform.Realization.Geometry
{
    internal sealed class TessellatedFaceFactory : ITessellatedFaceFactory
    {
        #region ITessellatedFaceFactory members

        public ITessellatedFace Create(IReadOnlyCollection<Point3D> outerLoopVertices, RevitElementId materialId)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(outerLoopVertices, nameof(outerLoopVertices));
            Guard.ThrowIf.Argument.IsNull(materialId, nameof(materialId));

            // A face needs at least three vertices, so a two-vertex collection passes the
            // emptiness guard above but is rejected here.
            if (outerLoopVertices.Count < 3)
            {
                throw new System.ArgumentOutOfRangeException(nameof(outerLoopVertices));
            }

            // Vertices are converted in the collection's enumeration order and passed as the outer
            // loop.
            var result = new Autodesk.Revit.DB.TessellatedFace(outerLoopVertices.Select(p => p.ToXyz()).ToList(),
                                                               materialId.ToRevitId());

            return new TessellatedFace(result);
        }

        #endregion
    }
}
