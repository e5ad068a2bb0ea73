/*
 * Reports whether the active project already holds a document whose displayed text equals the
 * given name, compared ordinally and ignoring case.
 */
using System.Linq;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Services;

/// <inheritdoc />
[Component]
internal sealed class DocumentExistsService : IDocumentExistsService
{
    /// <summary>
    /// Сервис получения данных проекта
    /// </summary>
    private readonly IProjectDataService _projectDataService;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="DocumentExistsService"/>
    /// </summary>
    public DocumentExistsService(
        IProjectDataService projectDataService)
    {
        Guard.ThrowIf.Argument.IsNull(projectDataService);

        _projectDataService = projectDataService;
    }

    /// <inheritdoc />
    public bool Exists(
        string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        // Cast throws if any item in the project's document collection is not an IDocument, so
        // every item is expected to be one.
        var documents = _projectDataService.GetDocuments().Cast<IDocument>();

        // Case is ignored, so "Plan1" and "PLAN1" count as the same name; an empty project yields
        // false.
        return documents.Any(doc => string.Equals(doc.Text, name, System.StringComparison.OrdinalIgnoreCase));
    }
}
