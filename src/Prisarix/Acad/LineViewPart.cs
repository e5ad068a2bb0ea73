/*
 * Represents a straight segment from Point1 to Point2 as a view part, with a separate Center that
 * Move shifts while both end points stay fixed. SetViewPart hands the points, centre, rotations,
 * handle and layer to the CAD wrapper.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.ViewParts;

namespace Prisarix.Acad
{
    public sealed class LineViewPart : ViewPart, ICenterProvider
    {
        /// <summary>
        /// The line is empty when its end points are equal under the Point3d operator, meaning the
        /// segment has zero length.
        /// </summary>
        public override Boolean IsEmpty => Point1 == Point2;

        public Utils.Point3d.Point3d Center { get; private set; }

        public Utils.Point3d.Point3d Point1 { get; }

        public Utils.Point3d.Point3d Point2 { get; }

        public LineViewPart(Utils.Point3d.Point3d pnt1, Utils.Point3d.Point3d pnt2, Utils.Point3d.Point3d center,
            Boolean rotate3DByUgo = true, Double xRot = 0, Double yRot = 0, Double zRot = 0)
            : base(rotate3DByUgo, xRot, yRot, zRot)
        {
            Point1 = pnt1;
            Center = center;
            Point2 = pnt2;
        }

        /// <summary>
        /// Without a centre argument, Center keeps its default Point3d value until Move changes it.
        /// </summary>
        public LineViewPart(Utils.Point3d.Point3d pnt1, Utils.Point3d.Point3d pnt2, Boolean rotate3DByUgo = true, Double xRot = 0, Double yRot = 0, Double zRot = 0)
            : base(rotate3DByUgo, xRot, yRot, zRot)
        {
            Point1 = pnt1;
            Point2 = pnt2;
        }

        public override void SetViewPart(IWoCadView3DParts woWrap) => 
            woWrap.AddLineView(Point1, Point2, Center, ObjectHandle, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);

        public override void Move(Double moveX, Double moveY, Double moveZ) => Center += new Utils.Point3d.Point3d(moveX, moveY, moveZ);
    }
}
