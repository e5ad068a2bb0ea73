using System;

namespace Prisarix.Utils.Geometry
{
	/// <summary>
	/// A 3x3 rotation (or any linear map) held as its three column axes: the images of the unit
	/// X, Y and Z vectors. In a product a * b, b is applied first.
	/// </summary>
	[Serializable]
	public readonly struct Matrix3D
	{
		public Matrix3D(Point3d.Point3d x, Point3d.Point3d y, Point3d.Point3d z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Matrix3D Identity => new Matrix3D(Point3d.Point3d.AxeX, Point3d.Point3d.AxeY, Point3d.Point3d.AxeZ);

		/// <summary>
		/// The image of the unit X vector (the first column).
		/// </summary>
		public Point3d.Point3d X { get; }

		/// <summary>
		/// The image of the unit Y vector (the second column).
		/// </summary>
		public Point3d.Point3d Y { get; }

		/// <summary>
		/// The image of the unit Z vector (the third column).
		/// </summary>
		public Point3d.Point3d Z { get; }

		/// <summary>
		/// The vector mapped by the matrix: vector.X * X + vector.Y * Y + vector.Z * Z.
		/// </summary>
		public Point3d.Point3d Transform(Point3d.Point3d vector)
		{
			return X * vector.X + Y * vector.Y + Z * vector.Z;
		}

		public static Matrix3D operator *(Matrix3D left, Matrix3D right)
		{
			return new Matrix3D(left.Transform(right.X), left.Transform(right.Y), left.Transform(right.Z));
		}

		public static Point3d.Point3d operator *(Matrix3D matrix, Point3d.Point3d vector)
		{
			return matrix.Transform(vector);
		}

		public override string ToString()
		{
			return $"[{X} {Y} {Z}]";
		}
	}
}
