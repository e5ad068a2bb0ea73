/*
 * Converts a Point3D to a Revit XYZ by going through its Position3D form and the feet-based
 * conversion there.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RPlatform.Realization.Extensions
{
	public static class Point3DExtensions
	{
		#region [ Public ] Methods

		public static Autodesk.Revit.DB.XYZ ToXyz(this Point3D point3D)
		{
			return point3D.ToPosition().ToXyz();
		}

		#endregion
	}
}
