// Stand-in for Xbim, written from the callers: points, matrices and boxes of model geometry.
using System;

namespace Xbim.Common.Geometry
{
    public readonly struct XbimPoint3D
    {
        public XbimPoint3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public override string ToString() => FormattableString.Invariant($"{X} {Y} {Z}");
    }

    /// <summary>
    /// An affine transform for row vectors: a point p goes to p * M, the offsets adding last.
    /// </summary>
    public readonly struct XbimMatrix3D
    {
        public XbimMatrix3D(double m11, double m12, double m13, double m14,
                            double m21, double m22, double m23, double m24,
                            double m31, double m32, double m33, double m34,
                            double offsetX, double offsetY, double offsetZ, double m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            OffsetX = offsetX; OffsetY = offsetY; OffsetZ = offsetZ; M44 = m44;
        }

        public static XbimMatrix3D Identity { get; } = new XbimMatrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

        public double M11 { get; }
        public double M12 { get; }
        public double M13 { get; }
        public double M14 { get; }
        public double M21 { get; }
        public double M22 { get; }
        public double M23 { get; }
        public double M24 { get; }
        public double M31 { get; }
        public double M32 { get; }
        public double M33 { get; }
        public double M34 { get; }
        public double OffsetX { get; }
        public double OffsetY { get; }
        public double OffsetZ { get; }
        public double M44 { get; }

        /// <summary>The product a * b: for row vectors, a is applied first, then b.</summary>
        public static XbimMatrix3D Multiply(XbimMatrix3D a, XbimMatrix3D b) => new XbimMatrix3D(
            a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.OffsetX,
            a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.OffsetY,
            a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.OffsetZ,
            a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44,
            a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.OffsetX,
            a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.OffsetY,
            a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.OffsetZ,
            a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44,
            a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.OffsetX,
            a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.OffsetY,
            a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.OffsetZ,
            a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44,
            a.OffsetX * b.M11 + a.OffsetY * b.M21 + a.OffsetZ * b.M31 + a.M44 * b.OffsetX,
            a.OffsetX * b.M12 + a.OffsetY * b.M22 + a.OffsetZ * b.M32 + a.M44 * b.OffsetY,
            a.OffsetX * b.M13 + a.OffsetY * b.M23 + a.OffsetZ * b.M33 + a.M44 * b.OffsetZ,
            a.OffsetX * b.M14 + a.OffsetY * b.M24 + a.OffsetZ * b.M34 + a.M44 * b.M44);

        public XbimPoint3D Transform(XbimPoint3D p)
        {
            var x = p.X * M11 + p.Y * M21 + p.Z * M31 + OffsetX;
            var y = p.X * M12 + p.Y * M22 + p.Z * M32 + OffsetY;
            var z = p.X * M13 + p.Y * M23 + p.Z * M33 + OffsetZ;
            var w = p.X * M14 + p.Y * M24 + p.Z * M34 + M44;
            return w != 0 && w != 1 ? new XbimPoint3D(x / w, y / w, z / w) : new XbimPoint3D(x, y, z);
        }
    }

    /// <summary>
    /// An axis-aligned box: its lowest corner and its size along each axis.
    /// </summary>
    public readonly struct XbimRect3D
    {
        public XbimRect3D(double x, double y, double z, double sizeX, double sizeY, double sizeZ)
        {
            X = x;
            Y = y;
            Z = z;
            SizeX = sizeX;
            SizeY = sizeY;
            SizeZ = sizeZ;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double SizeX { get; }
        public double SizeY { get; }
        public double SizeZ { get; }

        public bool IsEmpty => SizeX <= 0 && SizeY <= 0 && SizeZ <= 0;
    }
}
