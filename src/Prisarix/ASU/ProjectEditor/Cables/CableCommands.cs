using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Studio.Tree;
using static Prisarix.ASU.ProjectEditor.Shell.MenuLabel;

namespace Prisarix.ASU.ProjectEditor.Cables;

/// <summary>
/// Команды кабельных линий: выбор кабеля из базы для выделенных линий и показ
/// проложенного пути трассы на плане.
/// </summary>
public sealed class CableCommands : ICommandSet
{
    private readonly AsuProjectModel _model;
    private readonly ICableDialogs _dialogs;
    private readonly IEditorSelection _selection;
    private readonly IProjectCables _cables;
    private readonly CableQuestion _question;
    private readonly EditorCommand _pickCable;
    private readonly EditorCommand _showRoute;

    internal CableCommands(CommandServices services, ICableDialogs dialogs, IProjectCables cables)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(dialogs);
        ArgumentNullException.ThrowIfNull(cables);
        _model = services.Model;
        _dialogs = dialogs;
        _selection = services.Selection;
        _cables = cables;
        _question = new CableQuestion(_model, dialogs);
        _pickCable = new(
            new MenuLabel(nameof(_pickCable), AsuProjectEditorLocalizationDictionary.ВыбратьКабельИзБазы, null),
            CommandGroup.Connect,
            rows => !CableLinesOf(rows).IsEmpty,
            PickCable);
        _showRoute = new(
            new MenuLabel(nameof(_showRoute), AsuProjectEditorLocalizationDictionary.ПоказатьПутьНаПлане, null),
            CommandGroup.Connect,
            rows => RouteOf(rows) is not null,
            ShowRoute);
        PickCableCommand = _pickCable.On(_selection);
        ShowRouteCommand = _showRoute.On(_selection);
    }

    /// <summary>Команды панели не держат.</summary>
    public ImmutableArray<object> Bar => ImmutableArray<object>.Empty;

    /// <summary>Связанная с выделением команда «Выбрать кабель из базы».</summary>
    public ICommand PickCableCommand { get; }

    /// <summary>Связанная с выделением команда «Показать путь на плане».</summary>
    public ICommand ShowRouteCommand { get; }

    /// <summary>Пункты контекстного меню для строк.</summary>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows)
        => EditorCommand.EntriesFor(rows, _pickCable, _showRoute);

    /// <summary>
    /// Линии выделения, если все строки — строки линий, существующих в текущей модели;
    /// иначе пусто (команда недоступна).
    /// </summary>
    private ImmutableArray<CableLineKey> CableLinesOf(ImmutableArray<IItem> rows)
    {
        // Any row that is not a line row turns into null, and a single null blocks the whole
        // command, so a mixed selection picks no cable.
        var keys = rows.Select(row => (row as ICableLineRow)?.CableLine).ToImmutableArray();
        if (keys.IsEmpty || keys.Contains(null))
            return ImmutableArray<CableLineKey>.Empty;
        // Rows may outlive the model after an edit; keys missing from the current lines disable
        // the command instead of writing to lines that are gone.
        var current = _model.Cables.Lines().Select(line => line.Key).ToHashSet();
        var lines = ImmutableArray.ToImmutableArray(keys.OfType<CableLineKey>());
        return lines.All(current.Contains) ? lines : ImmutableArray<CableLineKey>.Empty;
    }

    /// <summary>Диалог выбора кабеля и запись его на выбранные линии.</summary>
    public void PickCable()
    {
        // Availability is checked again here because the command can run after the selection or
        // the model has changed.
        var lines = CableLinesOf(_selection.SelectedItems);
        if (lines.IsEmpty)
            return;
        // The selection is rebuilt only when a cable was chosen and the model reports a change; a
        // cancelled dialog leaves rows as they are.
        if (_dialogs.PickCable() is { } wire && _model.Cables.SetCable(lines, wire))
            RebuildSelected();
    }

    /// <summary>Ключ трассы единственной выделенной строки, если у неё проложен путь — иначе пусто.</summary>
    private CableSpanKey? RouteOf(ImmutableArray<IItem> rows) =>
        rows.Length == 1 && rows[0] is ICableLineRow { CableSpan: { } span }
            && _cables.Routes?.Of(span) is { State: SpanRouteState.Routed }
            ? span : null;

    /// <summary>Показ проложенного пути на плане («Показать путь на плане»).</summary>
    public void ShowRoute()
    {
        // The route state is checked again at run time, because the route could have been removed
        // after the menu was built.
        if (RouteOf(_selection.SelectedItems) is { } span)
            _cables.ShowRoute(span);
    }

    /// <summary>
    /// Правка модели, затрагивающая кабели, — через вопрос <see cref="CableQuestion"/>;
    /// если правка выполнена, выделение перестраивается.
    /// </summary>
    internal void AskCablesOf(Action edit)
    {
        ArgumentNullException.ThrowIfNull(edit);
        // The selection is rebuilt only when the edit was carried out, so a declined question
        // leaves the rows untouched.
        if (_question.AskOf(edit))
            RebuildSelected();
    }

    /// <summary>Перестройка выделения по ключам строк, которые в нём уже были.</summary>
    private void RebuildSelected() => _selection.Rebuild(
        ImmutableArray.ToImmutableArray(_selection.SelectedRows.Select(row => row.Key)));
}
