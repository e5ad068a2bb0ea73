/*
 * Updates the rooms for openings across a net and finds an opening kit's bottom floor contour.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Objects.Opening;

public interface IOpeningPositionResolverService
{
	void UpdateRoomsForOpening(IAcadNet net);

	IBuildingModelFloorContour GetBottomFloor(AcadOpeningKit openingKit);
}
