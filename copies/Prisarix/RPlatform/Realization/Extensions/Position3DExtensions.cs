/*
 * Converts a Position3D to a Revit XYZ by reading each coordinate's foot value through
 * GetValueInFt, since Revit XYZ components are in feet.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RPlatform.Realization.Extensions
{
	public static class Position3DExtensions
	{
		#region [ Public ] Methods

		public static Autodesk.Revit.DB.XYZ ToXyz(this Position3D position)
		{
			return new Autodesk.Revit.DB.XYZ(position.X.GetValueInFt().Value, position.Y.GetValueInFt().Value, position.Z.GetValueInFt().Value);
		}

		#endregion
	}
}
