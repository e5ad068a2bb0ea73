using System;

namespace Prisarix.Utils.Geometry
{
	public static class Matrix3DFactory
	{
		/// <summary>
		/// The rotation by the three angles in radians: alpha about the X axis first, then beta about
		/// the Y axis, then gamma about the Z axis, all about the fixed world axes
		/// (Rz(gamma) * Ry(beta) * Rx(alpha)). <see cref="AlphaBetaGamaRotation.ConvertFromAxis"/>
		/// gives the angles back from the axes.
		/// </summary>
		public static Matrix3D CreateRotationMatrix(double alpha, double beta, double gamma)
		{
			return CreateRotationZ(gamma) * CreateRotationY(beta) * CreateRotationX(alpha);
		}

		private static Matrix3D CreateRotationX(double angle)
		{
			var cos = Math.Cos(angle);
			var sin = Math.Sin(angle);
			return new Matrix3D(Point3d.Point3d.AxeX, new Point3d.Point3d(0, cos, sin), new Point3d.Point3d(0, -sin, cos));
		}

		private static Matrix3D CreateRotationY(double angle)
		{
			var cos = Math.Cos(angle);
			var sin = Math.Sin(angle);
			return new Matrix3D(new Point3d.Point3d(cos, 0, -sin), Point3d.Point3d.AxeY, new Point3d.Point3d(sin, 0, cos));
		}

		private static Matrix3D CreateRotationZ(double angle)
		{
			var cos = Math.Cos(angle);
			var sin = Math.Sin(angle);
			return new Matrix3D(new Point3d.Point3d(cos, sin, 0), new Point3d.Point3d(-sin, cos, 0), Point3d.Point3d.AxeZ);
		}
	}
}
