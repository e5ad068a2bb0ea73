/*
 * Finds the wall of a contour nearest a position, or null when there is none.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module;

public interface INearestWallFinder
{
	NearestWall? Find(IAcadContour contour, Point3d position);
}
