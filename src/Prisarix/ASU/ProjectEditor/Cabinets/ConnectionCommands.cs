/*
 * Builds the connect and disconnect commands for the cabinet tree's toolbar and context menu, and
 * carries out drops of rows onto another row. A row is offered as a connect target in two cases:
 * the dragged rows' signals can move into it, or every link source among them can be linked to its
 * end. When a single row can be linked by more than one slot pair, the target gets a submenu of
 * pairs instead. Every connect goes through the cable commands' AskCablesOf and then either links
 * ends in the device network or moves signals. After a change, the selection is rebuilt or the
 * affected row is shown.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Команды подключения строк шкафа к сигналам и устройствам и их разъединения;
/// выводит их на панель и в контекстное меню.
/// </summary>
public sealed class ConnectionCommands : ICommandSet
{
    private readonly AsuProjectModel _model;
    private readonly ICabinetDialogs _dialogs;
    private readonly IEditorSelection _selection;
    private readonly Func<CabinetTree> _shown;
    private readonly CableCommands _cables;

    /// <summary>
    /// Kept as a field so that MenuOf builds its context-menu entries from the same command that
    /// DisconnectCommand binds to the selection.
    /// </summary>
    private readonly EditorCommand _disconnect;

    internal ConnectionCommands(CabinetCommandServices services, Func<CabinetTree> shown)
    {
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Guard.ThrowIf.Argument.IsNull(shown);

        _model = services.Commands.Model;
        _dialogs = services.Dialogs;
        _selection = services.Commands.Selection;
        _shown = shown;
        _cables = services.Cables;

        // Enabled only for a non-empty selection in which every row allows disconnecting, so a
        // mixed selection disables it.
        _disconnect = new(
            new MenuLabel("_disconnect", AsuDbLocalizationDictionary.Разъединить, CabinetImages.Disconnect),
            CommandGroup.Connect,
            rows => rows.IsEmpty is false && rows.All(row => row is IDisconnectableRow {CanDisconnect: true}),
            Disconnect);

        DisconnectCommand = _disconnect.On(_selection);

        Connect = new(
            new BarLabel(AsuProjectEditorLocalizationDictionary.ПодключитьК,
                AsuProjectEditorLocalizationDictionary.ПодключитьСигналыИлиУстройства,
                "ConnectIcon"),
            () => ConnectTargetsOf(_selection.SelectedItems),
            new RelayCommand(picked =>
                {
                    // A pair picked from a submenu links exactly its two ends. A picked target
                    // acts on the whole current selection.
                    if (picked is ConnectPair pair)
                    {
                        ConnectBy(pair);

                        return;
                    }

                    if (picked is not ConnectTarget target)
                    {
                        return;
                    }

                    ConnectTo(_selection.SelectedItems, target);
                },
                static picked => picked is ConnectTarget or ConnectPair));

        Bar =
        [
            Connect,
            new CommandButton(
                new BarLabel(AsuDbLocalizationDictionary.Разъединить,
                    AsuProjectEditorLocalizationDictionary.ВернутьСигналыИлиУдалитьСвязь,
                    "DisconnectIcon"),
                DisconnectCommand),
        ];
    }

    public ImmutableArray<object> Bar { get; }

    public ConnectDropDown Connect { get; }

    public ICommand DisconnectCommand { get; }

    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows)
    {
        // The connect dropdown goes first when there is at least one target; otherwise the menu
        // holds only the disconnect entries.
        var entries = EditorCommand.EntriesFor(rows, _disconnect);
        var targets = ConnectTargetsOf(rows);

        return targets.IsEmpty
            ? entries
            : entries.Insert(0, ConnectEntry(rows, targets));
    }

    /// <summary>
    /// Строки показанного дерева, к которым можно подключить отмеченные строки:
    /// принять их сигналы или связать с ними.
    /// </summary>
    public ImmutableArray<ConnectTarget> ConnectTargetsOf(ImmutableArray<IItem> rows)
    {
        var shown = _shown();

        // Targets are offered only when the first selected row belongs to one of the shown tree's
        // roots; the roots of the other rows are not checked.
        if (rows.IsEmpty || !shown.Roots.Contains(rows[0].Root()))
        {
            return [];
        }

        var sources = LinkSources(rows);

        // For example, two dragged link-end rows without signals offer a target whose end both can
        // link to. A pairs submenu is added only for a single dragged row whose network yields two
        // or more pairs, because a single pair needs no choice.
        return [..
            shown.Targets
                 .Where(target => target.Takes(SignalsDroppedOn(target.Row, rows))
                     || target.End is { } end && LinkWith(sources, end))
                 .Select(target => target.End is { } end && PairsOf(rows, end) is {Length : > 1} pairs
                     ? target.WithPairs(pairs)
                     : target)];
    }

    private void ConnectTo(ImmutableArray<IItem> rows, ConnectTarget target)
    {
        // The drop is passed to AskCablesOf as a callback, so the cable commands decide whether
        // and when it runs.
        _cables.AskCablesOf(() => DropOn(rows, target.Row));
    }

    private void ConnectBy(ConnectPair pair)
    {
        _cables.AskCablesOf(() => Link([pair.From], pair.To));
    }

    /// <summary>
    /// Разъединить выделенные строки, если каждая из них это допускает.
    /// </summary>
    public void Disconnect()
    {
        var rows = _selection.SelectedRows;

        // Repeats the command's enabling rule because Disconnect is public and can be called
        // directly.
        if (rows.IsEmpty || rows.Any(static row => row is not IDisconnectableRow {CanDisconnect: true}))
        {
            return;
        }

        // The rows above the first selected row are captured before disconnecting, because
        // disconnected rows may vanish; they anchor the rebuilt selection.
        var above = _selection.RowsAbove(rows[0]);

        // row.Disconnect() comes before the || operator so that every row is disconnected even
        // after an earlier row has reported a change.
        var changed = rows
           .OfType<IDisconnectableRow>()
           .Aggregate(false, static (done, row) => row.Disconnect() || done);

        if (changed)
        {
            _selection.Rebuild(above);
        }
    }

    internal bool CanDropOn(ImmutableArray<IItem> rows, IItem target)
    {
        // Linking is tried first, but either a possible link or a non-empty signal preview is
        // enough to accept the drop.
        if (target is ILinkEndRow {LinkEnd: {} end}
         && LinkWith(LinkSources(rows), end))
        {
            return true;
        }

        return target is ISignalTargetRow {SignalTarget: {} signalTarget}
            && signalTarget.Preview(SignalsDroppedOn(target, rows)).IsEmpty is false;
    }

    internal void DropOn(ImmutableArray<IItem> rows, IItem target)
    {
        if (target is ILinkEndRow {LinkEnd: {} end})
        {
            // When there are several slot pairs, the user picks one from a menu and the drop stops
            // here: nothing is linked and no signals move until the chosen pair calls ConnectBy.
            var pairs = PairsOf(rows, end);

            if (pairs.Length > 1)
            {
                _dialogs.ShowMenu(PairItems(pairs));

                return;
            }

            // After linking, control falls through, so a row that is also a signal target still
            // receives the dropped signals.
            Link(LinkSources(rows), end);
        }

        if (target is not ISignalTargetRow {SignalTarget: {} targetValue} holder)
        {
            return;
        }

        var transfer = targetValue.Take(SignalsDroppedOn(target, rows));

        if (transfer.Moved > 0)
        {
            // The target row is shown only when at least one signal moved, but a warning is still
            // checked even when nothing moved.
            _selection.Show(holder.Key);
        }

        var warning = transfer.Warning(targetValue.Title);

        if (string.IsNullOrEmpty(warning) is false)
        {
            _dialogs.ShowWarning(warning);
        }
    }

    private MenuEntry ConnectEntry(ImmutableArray<IItem> rows, ImmutableArray<ConnectTarget> targets)
    {
        var menu = MenuItems.DropDown("_connectTo",
            AsuProjectEditorLocalizationDictionary.ПодключитьК, CabinetImages.Connect);

        // Targets are grouped by the tuple of cabinet title and image, so each cabinet gets one
        // submenu; cabinets with equal title and image share a submenu.
        foreach (var cabinet in targets.GroupBy(static target => (target.Cabinet, target.CabinetImage)))
        {
            var group = MenuItems.DropDown("_connectToCabinet",
                MenuItems.Verbatim(cabinet.Key.Cabinet), cabinet.Key.CabinetImage);

            ((ContextMenuCommandCollection)group).CommandItems.AddRange(
                cabinet.Select(target => TargetItem(rows, target)));

            ((ContextMenuCommandCollection)menu).CommandItems.Add(group);
        }

        return new(CommandGroup.Connect, menu);
    }

    private ContextMenuCommandItem TargetItem(ImmutableArray<IItem> rows, ConnectTarget target)
    {
        // Without pairs the item connects at once; with pairs it becomes a submenu, and only its
        // pair items act.
        if (target.Pairs.IsEmpty)
        {
            return MenuItems.Item("_connectToTarget",
                MenuItems.Verbatim(target.Text), target.Image,
                _ => ConnectTo(rows, target));
        }

        var menu = MenuItems.DropDown("_connectToTarget",
            MenuItems.Verbatim(target.Text), target.Image);

        ((ContextMenuCommandCollection)menu).CommandItems.AddRange(PairItems(target.Pairs));

        return menu;
    }

    private ImmutableArray<ContextMenuCommandItem> PairItems(ImmutableArray<ConnectPair> pairs)
    {
        return
        [..
            pairs.Select(pair => MenuItems.Item("_connectByPair",
                MenuItems.Verbatim(pair.Text), null,
                _ => ConnectBy(pair)))];
    }

    /// <summary>
    /// Пары слотов, по которым единственная отмеченная строка может быть
    /// связана с концом связи.
    /// </summary>
    private ImmutableArray<ConnectPair> PairsOf(ImmutableArray<IItem> rows, LinkEnd end)
    {
        // Needs exactly one selected row that is itself a link source; a row carrying signals to
        // move is not a source, so it yields no pairs.
        if (rows.Length != 1 || LinkSources(rows) is not [var source])
        {
            return [];
        }

        var network = _model.DeviceLinks.Network;

        return [..
            network.Pairs(source, end).Select(ends => ConnectPair.Of(network, ends))];
    }

    /// <summary>
    /// Links each source to the end in turn; a source for which the model returns no link is
    /// skipped without notice.
    /// </summary>
    private void Link(ImmutableArray<LinkEnd> sources, LinkEnd end)
    {
        var holders = ImmutableArray.CreateBuilder<TreeRowKey>();

        foreach (var source in sources)
        {
            if (_model.DeviceLinks.Link(source, end) is { } link)
            {
                // Collects the row key of each new link under the end's device; these keys become
                // the new selection.
                holders.Add(LinkRowKeys.Of(link, end.Device));
            }
        }

        if (holders.Count > 0)
        {
            _selection.Rebuild(holders.ToImmutable());
        }
    }

    private bool LinkWith(ImmutableArray<LinkEnd> sources, LinkEnd end)
    {
        // The IsEmpty check is needed because All returns true for an empty list.
        return sources.IsEmpty is false && sources.All(source => _model.DeviceLinks.CanLink(source, end));
    }

    private static ImmutableArray<LinkEnd> LinkSources(ImmutableArray<IItem> rows)
    {
        var ends = ImmutableArray.CreateBuilder<LinkEnd>();

        foreach (var row in rows)
        {
            // A row counts as a link source only if it has a link end and no signals to move; rows
            // with signals are treated as signal drops instead.
            if (row is ILinkEndRow {LinkEnd: {} end}
                and not ISignalRow {SignalsToMove.IsEmpty: false})
            {
                ends.Add(end);
            }
        }

        return ends.ToImmutable();
    }

    private static ImmutableArray<DeviceConnection> SignalsDroppedOn(IItem target, ImmutableArray<IItem> dragged)
    {
        // Excludes dragged rows that are the target or contain it, so a row never drops its
        // signals onto itself or into one of its own descendants.
        return
        [
            .. dragged
              .Where(item => Holds(item, target) is false)
              .OfType<ISignalRow>()
              .SelectMany(static item => item.SignalsToMove),
        ];
    }

    private static bool Holds(IItem row, IItem other)
    {
        // Compares by reference, then searches composite children depth-first.
        if (ReferenceEquals(row, other))
        {
            return true;
        }

        return row is IItemComposite composite
         && composite.Children.Any(child => Holds(child, other));
    }
}
