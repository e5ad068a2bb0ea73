/*
 * Declares a geometry-change hook for contours, and an extension that also defines a room's
 * rectangle zone automatically.
 */
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.RoomsAndFloors;

public interface IContourChangeGeometry
{
	void ContourChangeGeometry(IAcadContour contour);
}

public interface IContourDefineRectZone : IContourChangeGeometry
{
	void AutoDefineRectZoneForRoom(IRoomContour contour);
}
