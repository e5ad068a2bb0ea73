/*
 * Represents a sphere, given by a center and a radius, that draws itself through the wrapper's
 * AddSphereView. It supports only translation: Rotate and ResetRotation do nothing and the
 * rotation properties are fixed constants.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.ViewParts;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public sealed class SphereViewPart : IViewPart, IEquatable<SphereViewPart>, ICenterProvider
    {            
        public SphereViewPart(Point3d center, double radius, string layerName = "")
        {
            Center = center;
            LayerName = layerName;
            Radius = radius;
        }

        public HandleId ObjectHandle { get; set; }

        public string LayerName { get; set; }

        public double Radius { get; }

        public Point3d Center { get; private set; }

        public void SetViewPart(IWoCadView3DParts woWrap)
        {            
            woWrap.AddSphereView(Center, Radius, ObjectHandle, LayerName);
        }

        public void Move(double moveX, double moveY, double moveZ)
        {
            // Only the center moves; the radius is read-only after construction.
            Center += new Point3d(moveX, moveY, moveZ);
        }

        public void Rotate(double alpha, double beta, double gamma)
        {
            
        }

        public void ResetRotation()
        {
            
        }
        
        /// <summary>
        /// The sphere counts as empty when the IsZero extension reports its radius as zero.
        /// </summary>
        public bool IsEmpty => Radius.IsZero();
        public bool Is3DRotateByUgo => true;
        public double AlphaRot => 0;
        public double BetaRot => 0;
        public double GammaRot => 0;

        public bool Equals(SphereViewPart other)
        {
            if (other == null)
            {
                return false;
            }

            // ObjectHandle is not compared; the radius uses a tolerance, while the center and the
            // layer name must match exactly.
            return Radius.EqualsWithEpsilon(other.Radius) && Center == other.Center && LayerName == other.LayerName;
        }
    }
}
