/*
 * Checks whether a sheet name is taken and creates a new plan sheet in the current project. Has
 * compares the name case-insensitively with document captions and also tests for a file of that
 * name beside the project file. Create diffs the drawing's paper list around CreatePlan to find
 * the new id.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Состав листов проекта: проверка занятости имени листа и создание нового листа плана.
/// </summary>
[Prisarix.Utils.Component(typeof(IProjectSheets))]
public sealed class ProjectSheets : IProjectSheets
{
    private readonly ICaeApplication _application;
    private readonly IPlanDrawing    _drawing;

    /// <summary>Создает состав листов проекта.</summary>
    public ProjectSheets(ICaeApplication application, IPlanDrawing drawing)
    {
        Guard.ThrowIf.Argument.IsNull(application);
        Guard.ThrowIf.Argument.IsNull(drawing);
        _application = application;
        _drawing     = drawing;
    }

    /// <inheritdoc />
    public bool Has(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        if (_application.CurProject is not { } project)
            return false;
        // A name counts as taken through either a project document's text or a file on disk, so a
        // leftover file blocks the name too.
        return project.Documents.Cast<IDocument>().Any(
                   document => string.Equals(document.Text, name,
                                             StringComparison.OrdinalIgnoreCase))
               || File.Exists(PathOf(project, name));
    }

    /// <inheritdoc />
    public int? Create(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        if (_application.CurProject is not { } project)
            return null;
        // An empty diff gives null; with several new papers the first is returned.
        var before = _drawing.Papers();
        CaeProjectItemManager.CreatePlan(project, name);
        var added = _drawing.Papers()
                            .Where(paper => !before.Contains(paper))
                            .ToImmutableArray();
        return added.IsEmpty ? null : added[0];
    }

    private string PathOf(IProject project, string name)
    {
        // The extension is the first FileExt of the Plan doc type; if the type or extension is
        // missing, ext is null and the name ends in a bare dot, e.g. "A1.". A project path with no
        // directory gives just the file name.
        var ext = _application.Studio.DocTypes[typeof(Plan)]?.FileExt.FirstOrDefault();
        return Path.Combine(Path.GetDirectoryName(project.Path) ?? string.Empty,
                            name + "." + ext);
    }
}
