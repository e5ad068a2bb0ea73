/*
 * Gives a contour's height: the absolute floor height when the contour is a floor contour, and 0
 * for every other contour type rather than an error.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

/// <summary>
/// Выполняет обязанность по высотам контуров иерархии зданий.
/// </summary>
internal static class ContourHeightRules
{
    public static double GetHeight(ILocalCoordinateSystemContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        return contour is IBuildingModelFloorContour floorContour ? floorContour.FloorAbsolutHeight : 0;
    }
}
