using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Вопрос о выборке листа плана уровня.
/// </summary>
public sealed class PlanQuestion
{
    /// <summary>
    /// Создаёт вопрос.
    /// </summary>
    /// <param name="plans">Листы с форматом.</param>
    public PlanQuestion(ImmutableArray<(int PaperId, string Text)> plans)
    {
        // Items become records so the list box can compare and bind the picked option by value.
        this.Plans = plans.Select(plan => new PlanOption(plan.PaperId, plan.Text)).ToImmutableArray();
        // The first sheet is preselected; with no sheets, Picked is null and the dialog cannot be
        // confirmed.
        this.Picked = this.Plans.FirstOrDefault();
    }

    /// <summary>
    /// Листы.
    /// </summary>
    public ImmutableArray<PlanOption> Plans { get; }

    /// <summary>
    /// Выбранный лист.
    /// </summary>
    public PlanOption? Picked { get; set; }
}
