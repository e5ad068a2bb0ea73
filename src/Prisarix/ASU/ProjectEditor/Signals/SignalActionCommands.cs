using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio.Tree;
using static Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// The command that edits the functional features of a signal from the context menu of the tree; the command bar has
/// none.
/// </summary>
public sealed class SignalActionCommands : ICommandSet
{
    private readonly IEditorSelection _selection;
    private readonly Func<SignalRowFactory> _rows;
    private readonly EditorCommand _editActions;

    /// <summary>
    /// The commands over the selection of <paramref name="services"/>; <paramref name="rows"/> gives the factory of
    /// the signal rows of the current build of the trees.
    /// </summary>
    internal SignalActionCommands(CommandServices services, Func<SignalRowFactory> rows)
    {
        Guard.ThrowIf.Argument.IsNull(services);
        Guard.ThrowIf.Argument.IsNull(rows);

        _selection = services.Selection;
        _rows = rows;
        // The command is enabled only when the selection comes down to one signal.
        _editActions = new EditorCommand(
            new MenuLabel("_editActions", ФункциональныеПризнаки), CommandGroup.Connect,
            selected => SignalOf(selected) is not null, EditActions);
    }

    /// <inheritdoc/>
    public ImmutableArray<object> Bar => ImmutableArray<object>.Empty;

    /// <inheritdoc/>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows) =>
        EditorCommand.EntriesFor(rows, _editActions);

    /// <summary>Edits the functional features of the selected signal in the dialog and writes the ones chosen.</summary>
    public void EditActions()
    {
        // The check is repeated because the selection may have changed since the menu was built.
        if (SignalOf(_selection.SelectedItems) is not { } signal)
            return;
        var field = _rows().ActionFieldOf(signal);
        if (field.PickActions() is { } actions)
            field.Actions = new SignalActionChain(actions);
    }

    /// <summary>The one signal the selection comes down to; null for none or for several.</summary>
    private static DeviceConnection? SignalOf(ImmutableArray<IItem> rows)
    {
        var signals = rows.OfType<ISignalRow>().SelectMany(row => row.Signals).Distinct().Take(2).ToList();
        return rows.Length == 1 && signals.Count == 1 ? signals[0] : null;
    }
}
