namespace Prisarix.Common.ValueObjects.Common {

	public sealed partial class Plane3D {

		/// <summary>
		/// The plane through <paramref name="origin"/> perpendicular to <paramref name="normal"/>;
		/// its distance is the signed distance of the plane from the world origin along the normal.
		/// </summary>
		public Plane3D(in Position3D origin, in Vector3 normal) {
			Origin = origin;
			Normal = normal;
			_distance = normal.DotProduct(origin - Position3D.Zero);
		}
	}

}
