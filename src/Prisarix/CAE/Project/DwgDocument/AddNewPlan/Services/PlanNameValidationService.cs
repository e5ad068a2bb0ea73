/*
 * Classifies a proposed plan name into one status by running checks in a fixed order: blank,
 * invalid file-name characters, path too long, file already on disk, and document already in the
 * project. The first failing check decides the result. IsPlanNameValid is true only when every
 * check passes and the status is None.
 */
using Prisarix.Platform.Application;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Enums;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using static Prisarix.OS;
using Prisarix.Utils;
using System.IO;
using System.Linq;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Services;

/// <inheritdoc />
[Component]
internal sealed class PlanNameValidationService : IPlanNameValidationService
{
    /// <summary>
    /// Сервис работы с файлами
    /// </summary>
    private readonly IFileService _fileService;

    /// <summary>
    /// Сервис проверки наличия документа с таким именем
    /// </summary>
    private readonly IDocumentExistsService _documentService;

    /// <summary>
    /// Сервис получения данных проекта
    /// </summary>
    private readonly IProjectDataService _projectDataService;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="PlanNameValidationService"/>
    /// </summary>
    public PlanNameValidationService(
        IFileService fileService,
        IDocumentExistsService documentService,
        IProjectDataService projectDataService)
    {
        Guard.ThrowIf.Argument.IsNull(projectDataService);
        Guard.ThrowIf.Argument.IsNull(documentService);
        Guard.ThrowIf.Argument.IsNull(fileService);

        _fileService = fileService;
        _documentService = documentService;
        _projectDataService = projectDataService;
    }

    /// <inheritdoc />
    public bool IsPlanNameValid(string planName)
    {
        Guard.ThrowIf.Argument.IsNull(planName);

        // Validity is defined entirely by the status method, so the tooltip text and this flag can
        // never disagree.
        return GetPlanValidStatus(planName) == PlanNameValidationStatus.None;
    }

    /// <inheritdoc />
    public PlanNameValidationStatus GetPlanValidStatus(
        string planName)
    {
        Guard.ThrowIf.Argument.IsNull(planName);

        // The directory and extension are read before the blank check, so their guards can throw
        // even for an empty name.
        var projectDirectory = _projectDataService.GetProjectDirectory();
        var planExtension = _projectDataService.GetPlanExtension();

        if (string.IsNullOrWhiteSpace(planName))
        {
            return PlanNameValidationStatus.Empty;
        }

        // Any character from Path.GetInvalidFileNameChars fails the name; for example, "a/b" gives
        // InvalidCharacters, so separators never reach the combined path.
        if (!Path.GetInvalidFileNameChars().All(c => planName.All(p => p != c)))
        {
            return PlanNameValidationStatus.InvalidCharacters;
        }

        var path = PathCombiner.Combine(projectDirectory, $"{planName}.{planExtension}");
        Guard.ThrowIf.Variable.IsNull(path);

        try
        {
            // The result is discarded; the call exists only to surface PathTooLongException, and
            // any other exception it raises propagates to the caller.
            Path.GetFullPath(path);
        }
        catch (PathTooLongException)
        {
            return PlanNameValidationStatus.FileNameIsTooLarge;
        }

        // Checked with the combined path with its extension.
        if (_fileService.Exists(path))
        {
            return PlanNameValidationStatus.FileExists;
        }

        // Unlike the file check, this uses the bare name without the extension, matched against
        // document texts ignoring case.
        if (_documentService.Exists(planName))
        {
            return PlanNameValidationStatus.DocumentExists;
        }

        return PlanNameValidationStatus.None;
    }
}
