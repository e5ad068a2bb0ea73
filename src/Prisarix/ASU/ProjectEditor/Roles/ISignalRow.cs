/*
 * Describes project-tree rows that carry device signals, with helpers that flatten nodes or
 * signals into node and unit pairs. NodeDevices.Of over nodes pairs each node with every unit from
 * Units(). Of over signals takes the node and unit that each connection names. WithoutConnections
 * keeps only the pairs whose node resolves a device instance for the unit, and only when that
 * instance lacks connections.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    public interface ISignalRow : IProjectRow, IKeyedRow<TreeRowKey>
    {
        ImmutableArray<DeviceConnection> Signals { get; }

        /// <summary>
        /// Получает соответствующие строке сигналы, которые могут перемещаться между узлами.
        /// </summary>
        /// <remarks>
        /// Для сигналов клемм должны совпадать устройство объекта и все сигналы,
        /// входящие в текущую строку.
        /// </remarks>
        ImmutableArray<DeviceConnection> SignalsToMove { get; }

        ImmutableArray<NodeDevice> Devices { get; }

        DeviceConnection? Signal { get; }
    }

    /// <summary>
    /// Identifies one template unit within a specific node instance; being a record struct, it
    /// compares by both values.
    /// </summary>
    public readonly record struct NodeDevice(
        DbAsuNodeInstance Node,
        DbAsuNodeTemplateUnit Unit);

    public static class NodeDevices
    {
        public static ImmutableArray<NodeDevice> Of(ImmutableArray<DbAsuNodeInstance> nodes)
        {
            // Results are ordered by node, then by unit within each node, and a node with no units
            // adds nothing.
            return nodes
                .SelectMany(node => node
                    .Units()
                    .Select(unit => new NodeDevice(node, unit)))
                .ToImmutableArray();
        }

        public static ImmutableArray<NodeDevice> Of(ImmutableArray<DeviceConnection> signals)
        {
            return signals
                .Select(signal => new NodeDevice(signal.Node, signal.Unit))
                .ToImmutableArray();
        }

        public static ImmutableArray<NodeDevice> WithoutConnections(ImmutableArray<DbAsuNodeInstance> nodes)
        {
            return Of(nodes)
                .Where(device => device.Node.DeviceOf(device.Unit) is { } instance
                    && instance.LacksConnections())
                .ToImmutableArray();
        }
    }
}
