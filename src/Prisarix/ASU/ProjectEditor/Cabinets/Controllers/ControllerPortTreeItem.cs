using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Разъём прибора в дереве кабинета. В подписи - модули и связи, стоящие на нём, а в одноместном
/// разъёме с одним сигналом - ещё и этот сигнал со своей строкой.
/// Встаёт на разъём и на линию, что через него идёт, а с сигналом - ещё и на его пролёт кабеля.
/// </summary>
public sealed class ControllerPortTreeItem : ItemComposite, ISignalRow, ISignalTargetRow, ILinkEndRow, ICableLineRow,
    IDisconnectableRow, IArrangedRow
{
    private readonly ControllerPort _port;
    private readonly ImmutableArray<string> _standing;
    private readonly SignalRow? _row;
    private readonly ISignalTarget? _disconnectTarget;
    private readonly CommandMenu _menu;
    private readonly SignalRowFactory _rowFactory;
    private readonly CableLineKey _line;

    public ControllerPortTreeItem(ControllerPort port, ControllerPart part, ISignalTarget? signalTarget,
        SignalRowPlace place)
    {
        Guard.ThrowIf.Argument.IsNull(port);
        Guard.ThrowIf.Argument.IsNull(part);
        Guard.ThrowIf.Argument.IsNull(place);

        _port = port;
        // Module titles come first, then link titles at this port. This order is the caption
        // order.
        _standing = part.ModuleTitlesOn(port).AddRange(part.Links.TitlesAt(port.Id));
        // A signal row exists only for a single-place port holding exactly one signal. Every later
        // use of _port.Signals[0] depends on this check: when _row is non-null, index 0 exists.
        _row = port is { TakesMany: false, Signals.Length: 1 }
            ? place.RowFactory.RowOf(port.Signals[0].Signal)
            : null;
        _rowFactory = place.RowFactory;
        LinkEnd = part.Links.EndAt(port.Id);
        _line = part.LineOf(port);
        Key = CabinetRowKeys.OnPort(part.Key, port);
        ParentKey = place.ParentKey;
        SignalTarget = signalTarget;
        _disconnectTarget = place.DisconnectTarget;
        _menu = place.Menu;
    }

    /// <summary>Подпись гнезда: его имя, то, что в нём стоит, и занятость его адресов.</summary>
    public override string Text =>
        FillText.PortCaption(_port.Label,
            _row is null
                ? _standing
                : _standing.Add(MountedSignals.Marked(_port.Signals[0].Signal, DeviceConnectionTreeItem.TitleOf(_row))),
            _port.AddressCapacity, _port.AddressesTaken, _port.IsFree);

    public override CwColor TextColor
    {
        get
        {
            // Перегруженное гнездо видно красным.
            return _port.IsOverloaded ? CwColors.DarkRed : this.CabinetTextColor(base.TextColor);
        }
    }

    /// <summary>Иконка прибора сигнала, а без сигнала - типа разъёма.</summary>
    public override IEnumerable<Enum> Images
    {
        get
        {
            // Shows the device of the single signal, otherwise the port type. If the shown object
            // is not an IItem, no icons are returned.
            object shown = _row is null ? _port.Type : _port.Signals[0].Signal.Device;
            return shown is IItem item ? item.Images : Array.Empty<Enum>();
        }
    }

    public TreeRowKey Key { get; }

    public TreeRowKey? ParentKey { get; }

    public ISignalTarget? SignalTarget { get; }

    /// <summary>Конец связи на этом разъёме.</summary>
    public LinkEnd? LinkEnd { get; }

    /// <summary>Линия, которая через этот разъём идёт.</summary>
    public CableLineKey? CableLine => _line;

    /// <summary>Пролёт кабеля есть только у одноместного гнезда с сигналом.</summary>
    public CableSpanKey? CableSpan =>
        _row is null ? null : CableSpanKey.OfSignal(_port.Signals[0].Signal.Key);

    public ArrangedKey? Arranged =>
        _row is null ? null : MountedSignals.Arranged(_port.Signals[0].Signal);

    public ImmutableArray<DeviceConnection> Signals => _port.Signals.Select(placed => placed.Signal).ToImmutableArray();

    /// <summary>В гнезде несколько сигналов, и поднимается весь этот пучок за раз.</summary>
    public ImmutableArray<DeviceConnection> SignalsToMove => Signals;

    /// <summary>Сигнал одноместного гнезда.</summary>
    public DeviceConnection? Signal => _row is null ? null : _port.Signals[0].Signal;

    /// <summary>
    /// Disconnect is offered only when a disconnect target was supplied and the port holds
    /// something.
    /// </summary>
    public bool CanDisconnect => _disconnectTarget is not null && !_port.IsFree;

    /// <summary>
    /// A single-signal port shows its signal row's properties. Otherwise the port panel is built
    /// from the cable of the line through it.
    /// </summary>
    public object CreateProperties() => _row?.Properties
                                        ?? new ControllerPortProperties(_port, _rowFactory.CableFieldsOf(RowCable.OfLine(_line)));

    /// <summary>
    /// Returns true only when at least one signal actually moved. With no target it returns false.
    /// </summary>
    public bool Disconnect() => _disconnectTarget?.Take(Signals).Moved > 0;

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);

        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <inheritdoc/>
    ImmutableArray<NodeDevice> ISignalRow.Devices => NodeDevices.Of(((ISignalRow)this).Signals);
}
