namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

using Prisarix.Studio.Solution;

/// <summary>
/// Сервис, проверяющий: существует ли документ с таким именем.
/// </summary>
internal interface IDocumentExistsService
{
	/// <summary>
	/// True when a document with this name is already present.
	/// </summary>
	bool Exists(string name);
}
