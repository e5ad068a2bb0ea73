/*
 * Walks an area object's parent contours in the order the enumeration yields them and returns the
 * first one carrying a sound pressure level extension, or null if none does.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.OPS.OpsContours
{
	public static class AreaObjectAcousticsExtensions
	{
		public static IAreaContour? FindContourWithAcoustics(this IAreaObject areaObject)
		{
			foreach (IAreaContour contour in areaObject.GetAllParentContours<IAreaContour>())
			{
				if (contour.TryGetExtension(out IOpsSoundPressureLevelExtension _))
				{
					return contour;
				}
			}

			return null;
		}
	}
}
