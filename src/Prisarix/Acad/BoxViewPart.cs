/*
 * Represents a box view part centred at Center with edge lengths X, Y and Z, while rotations come
 * from the ViewPart base. SetViewPart forwards it to the CAD wrapper together with its handle and
 * layer, and Move shifts only the centre.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;
using Prisarix.Acad.ViewParts;

namespace Prisarix.Acad
{
    public class BoxViewPart : ViewPart, IEquatable<BoxViewPart>, ICenterProvider
    {
        /// <summary>
        /// A box counts as empty as soon as any one of its three sizes is zero.
        /// </summary>
        public override Boolean IsEmpty => X.IsZero() || Y.IsZero() || Z.IsZero();

        public Utils.Point3d.Point3d Center { get; private set; }

        public Double X { get; }

        public Double Y { get; }

        public Double Z { get; }

        public BoxViewPart(Utils.Point3d.Point3d center, Double x, Double y, Double z, Boolean rotate3DByUgo = true,
            Double xRot = 0, Double yRot = 0, Double zRot = 0)
            : base(rotate3DByUgo, xRot, yRot, zRot)

        {
            Center = center;
            X = x;
            Y = y;
            Z = z;
        }

        public override void SetViewPart(IWoCadView3DParts woWrap)
        {
            // A box with a negative or zero size is skipped silently, so nothing reaches the
            // wrapper for it.
            if (X.NegativeOrZero() || Y.NegativeOrZero() || Z.NegativeOrZero())
            {
                return;
            }

            woWrap.AddBoxView(Center, X, Y, Z, ObjectHandle, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);
        }

        public override void Move(Double moveX, Double moveY, Double moveZ) => Center += new Utils.Point3d.Point3d(moveX, moveY, moveZ);

        public Boolean Equals(BoxViewPart? other)
        {
            if (other == null)
            {
                return false;
            }

            // Sizes are compared with an epsilon, the centre with the Point3d equality operator,
            // and everything else is left to ViewPart.Equals.
            return X.EqualsWithEpsilon(other.X) && Y.EqualsWithEpsilon(other.Y) && Z.EqualsWithEpsilon(other.Z) && 
                   base.Equals(other) && Center == other.Center;
        }
    }
}
