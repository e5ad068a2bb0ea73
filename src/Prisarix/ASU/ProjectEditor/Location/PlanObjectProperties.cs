/*
 * Builds the properties object for an item on a plan from its spatial key. Of hands the key and
 * the model's spatial data to PlanContent.Visit, which calls back the visitor method for the
 * item's kind. Sheets, rooms and placed objects each get their own properties type.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Создаёт объект свойств объекта плана по его ключу.
/// </summary>
public sealed class PlanObjectProperties : IPlanKeyVisitor<object?>
{
    private readonly AsuProjectModel _model;
    private readonly IProjectPlans _plans;
    private readonly ISignChoice _signs;

    public PlanObjectProperties(AsuProjectModel model, IProjectPlans plans, ISignChoice signs)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(signs);
        _model = model;
        _plans = plans;
        _signs = signs;
    }

    /// <summary>
    /// The result can be null, for example when Place receives a placeable that is not an
    /// IAsuPlaceable.
    /// </summary>
    public object? Of(SpatialKey key) => PlanContent.Visit(_model.Spatial, key, this, null);

    object? IPlanKeyVisitor<object?>.Base(DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(plan);
        // An unknown paper name becomes an empty sheet name instead of dropping the plan, unlike
        // PlanSheet.AllOf, which skips such plans.
        return new PlanProperties(new PlanSheet(plan, _plans.PaperName(plan.PaperId) ?? string.Empty));
    }

    object? IPlanKeyVisitor<object?>.Room(DbSpatialRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(room);
        return new RoomProperties(_model, room);
    }

    object? IPlanKeyVisitor<object?>.Place(IPlaceable placeable, DbSpatialPlace place)
    {
        Guard.ThrowIf.Argument.IsNull(placeable);
        Guard.ThrowIf.Argument.IsNull(place);
        // Only IAsuPlaceable objects get properties here; any other placeable yields null.
        return placeable is IAsuPlaceable asu ? new PlaceProperties(_model.Spatial, asu, place, _signs) : null;
    }
}
