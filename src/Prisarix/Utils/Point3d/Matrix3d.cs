using System;

namespace Prisarix.Utils.Point3d
{
	/// <summary>
	/// An affine transform of the drawing space held as a 4x4 matrix that acts on column vectors:
	/// the first three columns are the X, Y and Z axes of the coordinate system, the fourth is its
	/// origin. A new matrix is the identity. In a product a * b, b is applied first and a after it;
	/// point * matrix transforms the point.
	/// </summary>
	[Serializable]
	public sealed class Matrix3d
	{
		private readonly double[,] _m = new double[4, 4];

		public Matrix3d()
		{
			SetToIdentity();
		}

		/// <summary>
		/// The transform from the coordinate system with this origin and these axes to the world.
		/// </summary>
		public Matrix3d(Point3d origin, Point3d axisX, Point3d axisY, Point3d axisZ)
		{
			SetToCoordinateSystem(origin, axisX, axisY, axisZ);
		}

		/// <summary>
		/// The origin of the coordinate system (the translation part).
		/// </summary>
		public Point3d Translation
		{
			get => new Point3d(_m[0, 3], _m[1, 3], _m[2, 3]);
			set
			{
				_m[0, 3] = value.X;
				_m[1, 3] = value.Y;
				_m[2, 3] = value.Z;
			}
		}

		public Point3d AxisX => GetColumn(0);

		public Point3d AxisY => GetColumn(1);

		public Point3d AxisZ => GetColumn(2);

		public static Matrix3d CreateTranslation(Point3d offset)
		{
			var result = new Matrix3d();
			result.Translation = offset;
			return result;
		}

		/// <summary>
		/// Rotation by angle (radians, counter-clockwise when the axis points at the viewer) about
		/// the axis through the origin.
		/// </summary>
		public static Matrix3d CreateRotation(double angle, Point3d axis)
		{
			var result = new Matrix3d();
			result.SetToRotation(angle, axis);
			return result;
		}

		/// <summary>
		/// Rotation by angle (radians) about the axis through <paramref name="center"/>: the center
		/// stays in place.
		/// </summary>
		public static Matrix3d CreateRotation(double angle, Point3d axis, Point3d center)
		{
			var result = new Matrix3d();
			result.SetToRotation(angle, axis, center);
			return result;
		}

		/// <summary>
		/// The transform from world coordinates into the coordinate system of the plane through the
		/// origin with this normal (axes as in <see cref="SetToPlaneToWorld"/>): the local Z of a
		/// point is its distance from the plane.
		/// </summary>
		public static Matrix3d CreateWorldToLocal(Point3d normal)
		{
			var planeToWorld = new Matrix3d();
			planeToWorld.SetToPlaneToWorld(normal);
			return planeToWorld.Inverse();
		}

		public void SetToIdentity()
		{
			for (var row = 0; row < 4; row++)
			{
				for (var column = 0; column < 4; column++)
				{
					_m[row, column] = row == column ? 1 : 0;
				}
			}
		}

		public void SetFromMatrix(Matrix3d other)
		{
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			Array.Copy(other._m, _m, 16);
		}

		public void SetToCoordinateSystem(Point3d origin, Point3d axisX, Point3d axisY, Point3d axisZ)
		{
			SetToIdentity();
			SetColumn(0, axisX);
			SetColumn(1, axisY);
			SetColumn(2, axisZ);
			Translation = origin;
		}

		public void SetToRotation(double angle, Point3d axis)
		{
			SetToRotation(angle, axis, Point3d.Zero);
		}

		/// <summary>
		/// Rodrigues' rotation by angle about the axis through center. A zero axis gives the
		/// identity.
		/// </summary>
		public void SetToRotation(double angle, Point3d axis, Point3d center)
		{
			SetToIdentity();
			var length = axis.Length();
			if (length == 0 || double.IsNaN(length))
			{
				return;
			}

			var x = axis.X / length;
			var y = axis.Y / length;
			var z = axis.Z / length;
			var cos = Math.Cos(angle);
			var sin = Math.Sin(angle);
			var t = 1 - cos;

			_m[0, 0] = t * x * x + cos;
			_m[0, 1] = t * x * y - sin * z;
			_m[0, 2] = t * x * z + sin * y;
			_m[1, 0] = t * x * y + sin * z;
			_m[1, 1] = t * y * y + cos;
			_m[1, 2] = t * y * z - sin * x;
			_m[2, 0] = t * x * z - sin * y;
			_m[2, 1] = t * y * z + sin * x;
			_m[2, 2] = t * z * z + cos;

			// The center stays in place: p' = R (p - c) + c.
			Translation = center - TransformVector(center);
		}

		/// <summary>
		/// The transform from the plane with this normal through the origin to the world: the X and
		/// Y axes of the plane follow the arbitrary axis rule (X is world Y or world Z crossed with
		/// the normal), the Z axis is the unit normal.
		/// </summary>
		public void SetToPlaneToWorld(Point3d normal)
		{
			var axisZ = normal.Normalize();
			const double arbitraryAxisLimit = 1.0 / 64;
			var axisX = Math.Abs(axisZ.X) < arbitraryAxisLimit && Math.Abs(axisZ.Y) < arbitraryAxisLimit
				? Point3d.AxeY.CrossProduct(axisZ).Normalize()
				: Point3d.AxeZ.CrossProduct(axisZ).Normalize();
			var axisY = axisZ.CrossProduct(axisX).Normalize();
			SetToCoordinateSystem(Point3d.Zero, axisX, axisY, axisZ);
		}

