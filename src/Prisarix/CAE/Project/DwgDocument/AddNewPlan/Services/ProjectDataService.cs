/*
 * Reads plan-related data from the CAE application's studio: the document type registered for
 * Plan, its first file extension, the active project, its documents, and the folder of its project
 * file. Each accessor throws through its guards instead of returning null. The project-based
 * accessors look up the active project again on every call, so they follow whichever project is
 * active at that moment.
 */
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Extensions;
using Prisarix.Studio.Core;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Services;

/// <inheritdoc />
[Component]
internal sealed class ProjectDataService : IProjectDataService
{
    /// <summary>
    /// Оснвое приложение CAE
    /// </summary>
    private readonly ICaeApplication _application;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="ProjectDataService"/>
    /// </summary>
    public ProjectDataService(
        ICaeApplication application)
    {
        Guard.ThrowIf.Argument.IsNull(application);

        _application = application;
    }

    /// <inheritdoc />
    public IDocumentType GetPlanType()
    {
        // The null-conditional chain yields null when Studio or DocTypes is missing, and the guard
        // then throws.
        var planType = _application.Studio?.DocTypes?[typeof (Plan)];
        Guard.ThrowIf.Variable.IsNull(planType);

        return planType;
    }

    /// <inheritdoc />
    public string GetPlanExtension()
    {
        var fileExtensions = GetPlanType().FileExt;
        Guard.ThrowIf.Variable.IsNull(fileExtensions);

        // An empty extension list throws ArgumentException rather than letting the indexer below
        // fail.
        if (fileExtensions.IsEmpty())
        {
            throw new ArgumentException("No one plan extensions are available");
        }

        // Only the first registered extension is used for new plan files.
        var fileExtension = fileExtensions[0];
        Guard.ThrowIf.Variable.IsNull(fileExtension);

        return fileExtension;
    }

    /// <inheritdoc />
    public IDocuments GetDocuments()
    {
        var documents = GetActiveProject().Documents;
        Guard.ThrowIf.Variable.IsNull(documents);

        return documents;
    }

    /// <inheritdoc />
    public string GetProjectDirectory()
    {
        var projectPath = GetActiveProject().Path;
        Guard.ThrowIf.Variable.IsNull(projectPath);

        // For example, "C:\Proj\My.prj" gives "C:\Proj"; a root path gives null, which the guard
        // rejects.
        var directory = Path.GetDirectoryName(projectPath);
        Guard.ThrowIf.Variable.IsNull(directory);

        return directory;
    }

    /// <inheritdoc />
    public IProject GetActiveProject()
    {
        var activeProject = _application.Studio?.ActiveProject;
        Guard.ThrowIf.Variable.IsNull(activeProject);

        return activeProject;
    }
}
