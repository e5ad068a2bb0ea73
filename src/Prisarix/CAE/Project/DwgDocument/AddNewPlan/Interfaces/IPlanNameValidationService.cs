/*
 * Declares two plan-name checks: one returns a PlanNameValidationStatus member, the other only a
 * yes-or-no answer.
 */
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Enums;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

/// <summary>
/// Проверяет валидность имени плана.
/// </summary>
public interface IPlanNameValidationService
{
	PlanNameValidationStatus GetPlanValidStatus(string planName);
	bool IsPlanNameValid(string planName);
}
