namespace Prisarix.CAE.RoomsAndFloors
{
	using Prisarix.Geometry.Objects;
	using Prisarix.ValueObjects.Common;
	using Point3d = Prisarix.Utils.Point3d.Point3d;

	/// <summary>
	/// Drawing points as the geometry library's points and positions (for the rectangular area
	/// calculator and the room import data).
	/// </summary>
	public static class Point3dPositionExtensions
	{
		/// <summary>
		/// The point's coordinates are taken as the position's values in SI, so the value in SI
		/// of each coordinate gives the drawing coordinate back unchanged (the rectangle found by
		/// the calculator is written back into the drawing that way).
		/// </summary>
		public static Position3D ToPosition3D(this Point3d point)
		{
			return new Position3D(Coordinate.FromM(point.X), Coordinate.FromM(point.Y), Coordinate.FromM(point.Z));
		}

		/// <summary>
		/// The same point, coordinate for coordinate, as a geometry library point.
		/// </summary>
		public static Point3D ToPoint3D(this Point3d point)
		{
			return new Point3D(point.X, point.Y, point.Z);
		}
	}
}
