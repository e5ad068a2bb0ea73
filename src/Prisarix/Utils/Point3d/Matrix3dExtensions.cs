namespace Prisarix.Utils.Point3d
{
	public static class Matrix3dExtensions
	{
		/// <summary>
		/// The form of <see cref="Matrix3d.GetCoordinateSystem(out Point3d, out Point3d, out Point3d, out Point3d)"/>
		/// for callers that keep the four values in variables declared before a loop.
		/// </summary>
		public static void GetCoordinateSystem(this Matrix3d matrix, ref Point3d origin, ref Point3d axisX, ref Point3d axisY, ref Point3d axisZ)
		{
			matrix.GetCoordinateSystem(out origin, out axisX, out axisY, out axisZ);
		}
	}
}
