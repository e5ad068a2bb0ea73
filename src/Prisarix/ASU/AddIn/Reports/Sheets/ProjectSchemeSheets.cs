using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Листы чертежей проекта с главным документом проекта.</summary>
[Component]
public sealed class ProjectSchemeSheets : IProjectSchemeSheets
{
    /// <summary>Открытый проект ядра.</summary>
    private readonly IEngProjectService _project;

    /// <summary>Коллекция листов чертежей проекта ядра.</summary>
    private readonly IProjectSheets _sheets;

    /// <summary>Модель открытого проекта.</summary>
    private readonly IAsuProjectModelService _models;

    /// <summary>Редактирование модели с сохранением.</summary>
    private readonly IProjectEditorWindowService _editor;

    /// <summary>Листы проекта ядра с открытием чертежа.</summary>
    /// <param name="project">Открытый проект ядра.</param>
    /// <param name="sheets">Коллекция листов чертежей проекта ядра.</param>
    /// <param name="models">Модель открытого проекта.</param>
    /// <param name="editor">Редактирование модели с сохранением.</param>
    public ProjectSchemeSheets(
        IEngProjectService project,
        IProjectSheets sheets,
        IAsuProjectModelService models,
        IProjectEditorWindowService editor)
    {
        ThrowIf.Argument.IsNull(project, nameof(project));
        ThrowIf.Argument.IsNull(sheets, nameof(sheets));
        ThrowIf.Argument.IsNull(models, nameof(models));
        ThrowIf.Argument.IsNull(editor, nameof(editor));

        _project = project;
        _sheets = sheets;
        _models = models;
        _editor = editor;
    }

    /// <inheritdoc/>
    public int? Open(SchemePartKey part, string name)
    {
        ThrowIf.Argument.IsNull(name, nameof(name));

        // With no open model there is nothing to bind to, so no sheet is created or shown.
        if (_models.Model() is not { } model)
        {
            return null;
        }

        // The paper list is read once, before any creation, so a sheet created below is not in it.
        var papers = ProjectPapers.Papers(_project);

        // A binding counts only while its paper still exists in the project; a stale binding falls
        // through and gets a new sheet.
        if (model.Schemes.Of(part) is { } bound && papers.Contains(bound.PaperId))
        {
            return Show(bound.PaperId) ? bound.PaperId : null;
        }

        var fileName = FileNameOf(name);

        // An existing sheet with the derived name that no scheme part holds is reused first; a new
        // one is created only after that.
        if ((FreePaperNamed(model, fileName) ?? _sheets.Create(FreeName(fileName))) is not { } paperId)
        {
            return null;
        }

        _editor.Write(target =>
        {
            // Stale bindings are pruned only when the project lists some papers, so an empty list
            // cannot wipe every binding.
            if (!papers.IsEmpty)
            {
                target.Schemes.RemoveGone(papers.Contains);
            }

            // The binding is written even when showing the sheet fails afterwards, and in that
            // case the method still returns null.
            target.Schemes.Bind(part, paperId);

            return true;
        });

        return Show(paperId) ? paperId : null;
    }

    /// <inheritdoc/>
    public bool Show(int paperId) => ProjectPapers.PathOf(_project, paperId) is { } path
                                     && CadWindowHelper.ShowPaper(_project, path) is ErrCode.Success;

    /// <summary>Имя файла чертежа из имени листа.</summary>
    /// <param name="name">Имя листа.</param>
    private static string FileNameOf(string name) => string
        .Join(' ', name.Split(Path.GetInvalidFileNameChars().Append(' ').ToArray(), StringSplitOptions.RemoveEmptyEntries))
        .TrimEnd('.');

    /// <summary>Уцелевший лист с именем.</summary>
    /// <param name="model">Модель проекта.</param>
    /// <param name="name">Имя файла чертежа.</param>
    private int? FreePaperNamed(AsuProjectModel model, string name)
    {
        // Candidates are checked in order, "name", "name (2)" and so on, until the first one that
        // is unbound, or the first name that has no sheet at all.
        for (int number = 1;; number++)
        {
            string candidate = Numbered(name, number);

            if (ProjectPapers.PaperNamed(_project, candidate) is { } paper
                && model.Schemes.OfPaper(paper) is null)
            {
                return paper;
            }

            // A missing number ends the search, so reuse never skips over a gap in the numbering.
            if (!_sheets.Has(candidate))
            {
                return null;
            }
        }
    }

    /// <summary>Свободное имя листа.</summary>
    /// <param name="name">Имя листа.</param>
    private string FreeName(string name)
    {
        int number = 1;

        // This picks the first unused number: if "name" and "name (2)" exist, the result is "name
        // (3)".
        while (_sheets.Has(Numbered(name, number)))
        {
            number++;
        }

        return Numbered(name, number);
    }

    /// <summary>Имя листа с выделенным номером.</summary>
    /// <param name="name">Имя листа.</param>
    /// <param name="number">Номер.</param>
    private static string Numbered(string name, int number) =>
        number is 1 ? name : $"{name} ({number.ToString(CultureInfo.InvariantCulture)})";
}
