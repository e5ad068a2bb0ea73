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
