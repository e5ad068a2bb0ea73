/*
 * Value type holding three coordinates, built from a Position3D's SI values, with vector
 * arithmetic and a dot product. Equality uses a tolerance: == holds when two points are at most
 * Tolerance (0.1) apart, and both Equals overloads delegate to it. So a and b, and b and c, can
 * each be equal while a and c are not. Operators copy the left operand through the private copy
 * constructor and change the copy's coordinates through private setters, leaving both operands
 * unchanged.
 */
using System;
using System.Text;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RectangularAreaCalculator
{
    [Serializable]
    internal struct Point3d : IEquatable<Point3d>
    {
        static Point3d()
        {
            Tolerance = 0.1;
        }

        /// <summary>
        /// this() zero-initialises the struct so the auto-properties can be assigned in the body.
        /// </summary>
        public Point3d(double x, double y, double z) : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        private Point3d(Point3d p) : this(p.X, p.Y, p.Z) { }

        /// <summary>
        /// Takes each coordinate's SI value through IValueInInternationalSystemOfUnits.
        /// </summary>
        internal Point3d(Position3D point3D) : this(((IValueInInternationalSystemOfUnits)point3D.X).ValueInSI, ((IValueInInternationalSystemOfUnits)point3D.Y).ValueInSI, ((IValueInInternationalSystemOfUnits)point3D.Z).ValueInSI) { }

        private static double Tolerance { get; }

        public double X { get; private set; }

        public double Y { get; private set; }

        /// <summary>
        /// Z is private, so only X and Y are readable outside the struct. Z still takes part in
        /// arithmetic, equality, hashing and ToString.
        /// </summary>
        private double Z { get; set; }

        public override bool Equals(object p)
        {
            // Null and any non-Point3d object are unequal; another Point3d uses the tolerance
            // test.
            if (p == null)
            {
                return false;
            }
            if (p is Point3d point)
            {
                return Equals(point);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }

        private const char ToStringSeparator = ';';

        /// <summary>
        /// Formats the point as {X;Y;Z}, with each number passed through DoubleParser.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();

            result.Append("{");

            result.Append(DoubleParser.ToString(X));
            result.Append(ToStringSeparator);
            result.Append(DoubleParser.ToString(Y));
            result.Append(ToStringSeparator);
            result.Append(DoubleParser.ToString(Z));

            result.Append("}");

            return result.ToString();
        }

        public bool Equals(Point3d other)
        {
            return this == other;
        }

        public static Point3d operator -(Point3d pt1, Point3d pt2)
        {
            var result = new Point3d(pt1);

            result.X -= pt2.X;
            result.Y -= pt2.Y;
            result.Z -= pt2.Z;

            return result;
        }

        /// <summary>
        /// Unary minus reuses scalar multiplication by -1.
        /// </summary>
        public static Point3d operator -(Point3d point)
        {
            return -1 * point;
        }

        public static Point3d operator +(Point3d pt1, Point3d pt2)
        {
            var result = new Point3d(pt1);

            result.X += pt2.X;
            result.Y += pt2.Y;
            result.Z += pt2.Z;

            return result;
        }

        public static Point3d operator *(double k, Point3d pt)
        {
            var result = new Point3d(pt);

            result.X *= k;
            result.Y *= k;
            result.Z *= k;

            return result;
        }

        public static Point3d operator *(Point3d pt, double k)
        {
            var result = new Point3d(pt);

            result.X *= k;
            result.Y *= k;
            result.Z *= k;

            return result;
        }

        public static Point3d operator /(Point3d pt, double k)
        {
            // Only an exactly zero divisor throws; a tiny nonzero divisor yields very large
            // coordinates.
            if (k.Equals(0))
            {
                throw new ArgumentException("0 divison");
            }

            var result = new Point3d(pt);

            result.X /= k;
            result.Y /= k;
            result.Z /= k;

            return result;
        }

        /// <summary>
        /// Dot product: (1,2,3) and (4,5,6) give 4 + 10 + 18 = 32.
        /// </summary>
        public static double operator *(Point3d a, Point3d b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static bool operator ==(Point3d a, Point3d b)
        {
            var result = a - b;
            // E.g. (0,0,0) and (0.06,0.08,0) are exactly 0.1 apart, so they compare equal.
            return result.Length() <= Tolerance;
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            var result = a - b;
            // The exact negation of ==, using the same distance and Tolerance.
            return result.Length() > Tolerance;
        }

        private double Length()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }
    }
}
