using System;
using System.Globalization;

namespace Prisarix.Utils.Point2d
{
	/// <summary>
	/// A point or a vector of the drawing plane; the plane counterpart of
	/// <see cref="Point3d.Point3d"/>, with the same tolerance for equality.
	/// </summary>
	[Serializable]
	public struct Point2d : IEquatable<Point2d>
	{
		public Point2d(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public bool Equals(Point2d other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Point2d point && Equals(point);
		}

		/// <summary>
		/// Hash uses exact coordinates while equality is tolerance based.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				return (X.GetHashCode() * 397) ^ Y.GetHashCode();
			}
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0};{1})", X, Y);
		}

		/// <summary>
		/// Points within <see cref="Point3d.Point3d.Tolerance"/> of each other are equal.
		/// </summary>
		public static bool operator ==(Point2d a, Point2d b)
		{
			var dx = a.X - b.X;
			var dy = a.Y - b.Y;
			return Math.Sqrt(dx * dx + dy * dy) <= Point3d.Point3d.Tolerance;
		}

		public static bool operator !=(Point2d a, Point2d b)
		{
			return !(a == b);
		}
	}
}
