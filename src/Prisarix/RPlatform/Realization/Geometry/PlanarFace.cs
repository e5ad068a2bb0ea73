/*
 * Adds the planar face normal to the Face wrapper. The host face is stored a second time as a
 * PlanarFace so its normal can be read without a cast.
 */
using Autodesk.Revit.DB;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class PlanarFace : Face, IPlanarFace
    {
        internal Autodesk.Revit.DB.PlanarFace RevitPlanarFace { get; }

        public PlanarFace(Autodesk.Revit.DB.PlanarFace revitFace) : base(revitFace)
        {
            // The base constructor already checked the same argument, so this check never fails
            // once the base check passes.
            Guard.ThrowIf.Argument.IsNull(revitFace, nameof(revitFace));
            RevitPlanarFace = revitFace;
        }

        public Vector3D Normal
        {
            get
            {
                // The host normal is copied component by component into a new Vector3D on each
                // read.
                var normal = RevitPlanarFace.FaceNormal;
                return new Vector3D(normal.X, normal.Y, normal.Z);
            }
        }
    }
}
