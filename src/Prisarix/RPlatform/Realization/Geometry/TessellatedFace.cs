/*
 * Wraps a Revit tessellated face behind ITessellatedFace so platform-neutral code can hold one,
 * while the Revit object stays reachable through RevitTessellatedFace.
 */
#region Usings

using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;

#endregion

namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class TessellatedFace : ITessellatedFace
    {
        #region Properties

        public Autodesk.Revit.DB.TessellatedFace RevitTessellatedFace { get; }

        #endregion

        #region Constructors

        public TessellatedFace(Autodesk.Revit.DB.TessellatedFace face)
        {
            // The guard check runs before the face is stored.
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));

            RevitTessellatedFace = face;
        }

        #endregion
    }
}
