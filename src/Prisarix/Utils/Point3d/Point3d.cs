using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Prisarix.Utils.Point3d
{
	/// <summary>
	/// A point or a vector of the drawing space. The same value type serves as a position, a
	/// direction and an offset: + and - add and subtract coordinates, * of two values is the dot
	/// product, CrossProduct gives the vector product. The layout (three doubles X, Y, Z) matches
	/// the native point that the CAD core passes by reference.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct Point3d : IEquatable<Point3d>
	{
		/// <summary>
		/// Distance under which two points compare as equal under == and Equals, and under which
		/// a vector counts as zero length.
		/// </summary>
		public const double Tolerance = 1e-3;

		public static readonly Point3d Zero = new Point3d(0, 0, 0);

		public static readonly Point3d AxeX = new Point3d(1, 0, 0);

		public static readonly Point3d AxeY = new Point3d(0, 1, 0);

		public static readonly Point3d AxeZ = new Point3d(0, 0, 1);

		/// <summary>
		/// A point with NaN coordinates that marks "no point"; test it with IsInvalid.
		/// </summary>
		public static readonly Point3d Invalid = new Point3d(double.NaN, double.NaN, double.NaN);

		private double _x;
		private double _y;
		private double _z;

		public Point3d(double x, double y, double z)
		{
			_x = x;
			_y = y;
			_z = z;
		}

		/// <summary>
		/// A point of the XY plane (Z is 0).
		/// </summary>
		public Point3d(double x, double y) : this(x, y, 0)
		{
		}

		public Point3d(Point3d point) : this(point.X, point.Y, point.Z)
		{
		}

		public double X
		{
			get => _x;
			set => _x = value;
		}

		public double Y
		{
			get => _y;
			set => _y = value;
		}

		public double Z
		{
			get => _z;
			set => _z = value;
		}

		/// <summary>
		/// True when any coordinate is NaN or infinite, as for <see cref="Invalid"/>.
		/// </summary>
		public bool IsInvalid => !IsFinite(_x) || !IsFinite(_y) || !IsFinite(_z);

		/// <summary>
		/// True when the length is not above <see cref="Tolerance"/>.
		/// </summary>
		public bool IsZeroLength => !IsInvalid && Length() <= Tolerance;

		public double Length()
		{
			return Math.Sqrt(_x * _x + _y * _y + _z * _z);
		}

		public double DistanceTo(Point3d other)
		{
			return (this - other).Length();
		}

		/// <summary>
		/// The unit vector of the same direction; a zero length vector is returned unchanged.
		/// </summary>
		public Point3d Normalize()
		{
			var length = Length();
			if (length == 0 || double.IsNaN(length))
			{
				return this;
			}

			return new Point3d(_x / length, _y / length, _z / length);
		}

		public double DotProduct(Point3d other)
		{
			return _x * other._x + _y * other._y + _z * other._z;
		}

		public Point3d CrossProduct(Point3d other)
		{
			return new Point3d(
				_y * other._z - _z * other._y,
				_z * other._x - _x * other._z,
				_x * other._y - _y * other._x);
		}

		/// <summary>
		/// The angle between the two vectors in radians, from 0 to PI; 0 when either is zero length.
		/// </summary>
		public double AngleTo(Point3d other)
		{
			var cross = CrossProduct(other).Length();
			var dot = DotProduct(other);
			if (cross == 0 && dot == 0)
			{
				return 0;
			}

			return Math.Atan2(cross, dot);
		}

		/// <summary>
		/// The angle from this vector to <paramref name="other"/> in radians, from 0 to 2 PI, turning
		/// counterclockwise when seen from the tip of <paramref name="reference"/>: for example
		/// AxeX.AngleTo(AxeY, AxeZ) is PI / 2 and AxeY.AngleTo(AxeX, AxeZ) is 3 PI / 2.
		/// </summary>
		public double AngleTo(Point3d other, Point3d reference)
		{
			var angle = AngleTo(other);

			// A turn whose normal points away from the reference is measured the long way round.
			if (CrossProduct(other).DotProduct(reference) < 0)
			{
				return 2 * Math.PI - angle;
			}

			return angle;
		}

		/// <summary>
		/// The cosine of the angle between the two vectors, from -1 to 1; 1 (an angle of 0) when
		/// either vector is zero length.
		/// </summary>
		public double AngleToCos(Point3d other)
		{
			if (IsZeroLength || other.IsZeroLength)
			{
				return 1.0;
			}

			var result = DotProduct(other) / (Length() * other.Length());
			return Math.Max(-1.0, Math.Min(1.0, result));
		}

		/// <summary>
		/// The point turned by angle (radians, counter-clockwise when looking against axis) about
		/// the axis through the origin.
		/// </summary>
		public Point3d GetRotated(Point3d axis, double angle)
		{
			return Matrix3d.CreateRotation(angle, axis).Transform(this);
		}

		/// <summary>
		/// Same as <see cref="GetRotated"/> with the arguments in the other order.
		/// </summary>
		public Point3d RotateBy(double angle, Point3d axis)
		{
			return GetRotated(axis, angle);
		}

		public Point3d GetScaled(double scale)
		{
			return this * scale;
		}

		/// <summary>
		/// Each coordinate multiplied by the scale of its own axis.
		/// </summary>
		public Point3d GetScaled(double xScale, double yScale, double zScale)
		{
			return new Point3d(_x * xScale, _y * yScale, _z * zScale);
		}

		/// <summary>
		/// True when both vectors are non-zero and lie on one line, in the same or in opposite
		/// directions.
		/// </summary>
		public bool IsParallel(Point3d other)
		{
			if (IsZeroLength || other.IsZeroLength)
			{
				return false;
			}

			return Normalize().CrossProduct(other.Normalize()).IsZeroLength;
		}

		/// <summary>
		/// True when both vectors are non-zero, parallel and point the same way.
		/// </summary>
		public bool IsCodirectional(Point3d other)
		{
			return IsParallel(other) && Normalize() * other.Normalize() > 0;
		}

		/// <summary>
		/// The angle from this vector to other in radians, from 0 to 2 PI, counted
		/// counter-clockwise when looking against referenceVector.
		/// </summary>
		public double AngleBetweenVectors(Point3d other, Point3d referenceVector)
		{
			var angle = IsZeroLength || other.IsZeroLength ? 0 : Normalize().AngleTo(other.Normalize());
			if (referenceVector * CrossProduct(other) < 0)
			{
				return 2 * Math.PI - angle;
			}

			return angle;
		}

		public bool Equals(Point3d other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Point3d point && Equals(point);
		}

		/// <summary>
		/// Whether <paramref name="other"/> lies no farther than <paramref name="tolerance"/> from this point.
		/// </summary>
		public bool Equals(Point3d other, double tolerance)
		{
			return DistanceTo(other) <= tolerance;
		}

		/// <summary>
		/// Hash uses exact coordinates while equality is tolerance based, so points that compare
		/// equal may still hash differently.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = _x.GetHashCode();
				hashCode = (hashCode * 397) ^ _y.GetHashCode();
				hashCode = (hashCode * 397) ^ _z.GetHashCode();
				return hashCode;
			}
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0};{1};{2})", _x, _y, _z);
		}

		public static Point3d operator +(Point3d a, Point3d b)
		{
			return new Point3d(a._x + b._x, a._y + b._y, a._z + b._z);
		}

		public static Point3d operator -(Point3d a, Point3d b)
		{
			return new Point3d(a._x - b._x, a._y - b._y, a._z - b._z);
		}

		public static Point3d operator -(Point3d a)
		{
			return new Point3d(-a._x, -a._y, -a._z);
		}

		public static Point3d operator *(Point3d a, double k)
		{
			return new Point3d(a._x * k, a._y * k, a._z * k);
		}

		public static Point3d operator *(double k, Point3d a)
		{
			return a * k;
		}

		/// <summary>
		/// The dot product.
		/// </summary>
		public static double operator *(Point3d a, Point3d b)
		{
			return a.DotProduct(b);
		}

		public static Point3d operator /(Point3d a, double k)
		{
			return new Point3d(a._x / k, a._y / k, a._z / k);
		}

		/// <summary>
		/// Points within <see cref="Tolerance"/> of each other are equal; two invalid points are
		/// equal too. Not transitive: a == b and b == c do not give a == c.
		/// </summary>
		public static bool operator ==(Point3d a, Point3d b)
		{
			if (a.IsInvalid || b.IsInvalid)
			{
				return a.IsInvalid && b.IsInvalid;
			}

			return (a - b).Length() <= Tolerance;
		}

		public static bool operator !=(Point3d a, Point3d b)
		{
			return !(a == b);
		}

		private static bool IsFinite(double value)
		{
			return !double.IsNaN(value) && !double.IsInfinity(value);
		}
	}
}
