/*
 * Models a truncated cone view part with two end radii and a height around Center, with rotation
 * angles held by the ViewPart base. Static factories build the special cases: equal radii give a
 * cylinder, a zero second radius gives a cone, and adding π to the beta angle turns that cone so
 * its vertex points the other way. SetViewPart passes all the values to the CAD wrapper, and Move
 * shifts only the centre.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;
using Prisarix.Acad.ViewParts;

namespace Prisarix.Acad
{
    public sealed class ConeViewPart : ViewPart, IEquatable<ConeViewPart>, ICenterProvider
    {
        /// <summary>
        /// The part is empty when both radii are zero or the height is zero; a single zero radius
        /// still describes a valid cone.
        /// </summary>
        public override Boolean IsEmpty
        {
            get
            {
                if (Radius1.IsZero() && Radius2.IsZero())
                    return true;
                return Height.IsZero();
            }
        }

        public Utils.Point3d.Point3d Center { get; private set; }

        public Double Radius1 { get; }

        public Double Radius2 { get; }

        public Double Height { get; }

        public ConeViewPart(Utils.Point3d.Point3d center, Double radius1, Double radius2, Double height, Boolean rotate3DByUgo = true,
            Double alphaRot = 0, Double betaRot = 0, Double gammaRot = 0)

            : base(rotate3DByUgo, alphaRot, betaRot, gammaRot)

        {
            Radius1 = radius1;
            Center = center;
            Height = height;
            Radius2 = radius2;
        }

        public override void SetViewPart(IWoCadView3DParts woWrap) =>
            woWrap.AddConeView(Center, Radius1, Radius2, Height, ObjectHandle, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);

        public override void Move(Double moveX, Double moveY, Double moveZ) => Center += new Utils.Point3d.Point3d(moveX, moveY, moveZ);

        public static ConeViewPart GetCylinder(Utils.Point3d.Point3d center,  Double radius, Double height,
            Boolean rotate3DByUgo = true, Double alphaRot = 0, Double betaRot = 0, Double gammaRot = 0) =>

            new(center, radius, radius, height, rotate3DByUgo, alphaRot, betaRot, gammaRot);

        public static ConeViewPart GetConeVertexUp(Utils.Point3d.Point3d center,  Double radius, Double height,
            Boolean rotate3DByUgo = true, Double alphaRot = 0, Double betaRot = 0, Double gammaRot = 0) =>

            new(center, radius, 0, height, rotate3DByUgo, alphaRot, betaRot, gammaRot);

        /// <summary>
        /// Builds the same part as GetConeVertexUp, except that the beta rotation gets a half turn
        /// (π radians) added, which flips the cone over.
        /// </summary>
        public static ConeViewPart GetConeVertexDown(Utils.Point3d.Point3d center,  Double radius, Double height,
            Boolean rotate3DByUgo = true, Double alphaRot = 0, Double betaRot = 0, Double gammaRot = 0) =>

            new(center, radius, 0, height, rotate3DByUgo, alphaRot, betaRot + Math.PI, gammaRot);

        public Boolean Equals(ConeViewPart? other)
        {
            if (other == null)
            {
                return false;
            }

            // Comparison here lists the rotation angles and the layer name directly rather than
            // calling ViewPart.Equals as BoxViewPart does.
            return Radius1.EqualsWithEpsilon(other.Radius1) && 
                Radius2.EqualsWithEpsilon(other.Radius2) &&
                AlphaRot.EqualsWithEpsilon(other.AlphaRot) && 
                BetaRot.EqualsWithEpsilon(other.BetaRot) && 
                GammaRot.EqualsWithEpsilon(other.GammaRot) &&
                Height.EqualsWithEpsilon(other.Height) && 
                Center == other.Center &&
                LayerName == other.LayerName;
        }
    }
}
