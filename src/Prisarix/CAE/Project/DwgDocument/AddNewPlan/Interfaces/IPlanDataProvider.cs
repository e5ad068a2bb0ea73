namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

/// <summary>
/// Служит для получения данных плана для вывода в тултип.
/// </summary>
public interface IPlanDataProvider
{
	/// <summary>
	/// Values are strings because they are shown as text in the tooltip.
	/// </summary>
	string PlanName { get; }
	string PlanTemplate { get; }
	string AcadScale { get; }
	string PaperScale { get; }
}
