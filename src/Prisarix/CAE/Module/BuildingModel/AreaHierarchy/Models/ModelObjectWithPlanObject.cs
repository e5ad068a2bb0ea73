using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Пара объектов контура и объекта модели.
/// </summary>
/// <remarks>
/// <see cref="PlanObject"/> — объект внутриграфической (контур),
/// а <see cref="ModelObject"/> — его формализованный прототип (<see cref="IBuildingModelFloorContour"/>,
/// <see cref="IBuildingModelZoneContour"/> или <see cref="IBuildingModelTerritoryContour"/>).
/// </remarks>
/// <param name="PlanObject"> Объект внутриграфической (контур). </param>
/// <param name="ModelObject"> Формализованный прототип (<see cref="IBuildingModelFloorContour"/>,<see cref="IBuildingModelZoneContour"/> или <see cref="IBuildingModelTerritoryContour"/>). </param>
public readonly record struct ModelObjectWithPlanObject
{
    /// <summary>
    /// Both parts are required; a null plan object or model object throws before any field is set.
    /// </summary>
    public ModelObjectWithPlanObject(IAcadObject planObject, IBuildingModelObject modelObject)
    {
        Guard.ThrowIf.Argument.IsNull(planObject);
        Guard.ThrowIf.Argument.IsNull(modelObject);

        // The plan object is the contour on the drawing, and the model object is the prototype it
        // represents.
        PlanObject = planObject;
        ModelObject = modelObject;
    }

    public IAcadObject PlanObject { get; }

    public IBuildingModelObject ModelObject { get; }
}
