using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Hardware of a node: the node and one of its units.
/// </summary>
public readonly record struct NodeDevice(DbAsuNodeInstance Node, DbAsuNodeTemplateUnit Unit);

/// <summary>
/// Gathers the hardware of the nodes.
/// </summary>
public static class NodeDevices
{
	/// <summary>
	/// The hardware of the nodes, unit by unit.
	/// </summary>
	/// <param name="nodes">The nodes the hardware belongs to.</param>
	/// <returns>The hardware.</returns>
	public static ImmutableArray<NodeDevice> Of(ImmutableArray<DbAsuNodeInstance> nodes)
	{
		// One entry per unit, so a node with three units appears three times and a node without
		// units not at all.
		return nodes
			.SelectMany(node => node.Units().Select(unit => new NodeDevice(node, unit)))
			.ToImmutableArray();
	}

	/// <summary>
	/// The hardware of the connections, put where each of them is mounted.
	/// </summary>
	/// <param name="signals">The connections.</param>
	/// <returns>The hardware.</returns>
	public static ImmutableArray<NodeDevice> Of(ImmutableArray<DeviceConnection> signals)
	{
		// Keeps the order and duplicates of the connections; several connections on one unit give
		// several equal entries.
		return signals
			.Select(signal => new NodeDevice(signal.Node, signal.Unit))
			.ToImmutableArray();
	}

	/// <summary>
	/// The hardware of the nodes that still lacks a connection.
	/// </summary>
	/// <param name="nodes">The nodes the hardware belongs to.</param>
	/// <returns>The hardware.</returns>
	public static ImmutableArray<NodeDevice> WithoutConnections(ImmutableArray<DbAsuNodeInstance> nodes)
	{
		// Hardware whose unit has no device item is left out, not counted as lacking connections.
		return Of(nodes)
			.Where(device =>
			{
				var item = device.Node.DeviceOf(device.Unit);

				return item is not null && item.LacksConnections();
			})
			.ToImmutableArray();
	}
}
