/*
 * Prepares a building model object for a contour: a floor contour binds the object to that floor
 * through SetFloor, and any other contour leaves the object unchanged.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

/// <summary>
/// Выполняет обязанность по построению объектов модели иерархии зданий.
/// </summary>
internal static class ModelObjectRules
{
    public static void ConfigureObject(IBuildingModelObject modelObject, ILocalCoordinateSystemContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        if (contour is IBuildingModelFloorContour floorContour)
            modelObject.SetFloor(floorContour);
    }
}
