/*
 * Exposes read-only inputs for a new plan: template, name and two double scales.
 */
namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

public interface IAddNewPlanModel
{
	string PlanTemplate { get; }
	string PlanName { get; }
	double AcadScale { get; }
	double PaperScale { get; }
}
