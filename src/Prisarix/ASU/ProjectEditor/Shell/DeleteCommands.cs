/*
 * Provides the editor's delete command in three forms, all backed by the one EditorCommand built
 * in the constructor: a context menu entry for given rows, an ICommand bound to the live
 * selection, and a bar button using that ICommand. DeleteSelected filters the selection to rows
 * that may be deleted and asks for confirmation. It then deletes the rows inside the project
 * history when one is present. On success it moves the selection to the first row's parent; on
 * refusal it warns and shows the refused row.
 */
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

public sealed class DeleteCommands : ICommandSet
{
    /// <summary>
    /// May be null; the deletion then runs directly, without Attempt.
    /// </summary>
    private readonly ProjectHistory? _history;
    private readonly IEditorDialogs _dialogs;
    private readonly IEditorSelection _selection;
    private readonly EditorCommand _delete;

    internal DeleteCommands(ProjectHistory? history, IEditorDialogs dialogs, IEditorSelection selection)
    {
        Guard.ThrowIf.Argument.IsNull(dialogs);
        Guard.ThrowIf.Argument.IsNull(selection);
        _history = history;
        _dialogs = dialogs;
        _selection = selection;

        _delete = new EditorCommand(
            new MenuLabel("_delete", EditorShellLocalizationDictionary.Удалить, EditorImages.Delete),
            CommandGroup.Delete,
            rows => !RowsToDelete(rows).IsEmpty,
            DeleteSelected);
        // The command's CanExecute runs RowsToDelete on the current selection each time it is
        // queried.
        DeleteCommand = _delete.On(selection);
        Bar = ImmutableArray.Create<object>(new CommandButton(new BarLabel(EditorShellLocalizationDictionary.Удалить, null, "DeleteIcon"), DeleteCommand));
    }

    public ImmutableArray<object> Bar { get; }

    public ICommand DeleteCommand { get; }

    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<Prisarix.Studio.Tree.IItem> rows)
        => EditorCommand.EntriesFor(rows, _delete);

    public void DeleteSelected()
    {
        var rows = RowsToDelete(_selection.SelectedItems);
        if (rows.IsEmpty || !_dialogs.Confirm(DeleteQuestionOf(rows)))
        {
            return;
        }

        // The parent is read from the first row before anything is deleted. After success, the
        // selection is rebuilt to that key, or emptied when the key has no value.
        var parent = rows[0].ParentKey;
        IDeletableRow? refused = null;
        // Deletes rows in order and stops at the first whose Delete returns false, because
        // FirstOrDefault stops there; that row goes to refused. Rows before it are already
        // deleted, and rows after it are not attempted.
        bool DeleteAll()
        {
            refused = rows.FirstOrDefault(row => !row.Delete());
            return refused is null;
        }

        // With a history, Attempt decides the outcome and receives DeleteAll to run; without one,
        // DeleteAll's own result is used.
        var done = _history?.Attempt(DeleteAll) ?? DeleteAll();

        if (done)
        {
            _selection.Rebuild(parent.HasValue ? ImmutableArray.Create(parent.Value) : ImmutableArray<TreeRowKey>.Empty);
            return;
        }

        // refused stays null if the deletion failed without any row refusing, and the warning then
        // names the first row.
        var row = refused ?? rows[0];
        _dialogs.ShowWarning(string.Format(LocalizationManagerExtension.GetLocalizedString(EditorShellLocalizationDictionary.НеУдалосьУдалить), row.Text));
        _selection.Show(row.Key);
    }

    /// <summary>
    /// Allows deletion only if every row is an IDeletableRow. One row needs CanDelete; several rows
    /// need CanDeleteWithOthers on all of them plus AskedAboutTogether; zero rows give false. For
    /// example, three selected rows of which two are deletable give lengths 2 and 3, so the result
    /// is empty.
    /// </summary>
    private static ImmutableArray<IDeletableRow> RowsToDelete(ImmutableArray<Prisarix.Studio.Tree.IItem> rows)
    {
        var deletable = rows.OfType<IDeletableRow>().ToImmutableArray();
        var allowed = deletable.Length == rows.Length && deletable.Length switch
        {
            1 => deletable[0].CanDelete,
            > 1 => deletable.All(row => row.CanDeleteWithOthers) && AskedAboutTogether(deletable),
            _ => false,
        };

        return allowed ? deletable : ImmutableArray<IDeletableRow>.Empty;
    }

    /// <summary>
    /// True when no row is an IGroupDeletableRow. Otherwise the first such row's AsksWith must
    /// accept every row, including itself.
    /// </summary>
    private static bool AskedAboutTogether(ImmutableArray<IDeletableRow> rows)
    {
        return rows.OfType<IGroupDeletableRow>().FirstOrDefault() is not { } group || rows.All(group.AsksWith);
    }

    /// <summary>
    /// One row supplies its own question. With several rows, a group row in first place builds the
    /// question. Otherwise the text is formatted with the list of row texts, choosing УдалитьЗаписи
    /// if any row DeletesContent and УдалитьПозиции if none does.
    /// </summary>
    private static string DeleteQuestionOf(ImmutableArray<IDeletableRow> rows)
    {
        if (rows.Length == 1)
        {
            return rows[0].DeleteQuestion;
        }

        if (rows[0] is IGroupDeletableRow first)
        {
            return first.DeleteQuestionWith(rows);
        }

        var key = rows.Any(row => row.DeletesContent)
            ? EditorShellLocalizationDictionary.УдалитьЗаписи
            : EditorShellLocalizationDictionary.УдалитьПозиции;
        return string.Format(LocalizationManagerExtension.GetLocalizedString(key), NameList.Of(rows.Select(row => row.Text).ToImmutableArray()));
    }
}
