/*
 * Gives a view model's area contour as an IAcadContour.
 */
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;

public interface IBimAreaContourViewModel
{
	IAcadContour AreaContour { get; }
}