		public void GetCoordinateSystem(out Point3d origin, out Point3d axisX, out Point3d axisY, out Point3d axisZ)
		{
			origin = Translation;
			axisX = GetColumn(0);
			axisY = GetColumn(1);
			axisZ = GetColumn(2);
		}

		/// <summary>
		/// The point transformed by the whole matrix (translation included).
		/// </summary>
		public Point3d Transform(Point3d point)
		{
			var x = _m[0, 0] * point.X + _m[0, 1] * point.Y + _m[0, 2] * point.Z + _m[0, 3];
			var y = _m[1, 0] * point.X + _m[1, 1] * point.Y + _m[1, 2] * point.Z + _m[1, 3];
			var z = _m[2, 0] * point.X + _m[2, 1] * point.Y + _m[2, 2] * point.Z + _m[2, 3];
			var w = _m[3, 0] * point.X + _m[3, 1] * point.Y + _m[3, 2] * point.Z + _m[3, 3];
			if (w != 1 && w != 0)
			{
				return new Point3d(x / w, y / w, z / w);
			}

			return new Point3d(x, y, z);
		}

		/// <summary>
		/// The vector transformed without the translation.
		/// </summary>
		private Point3d TransformVector(Point3d vector)
		{
			return new Point3d(
				_m[0, 0] * vector.X + _m[0, 1] * vector.Y + _m[0, 2] * vector.Z,
				_m[1, 0] * vector.X + _m[1, 1] * vector.Y + _m[1, 2] * vector.Z,
				_m[2, 0] * vector.X + _m[2, 1] * vector.Y + _m[2, 2] * vector.Z);
		}

		/// <summary>
		/// The inverse transform. Throws InvalidOperationException when the matrix is singular.
		/// </summary>
		public Matrix3d Inverse()
		{
			var result = new Matrix3d();
			if (InvertInto(_m, result._m) == 0)
			{
				throw new InvalidOperationException("The matrix is singular and has no inverse.");
			}

			return result;
		}

		/// <summary>
		/// Replaces the matrix with its inverse. Throws InvalidOperationException when the matrix is
		/// singular, leaving it unchanged.
		/// </summary>
		public void Invert()
		{
			SetFromMatrix(Inverse());
		}

		/// <summary>
		/// The transform that applies right first and left after it.
		/// </summary>
		public static Matrix3d operator *(Matrix3d left, Matrix3d right)
		{
			if (left == null)
			{
				throw new ArgumentNullException(nameof(left));
			}

			if (right == null)
			{
				throw new ArgumentNullException(nameof(right));
			}

			var result = new Matrix3d();
			for (var row = 0; row < 4; row++)
			{
				for (var column = 0; column < 4; column++)
				{
					double sum = 0;
					for (var k = 0; k < 4; k++)
					{
						sum += left._m[row, k] * right._m[k, column];
					}

					result._m[row, column] = sum;
				}
			}

			return result;
		}

		public static Point3d operator *(Point3d point, Matrix3d matrix)
		{
			if (matrix == null)
			{
				throw new ArgumentNullException(nameof(matrix));
			}

			return matrix.Transform(point);
		}

		public override string ToString()
		{
			return $"[{GetRow(0)} {GetRow(1)} {GetRow(2)} {GetRow(3)}]";
		}

		private string GetRow(int row)
		{
			return FormattableString.Invariant($"({_m[row, 0]};{_m[row, 1]};{_m[row, 2]};{_m[row, 3]})");
		}

		private Point3d GetColumn(int column)
		{
			return new Point3d(_m[0, column], _m[1, column], _m[2, column]);
		}

		private void SetColumn(int column, Point3d value)
		{
			_m[0, column] = value.X;
			_m[1, column] = value.Y;
			_m[2, column] = value.Z;
		}

		/// <summary>
		/// Gauss-Jordan inversion with partial pivoting; returns the determinant (0 when singular,
		/// and then result is left undefined).
		/// </summary>
		private static double InvertInto(double[,] source, double[,] result)
		{
			var a = (double[,])source.Clone();
			for (var row = 0; row < 4; row++)
			{
				for (var column = 0; column < 4; column++)
				{
					result[row, column] = row == column ? 1 : 0;
				}
			}

			double determinant = 1;
			for (var column = 0; column < 4; column++)
			{
				var pivot = column;
				for (var row = column + 1; row < 4; row++)
				{
					if (Math.Abs(a[row, column]) > Math.Abs(a[pivot, column]))
					{
						pivot = row;
					}
				}

				if (Math.Abs(a[pivot, column]) < 1e-300)
				{
					return 0;
				}

				if (pivot != column)
				{
					SwapRows(a, pivot, column);
					SwapRows(result, pivot, column);
					determinant = -determinant;
				}

				var diagonal = a[column, column];
				determinant *= diagonal;
				for (var k = 0; k < 4; k++)
				{
					a[column, k] /= diagonal;
					result[column, k] /= diagonal;
				}

				for (var row = 0; row < 4; row++)
				{
					if (row == column)
					{
						continue;
					}

					var factor = a[row, column];
					if (factor == 0)
					{
						continue;
					}

					for (var k = 0; k < 4; k++)
					{
						a[row, k] -= factor * a[column, k];
						result[row, k] -= factor * result[column, k];
					}
				}
			}

			return determinant;
		}

		private static void SwapRows(double[,] matrix, int first, int second)
		{
			for (var k = 0; k < 4; k++)
			{
				var temp = matrix[first, k];
				matrix[first, k] = matrix[second, k];
				matrix[second, k] = temp;
			}
		}
	}
}
