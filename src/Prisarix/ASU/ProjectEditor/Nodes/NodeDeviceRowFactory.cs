using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>Построитель строк таблицы «Приборы» для любого набора блоков.</summary>
/// <remarks>Один и тот же построитель собирает и всю таблицу (<see cref="RowsOf"/>), и строку
/// отдельного прибора блока (<see cref="RowOf"/>).</remarks>
public sealed class NodeDeviceRowFactory
{
    /// <summary>
    /// Turns a catalog device record into the title shown in the «Приборы» table column; None
    /// returns an empty string for every device.
    /// </summary>
    private readonly Func<IDbObject, string> _tableTitleOf;
    private readonly SignalControllers _controllers;

    /// <summary>
    /// Both arguments are required; pass None-style delegates rather than null when a table title
    /// or controllers are not wanted.
    /// </summary>
    public NodeDeviceRowFactory(Func<IDbObject, string> tableTitleOf, SignalControllers controllers)
    {
        Guard.ThrowIf.Argument.IsNull(tableTitleOf);
        Guard.ThrowIf.Argument.IsNull(controllers);

        _tableTitleOf = tableTitleOf;
        _controllers = controllers;
    }

    /// <summary>Пустая фабрика: без названий таблиц приборов и без контроллеров.</summary>
    public static NodeDeviceRowFactory None { get; } =
        new(_ => string.Empty, SignalControllers.None);

    /// <summary>Все приборы, разложенные по строкам: по одной на пару «блок + прибор».</summary>
    public List<NodeDeviceRow> RowsOf(ImmutableArray<NodeDevice> devices) =>
        (from shown in devices.GroupBy(device => device.Node.Key())
         let node = shown.First().Node
         let signals = NodeConnections.Connections(node)
         from unit in node.Units()
         where shown.Any(device => device.Unit.UnitId == unit.UnitId)
         select RowOf(node, unit, signals)).ToList();

    /// <summary>Строка таблицы для одного из приборов блока без разбора всего проекта.</summary>
    public NodeDeviceRow RowOf(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);

        // Single-device path: connections of the whole node are gathered here just for this one
        // unit.
        return RowOf(node, unit, NodeConnections.Connections(node));
    }

    /// <remarks><paramref name="nodeSignals"/> берётся один раз на блок: тогда пакетный разбор не пере-
    /// ищет шлейфы уже разложенного блока на каждый его прибор.</remarks>
    private NodeDeviceRow RowOf(
        DbAsuNodeInstance node,
        DbAsuNodeTemplateUnit unit,
        ImmutableArray<DeviceConnection> nodeSignals)
    {
        // DeviceOf may give null when the unit has no catalog device; the row then shows a
        // localized "not found" text and an empty table title.
        var device = node.DeviceOf(unit);
        // Only connections whose Unit is this same unit object go to this row, so controller
        // titles and markings are per device, not per node.
        var signals = nodeSignals.Where(signal => signal.Unit == unit).ToImmutableArray();

        // Installation is filled only for units that are field devices with an installation; every
        // other unit gets an empty string.
        return new NodeDeviceRow
            {
                Node = node.InstanceName,
                Position = unit.Position,
                Device = device?.DbName ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString(),
                DeviceTable = device == null ? string.Empty : _tableTitleOf(device),
                Controller = _controllers.TitlesOf(signals),
                Marking = _controllers.MarkingsOf(signals),
                Installation = unit is IInstalledFieldDevice installed
                    ? EnumManager.GetStringValue(installed.Installation)
                    : string.Empty
            };
    }
}
