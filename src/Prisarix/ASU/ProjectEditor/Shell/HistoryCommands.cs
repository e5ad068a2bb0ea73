/*
 * Wraps an optional project history in undo and redo commands and, after each step, rebuilds the
 * editor selection to show what moved. Both commands report that they cannot execute while no
 * history is given, and the public methods then do nothing. A move that changed no rows and was
 * not refused leaves the selection as it is. A refused move still rebuilds the selection and then
 * shows a warning.
 */
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Undo/Redo of the project history and their commands.
/// </summary>
public sealed class HistoryCommands
{
    private readonly ProjectHistory _history;
    private readonly IEditorDialogs _dialogs;
    private readonly IEditorSelection _selection;

    internal HistoryCommands(ProjectHistory history, IEditorDialogs dialogs, IEditorSelection selection)
    {
        Guard.ThrowIf.Argument.IsNull(dialogs);
        Guard.ThrowIf.Argument.IsNull(selection);
        _history = history;
        _dialogs = dialogs;
        _selection = selection;
        UndoCommand = new RelayCommand(_ => Undo(), _ => _history?.CanUndo == true);
        RedoCommand = new RelayCommand(_ => Redo(), _ => _history?.CanRedo == true);
    }

    public ICommand UndoCommand { get; }

    public ICommand RedoCommand { get; }

    public void Undo()
    {
        if (_history is not null)
            ShowMove(_history.Undo());
    }

    public void Redo()
    {
        if (_history is not null)
            ShowMove(_history.Redo());
    }

    private void ShowMove(HistoryMove move)
    {
        if (move.Rows.IsEmpty && !move.Refused)
            return;
        var selected = _selection.SelectedRows;
        // The keys are the currently selected rows, every row the move touched, and the branch
        // above the first selected row, so the touched rows stay visible.
        var keys = selected
            .Select(row => row.Key)
            .Concat(move.Rows.Select(row => (TreeRowKey)row));
        if (selected.FirstOrDefault() is { } anchor)
            keys = keys.Concat(_selection.RowsAbove(anchor));
        _selection.Rebuild(keys.ToImmutableArray());
        if (move.Refused)
            _dialogs.ShowWarning(EditorShellLocalizationDictionary.НеУдалосьОтменить.GetLocalizedString());
    }
}
