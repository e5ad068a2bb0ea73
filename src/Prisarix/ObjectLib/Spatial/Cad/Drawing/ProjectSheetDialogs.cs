/*
 * Runs the studio's add-new-plan and add-existing-plan commands and reports which paper ids
 * appeared. Added snapshots the paper list through the drawing service, executes the command, then
 * keeps ids absent from the snapshot. CreateSheet keeps only the first new id.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.CAE.Project.DwgDocument;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Создание и подключение листов проекта штатными командами студии. Новые листы
/// определяются сравнением состава листов до и после выполнения команды.
/// </summary>
[Prisarix.Utils.Component(typeof(IProjectSheetDialogs))]
public sealed class ProjectSheetDialogs : IProjectSheetDialogs
{
    private readonly ICaeApplication          _application;
    private readonly Func<IStudioCommandsRegister> _commands;
    private readonly IPlanDrawing             _drawing;

    /// <summary>Создает диалоги листов проекта.</summary>
    public ProjectSheetDialogs(
        ICaeApplication application,
        Func<IStudioCommandsRegister> commands,
        IPlanDrawing drawing)
    {
        Guard.ThrowIf.Argument.IsNull(application);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(drawing);
        _application = application;
        _commands    = commands;
        _drawing     = drawing;
    }

    /// <inheritdoc />
    public int? CreateSheet()
    {
        // When several papers appear, only the first in list order is returned.
        var added = Added(typeof(AddNewPlanCommand));
        return added.IsEmpty ? null : added[0];
    }

    /// <inheritdoc />
    public ImmutableArray<int> AttachSheets()
        => Added(typeof(AddExistingPlanCommand));

    // private //-------------------------------------------------------------------------

    private ImmutableArray<int> Added(Type commandType)
    {
        // With no current project or an unregistered command, nothing runs and the result is
        // empty.
        if (_application.CurProject is not { } project
            || _commands.Invoke().GetCommand(commandType) is not { } command)
            return ImmutableArray<int>.Empty;
        // The project becomes the active studio item before Enabled is read and the command runs;
        // a disabled command returns empty.
        _application.Studio.ActiveItem = project;
        if (!command.Enabled)
            return ImmutableArray<int>.Empty;
        // Ids present before the command are excluded, so a command that adds nothing returns
        // empty; new ids keep the order of the later list.
        var before = _drawing.Papers();
        command.Do();
        return _drawing.Papers()
                       .Where(paper => !before.Contains(paper))
                       .ToImmutableArray();
    }
}
