/*
 * Builds the context menu for a selection of tree rows by collecting entries from every command
 * set, ordering them by group and keeping only their items. Each click handler, including those in
 * nested submenus, is then wrapped so that it runs through the command runner. A read-only editor
 * or an empty selection gets an empty list, and the sets are not consulted.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

public sealed class CommandMenu
{
    private readonly ImmutableArray<ICommandSet> _sets;
    private readonly IMenuCommandRunner _runner;

    internal CommandMenu(ImmutableArray<ICommandSet> sets, IMenuCommandRunner runner)
    {
        Guard.ThrowIf.Argument.IsNull(runner);
        _sets = sets;
        _runner = runner;
    }

    /// <summary>
    /// Wraps the single row in a one-element array, so one row and a multi-row selection are
    /// handled by the same path.
    /// </summary>
    public List<ContextMenuCommandItem> Of(Prisarix.Studio.Tree.IItem row, bool isReadOnly)
    {
        Guard.ThrowIf.Argument.IsNull(row);
        return Of(ImmutableArray.Create(row), isReadOnly);
    }

    public List<ContextMenuCommandItem> Of(ImmutableArray<Prisarix.Studio.Tree.IItem> rows, bool isReadOnly)
    {
        // A new empty list is returned rather than a shared one, so a caller may add to it.
        if (isReadOnly || rows.IsEmpty)
        {
            return new List<ContextMenuCommandItem>();
        }

        // OrderBy is stable, so entries with equal Group keep the order of _sets and, within a
        // set, the order its MenuOf returned them.
        var menu = _sets
            .SelectMany(set => set.MenuOf(rows))
            .OrderBy(entry => entry.Group)
            .Select(entry => entry.Item)
            .ToList();
        menu.ForEach(RunAfterClick);
        return menu;
    }

    /// <summary>
    /// The original handler is captured in a local before ClickDelegate is reassigned. Without it,
    /// the lambda would read the new delegate and call itself. Items with no handler keep null, and
    /// the recursion reaches every nested CommandItems level.
    /// </summary>
    private void RunAfterClick(ContextMenuCommandItem item)
    {
        var click = item.ClickDelegate;
        if (click is not null)
        {
            item.ClickDelegate = args => _runner.Run(() => click(args));
        }

        item.CommandItems.ForEach(RunAfterClick);
    }
}
