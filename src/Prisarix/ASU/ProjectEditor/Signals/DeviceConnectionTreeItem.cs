using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.Arrangement;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Строка подключения устройства: один сигнал устройства, при размещении на порту
/// контроллера — с адресом на этом порту.
/// </summary>
public sealed class DeviceConnectionTreeItem : Item, ISignalRow
{
    private readonly DeviceConnection _connection;
    private readonly SignalRow _row;
    private readonly string _address;
    private readonly bool _lacksAddress;
    private readonly ISignalTarget? _disconnectTarget;
    private readonly CommandMenu _menu;

    /// <summary>Строка подключения без адреса.</summary>
    public DeviceConnectionTreeItem(
        DeviceConnection connection, ISignalTarget? signalTarget, SignalRowPlace place)
    {
        Guard.ThrowIf.Argument.IsNull(place, nameof(place));
        _connection = connection;
        _row = place.RowFactory.RowOf(connection);
        CableLine = place.RowFactory.Controllers.LineOf(connection);
        // Empty means no address; Text then shows the title alone, without the address prefix.
        _address = string.Empty;
        ParentKey = place.ParentKey;
        SignalTarget = signalTarget;
        _disconnectTarget = place.DisconnectTarget;
        _menu = place.Menu;
    }

    /// <summary>
    /// Строка сигнала, размещенного на порту контроллера: <paramref name="placed"/> задает сигнал
    /// и его адрес; сигнал без адреса выделяется цветом.
    /// </summary>
    public DeviceConnectionTreeItem(
        ControllerPortSignal placed, ISignalTarget? signalTarget, SignalRowPlace place)
        : this(placed.Signal, signalTarget, place)
    {
        // The chained constructor has already dereferenced place, so this check can never be the
        // one that throws.
        Guard.ThrowIf.Argument.IsNull(place, nameof(place));
        _address = placed.Address;
        _lacksAddress = placed.LacksAddress;
    }

    /// <inheritdoc/>
    public override string Text
    {
        get
        {
            // The title gets the "in cabinet" mark first, then the address goes in front, e.g. "A1
            // — Node Pos Dev: Conn".
            var title = _connection.Marked(TitleOf(_row));
            return _address.Length == 0 ? title : _address + " — " + title;
        }
    }

    /// <inheritdoc/>
    public override CwColor TextColor => _lacksAddress ? CwColors.DarkRed : this.CabinetTextColor(base.TextColor);

    /// <inheritdoc/>
    public TreeRowKey Key => _row.Key;

    /// <inheritdoc/>
    public TreeRowKey? ParentKey { get; }

    /// <summary>Цель подключения сигнала; <c>null</c>, если ее нет.</summary>
    public ISignalTarget? SignalTarget { get; }

    /// <inheritdoc/>
    public CableLineKey? CableLine { get; }

    /// <summary>Ключ расположения в шкафу; <c>null</c>, если устройство не установлено в шкаф.</summary>
    public ArrangedKey? Arranged => _connection.Arranged();

    /// <summary>Сигнал как единственный адресат выделения.</summary>
    public ImmutableArray<DeviceConnection> Signals => ImmutableArray.Create(_connection);

    /// <summary>Сигнал как единственный разбираемый.</summary>
    public ImmutableArray<DeviceConnection> SignalsToMove => Signals;

    /// <inheritdoc/>
    public DeviceConnection? Signal => _connection;

    /// <inheritdoc/>
    public bool CanDisconnect => _disconnectTarget != null;

    /// <inheritdoc/>
    public object? CreateProperties() => _row.Properties;

    /// <inheritdoc/>
    public bool Disconnect() => _disconnectTarget?.Take(Signals).Moved > 0;

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem>? GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    /// <inheritdoc/>
    public override IEnumerable<ContextMenuCommandItem>? GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <summary>Заголовок строки: узел, позиция, устройство и подключение.</summary>
    internal static string TitleOf(SignalRow row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        // With no position the gap for it is left out, giving "Node Device: Connection" rather
        // than a double space.
        return string.IsNullOrEmpty(row.Position)
            ? $"{row.Node} {row.Device}: {row.Connection}"
            : $"{row.Node} {row.Position} {row.Device}: {row.Connection}";
    }

    /// <inheritdoc/>
    ImmutableArray<NodeDevice> ISignalRow.Devices => NodeDevices.Of(((ISignalRow)this).Signals);
}
