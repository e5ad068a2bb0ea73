/*
 * Answers IsContourBelongsToCurPaper with a bool for a selected building model contour.
 */
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Module.BuildingModel.IFaces;

public interface IBuildingModelRoomNumerator
{
	bool IsContourBelongsToCurPaper(IBuildingModelContour selectedContour);
}
