using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Лист плана этажа с названием.
/// </summary>
/// <param name="Plan">План этажа.</param>
/// <param name="Name">Название листа.</param>
public sealed record PlanSheet(DbSpatialPlan Plan, string Name)
{
    /// <summary>
    /// Листы этажа.
    /// </summary>
    /// <param name="model">Проектная модель.</param>
    /// <param name="plans">Просмотр планов.</param>
    /// <param name="level">Этаж.</param>
    public static ImmutableArray<PlanSheet> AllOf(
        AsuProjectModel model, IProjectPlans plans, DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(level);
        // Plans whose paper name is unknown are dropped, so the result may be shorter than the
        // level's plan list, or empty.
        return model.Spatial.Plans.Of(level)
          .Select(plan => plans.PaperName(plan.PaperId) is { } name ? new PlanSheet(plan, name) : null)
          .OfType<PlanSheet>()
          .ToImmutableArray();
    }
}
