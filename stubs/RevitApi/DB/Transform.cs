// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>An affine transform: origin and three basis vectors (the columns of the matrix).</summary>
    public class Transform
    {
        public Transform(Transform source)
        {
            Origin = source.Origin;
            BasisX = source.BasisX;
            BasisY = source.BasisY;
            BasisZ = source.BasisZ;
        }

        private Transform(XYZ origin, XYZ x, XYZ y, XYZ z)
        {
            Origin = origin;
            BasisX = x;
            BasisY = y;
            BasisZ = z;
        }

        public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public bool IsIdentity => Origin.IsZeroLength() && BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        public bool IsTranslation => BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        public double Determinant => BasisX.TripleProduct(BasisY, BasisZ);
        public bool HasReflection => Determinant < 0;
        public double Scale => BasisX.GetLength();

        /// <summary>Whether the transform keeps angles: its basis vectors are perpendicular and of one length.</summary>
        public bool IsConformal
        {
            get
            {
                double x = BasisX.GetLength(), y = BasisY.GetLength(), z = BasisZ.GetLength();
                return Math.Abs(x - y) < 1e-9 && Math.Abs(x - z) < 1e-9
                       && Math.Abs(BasisX.DotProduct(BasisY)) < 1e-9 && Math.Abs(BasisY.DotProduct(BasisZ)) < 1e-9 && Math.Abs(BasisZ.DotProduct(BasisX)) < 1e-9;
            }
        }

        public XYZ OfPoint(XYZ point) => Origin + OfVector(point);
        public XYZ OfVector(XYZ vector) => BasisX * vector.X + BasisY * vector.Y + BasisZ * vector.Z;

        /// <summary>This transform applied after the right one: (this * right)(p) = this(right(p)).</summary>
        public Transform Multiply(Transform right) =>
            new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));

        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);

        public Transform Inverse
        {
            get
            {
                double det = Determinant;
                if (Math.Abs(det) < 1e-12)
                    throw new Exceptions.InvalidOperationException("The transform cannot be inverted.");
                // The rows of the inverse of [X Y Z] are the cross products of the columns over the determinant.
                var r0 = BasisY.CrossProduct(BasisZ) / det;
                var r1 = BasisZ.CrossProduct(BasisX) / det;
                var r2 = BasisX.CrossProduct(BasisY) / det;
                var x = new XYZ(r0.X, r1.X, r2.X);
                var y = new XYZ(r0.Y, r1.Y, r2.Y);
                var z = new XYZ(r0.Z, r1.Z, r2.Z);
                var inverse = new Transform(XYZ.Zero, x, y, z);
                inverse.Origin = -inverse.OfVector(Origin);
                return inverse;
            }
        }

        public bool AlmostEqual(Transform other) =>
            Origin.IsAlmostEqualTo(other.Origin) && BasisX.IsAlmostEqualTo(other.BasisX) && BasisY.IsAlmostEqualTo(other.BasisY) && BasisZ.IsAlmostEqualTo(other.BasisZ);

        public static Transform CreateTranslation(XYZ vector) => new Transform(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        /// <summary>A rotation by the angle (radians, right-handed) about the axis through the origin.</summary>
        public static Transform CreateRotation(XYZ axis, double angle)
        {
            var k = axis.Normalize();
            XYZ Rotate(XYZ v) => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            return new Transform(XYZ.Zero, Rotate(XYZ.BasisX), Rotate(XYZ.BasisY), Rotate(XYZ.BasisZ));
        }

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin) =>
            CreateTranslation(origin).Multiply(CreateRotation(axis, angle)).Multiply(CreateTranslation(-origin));

        public static Transform CreateReflection(Plane plane)
        {
            var n = plane.Normal.Normalize();
            XYZ Reflect(XYZ v) => v - n * (2 * n.DotProduct(v));
            var t = new Transform(XYZ.Zero, Reflect(XYZ.BasisX), Reflect(XYZ.BasisY), Reflect(XYZ.BasisZ));
            t.Origin = n * (2 * n.DotProduct(plane.Origin));
            return t;
        }

        public Transform ScaleBasis(double scale) => new Transform(Origin, BasisX * scale, BasisY * scale, BasisZ * scale);
    }

    /// <summary>An origin and three axes.</summary>
    public class Frame
    {
        public Frame() : this(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ) { }

        public Frame(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ)
        {
            Origin = origin;
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
        }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        /// <summary>
        /// Checks only that X and Y are perpendicular and that Z equals their cross product. It
        /// does not check that the axes are unit length, which Revit also requires.
        /// </summary>
        public bool CanDefineRevitGeometry(Frame frame) =>
            Math.Abs(frame.BasisX.DotProduct(frame.BasisY)) < 1e-9 && frame.BasisX.CrossProduct(frame.BasisY).IsAlmostEqualTo(frame.BasisZ, 1e-9);
    }

    /// <summary>A plane by origin and orthonormal axes.</summary>
    public class Plane : GeometryObject
    {
        private Plane(XYZ origin, XYZ xVec, XYZ yVec)
        {
            Origin = origin;
            XVec = xVec.Normalize();
            YVec = yVec.Normalize();
            Normal = XVec.CrossProduct(YVec).Normalize();
        }

        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
        public XYZ Normal { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            if (normal.IsZeroLength())
                throw new ArgumentException("The normal is zero.", nameof(normal));
            var n = normal.Normalize();
            var helper = Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            var x = helper.CrossProduct(n).Normalize();
            if (Math.Abs(n.Z) >= 0.9)
                x = n.CrossProduct(XYZ.BasisY).Normalize().Negate();
            var y = n.CrossProduct(x).Normalize();
            return new Plane(origin, x, y);
        }

        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) => new Plane(origin, basisX, basisY);

        public static Plane CreateByThreePoints(XYZ point1, XYZ point2, XYZ point3)
        {
            var x = point2 - point1;
            var normal = x.CrossProduct(point3 - point1);
            if (normal.IsZeroLength())
                throw new ArgumentException("The points lie on one line.");
            return new Plane(point1, x, normal.CrossProduct(x));
        }

        /// <summary>The signed distance of the point from the plane, positive on the side of the normal.</summary>
        public double SignedDistanceTo(XYZ point) => (point - Origin).DotProduct(Normal);

        public void Project(XYZ point, out UV uv, out double distance)
        {
            var d = point - Origin;
            uv = new UV(d.DotProduct(XVec), d.DotProduct(YVec));
            distance = Math.Abs(d.DotProduct(Normal));
        }

        internal UV ToUV(XYZ point)
        {
            var d = point - Origin;
            return new UV(d.DotProduct(XVec), d.DotProduct(YVec));
        }

        internal XYZ Evaluate(UV uv) => Origin + XVec * uv.U + YVec * uv.V;
    }

    /// <summary>A box: minimum and maximum corners in the coordinates of its transform.</summary>
    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// The dimension is ignored: all three dimensions share one Enabled flag here. Revit keeps
        /// a separate flag for each dimension of the minimum and the maximum.
        /// </summary>
        public bool get_MinEnabled(int dimension) => Enabled;
        public bool get_MaxEnabled(int dimension) => Enabled;

        internal static XYZ Min3(XYZ a, XYZ b) => new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        internal static XYZ Max3(XYZ a, XYZ b) => new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
    }

    public class BoundingBoxUV
    {
        public BoundingBoxUV() { }
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; } = UV.Zero;
        public UV Max { get; set; } = UV.Zero;
    }
}
