/*
 * Combines a menu label, a group, an applicability test over rows and an action into one command.
 * It can produce a context menu entry for given rows, or an ICommand whose availability follows
 * the live selection. Both forms call the same argument-free action, so the action must find its
 * own targets.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

public sealed class EditorCommand
{
    private readonly MenuLabel _label;
    private readonly CommandGroup _group;
    private readonly Func<ImmutableArray<Prisarix.Studio.Tree.IItem>, bool> _appliesTo;
    private readonly Action _run;

    public EditorCommand(MenuLabel label, CommandGroup group, Func<ImmutableArray<Prisarix.Studio.Tree.IItem>, bool> appliesTo, Action run)
    {
        Guard.ThrowIf.Argument.IsNull(label);
        Guard.ThrowIf.Argument.IsNull(appliesTo);
        Guard.ThrowIf.Argument.IsNull(run);
        _label = label;
        _group = group;
        _appliesTo = appliesTo;
        _run = run;
    }

    /// <summary>
    /// Commands whose test fails yield null and are dropped by OfType. The result keeps the order
    /// of the commands passed, minus those that do not apply.
    /// </summary>
    public static ImmutableArray<MenuEntry> EntriesFor(ImmutableArray<Prisarix.Studio.Tree.IItem> rows, params EditorCommand[] commands)
    {
        Guard.ThrowIf.Argument.IsNull(commands);
        return commands
            .Select(command => command.EntryFor(rows))
            .OfType<MenuEntry>()
            .ToImmutableArray();
    }

    public MenuEntry? EntryFor(ImmutableArray<Prisarix.Studio.Tree.IItem> rows)
    {
        // The test runs once, when the menu is built; the click ignores its argument and the rows.
        return _appliesTo(rows) ? new MenuEntry(_group, MenuItems.Item(_label.Name, _label.Text, _label.Image, _ => _run())) : null;
    }

    /// <summary>
    /// CanExecute re-reads selection.SelectedItems on every query, and the command parameter is
    /// ignored in both delegates.
    /// </summary>
    internal System.Windows.Input.ICommand On(IEditorSelection selection)
    {
        Guard.ThrowIf.Argument.IsNull(selection);
        return new RelayCommand(_ => _run(), _ => _appliesTo(selection.SelectedItems));
    }
}
