using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Строка дерева с сигналами одного вида соединения (<see cref="ConnectionNeed"/>) под родительской строкой;
/// умеет отцеплять свои сигналы и даёт меню из <see cref="SignalRowPlace"/>.
/// </summary>
public abstract class SignalTypeTreeItem : ItemComposite, ISignalRow, IProjectRow, IKeyedRow<TreeRowKey>, ISignalTargetRow, IDisconnectableRow
{
    private readonly TreeRowKey _parentKey;
    private readonly ISignalTarget? _disconnectTarget;
    private readonly CommandMenu _menu;

    /// Свойства строки.
    public abstract object CreateProperties();

    protected SignalTypeTreeItem(SignalRowPlace place, ConnectionNeed need, ISignalTarget? signalTarget)
    {
        Guard.ThrowIf.Argument.IsNull(place);
        Guard.ThrowIf.Argument.IsNull(need);
        // The place's own key is kept, and Key adds this row's kind, so every kind under one
        // parent gets a distinct key.
        _parentKey = place.ParentKey;
        Need = need;
        // The target for transfers into this row is separate from the place's disconnect target;
        // either may be null.
        SignalTarget = signalTarget;
        _disconnectTarget = place.DisconnectTarget;
        _menu = place.Menu;
    }

    /// <summary>
    /// Вид соединения (<see cref="ConnectionNeed.Kind"/>) и его сигналы (<see cref="ConnectionNeed.Connections"/>).
    /// </summary>
    public ConnectionNeed Need { get; }

    /// <summary>Цвет текста с учётом шкафа.</summary>
    public override CwColor TextColor => this.CabinetTextColor(base.TextColor);

    /// <summary>Значки типа вида соединения; без типа — пусто.</summary>
    public override IEnumerable<Enum> Images => Need.Kind.Type?.Images ?? [];

    /// <summary>Ключ родителя с видом соединения этой строки.</summary>
    public TreeRowKey Key => _parentKey with { Kind = Need.Kind };

    /// <summary>Ключ родительской строки.</summary>
    public TreeRowKey? ParentKey => _parentKey;

    /// <summary>Куда эта строка переносит взятые сигналы.</summary>
    public ISignalTarget? SignalTarget { get; }

    /// Сигналы строки — <see cref="ConnectionNeed.Connections"/>.
    public ImmutableArray<DeviceConnection> Signals => Need.Connections;

    /// <summary>Переносимые сигналы — ровно <see cref="Signals"/>.</summary>
    public ImmutableArray<DeviceConnection> SignalsToMove => Signals;

    /// <summary>Отцепить можно, если есть цель отцепления и сигналы.</summary>
    public bool CanDisconnect => _disconnectTarget != null && !Signals.IsEmpty;

    /// <summary>Отцепляет <see cref="Signals"/>; true, если хоть один сигнал перенесён.</summary>
    public bool Disconnect()
    {
        // With no disconnect target the null-conditional gives null, and null > 0 is false, so
        // nothing is reported as moved.
        return _disconnectTarget?.Take(Signals).Moved > 0;
    }

    /// <summary>Меню строки из <see cref="SignalRowPlace.Menu"/>.</summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        return _menu.Of(this, isReadOnly);
    }

    /// <summary>Меню выбранных строк из <see cref="SignalRowPlace.Menu"/>.</summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly,
        List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        // The selection is snapshotted into an immutable array, so later changes to the list do
        // not reach the menu.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <inheritdoc/>
    ImmutableArray<NodeDevice> ISignalRow.Devices => NodeDevices.Of(((ISignalRow)this).Signals);

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;
}
