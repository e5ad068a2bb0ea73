namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

using Prisarix.Studio.Solution;

/// <summary>
/// Служит для получения информации из IProject.
/// </summary>
public interface IProjectDataService
{
	/// <summary>
	/// Gives the add-plan dialog access to the project documents, folder, plan extension and plan
	/// document type.
	/// </summary>
	IDocuments GetDocuments();
	string GetProjectDirectory();
	string GetPlanExtension();
	IProject GetActiveProject();
	IDocumentType GetPlanType();
}
