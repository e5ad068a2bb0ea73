/*
 * Checks a template path for plan creation. An empty path is accepted and means no template file
 * is chosen. Any other path must resolve, exist according to the file service, and have the ".dwt"
 * extension in any letter case.
 */
using Prisarix.Platform.Application;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Extensions;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Services;

/// <inheritdoc cref="ITemplateValidationService"/>
[Component]
internal sealed class TemplateValidationService : ITemplateValidationService
{
    /// <summary>
    /// Сервис работы с файлами
    /// </summary>
    private readonly IFileService _fileService;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="TemplateValidationService"/>
    /// </summary>
    public TemplateValidationService(
        IFileService fileService)
    {
        Guard.ThrowIf.Argument.IsNull(fileService);

        _fileService = fileService;
    }

    /// <inheritdoc />
    public bool IsTemplateValid(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        if (path.IsEmpty())
        {
            // Blank means no template, so the file checks below are skipped.
            return true;
        }

        try
        {
            // This resolves the path only to catch over-long or malformed paths; other exceptions
            // propagate.
            Path.GetFullPath(path);
        }
        catch (PathTooLongException)
        {
            return false;
        }
        catch (ArgumentException)
        {
            return false;
        }

        if (_fileService.Exists(path))
        {
            // "a.DWT" passes, but an existing "a.dwg" fails.
            return Path.GetExtension(path).Equals(".dwt", StringComparison.OrdinalIgnoreCase);
        }

        return false;
    }
}
