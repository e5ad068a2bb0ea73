/*
 * Builds tooltip strings, one from a plan name and one from IPlanDataProvider fields.
 */
namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

public interface IToolTipService
{
	string GetPlanNameTooltip(string planName);
	string GetCreatePlanButtonTooltip(IPlanDataProvider planData);
}
