using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.ProjectEditor.Rows;

/// <summary>
/// Stable identity of a project tree row: the record the row is bound to, optionally narrowed
/// down by the node unit, the controller port and the cable connector.
/// For the train devices the detail is the kit item of the train's tree.
/// </summary>
public readonly record struct TreeRowKey(
	ProjectRowKey Row, int? UnitId = null, ProjectRowKey? Detail = null, PortKind? Kind = null)
{
	/// <summary>
	/// Keys the row of a record as a whole.
	/// </summary>
	/// <param name="row">The key of the record.</param>
	public static implicit operator TreeRowKey(ProjectRowKey row)
	{
		// A record key alone leaves the unit, detail and port kind null, so it equals every other
		// whole-record key of the same record.
		return new(row);
	}

	/// <summary>
	/// Keys the row of a train device.
	/// </summary>
	/// <param name="connection">The device connection.</param>
	/// <returns>The key of the row.</returns>
	public static TreeRowKey Of(DeviceConnection connection)
	{
		// The train kit item goes in as the detail, so two trains on one unit of one node get
		// different keys.
		return new(
			connection.Node.Key(),
			connection.Unit.UnitId,
			new ProjectRowKey(typeof(DbOpsTrainKitItem), connection.Connection.TrainId));
	}

	/// <summary>
	/// Keys the row of a node unit.
	/// </summary>
	/// <param name="node">The node the unit belongs to.</param>
	/// <param name="unit">The hardware unit.</param>
	/// <returns>The key of the row.</returns>
	public static TreeRowKey Of(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
	{
		Guard.ThrowIf.Argument.IsNull(node);
		Guard.ThrowIf.Argument.IsNull(unit);

		// A standalone node has a single row, so all its units share the node's own key and the
		// unit is dropped.
		return node.IsStandalone
			? node.Key()
			: new TreeRowKey(node.Key(), unit.UnitId);
	}

	/// <summary>
	/// Keys the row of a controller.
	/// </summary>
	/// <param name="controller">The controller.</param>
	/// <returns>The key of the row.</returns>
	public static TreeRowKey Of(NodeController controller)
	{
		Guard.ThrowIf.Argument.IsNull(controller);

		// The detail with id 0 only marks the row as the controller's, so a controller and a
		// module on one unit still get different keys.
		return new(
			controller.Node.Key(),
			controller.Unit.UnitId,
			new ProjectRowKey(typeof(DbOpsController), 0));
	}

	/// <summary>
	/// Keys the row of a node module.
	/// </summary>
	/// <param name="module">The node module.</param>
	/// <returns>The key of the row.</returns>
	public static TreeRowKey Of(NodeModule module)
	{
		Guard.ThrowIf.Argument.IsNull(module);

		// Same scheme as the controller, with the module type as the marker, so the two rows never
		// collide.
		return new(
			module.Node.Key(),
			module.Unit.UnitId,
			new ProjectRowKey(typeof(NodeModule), 0));
	}

	/// <summary>
	/// Narrows the controller key down to the given port.
	/// </summary>
	/// <param name="port">The controller port.</param>
	/// <returns>The key of the row.</returns>
	public TreeRowKey OnPort(ControllerPort port)
	{
		Guard.ThrowIf.Argument.IsNull(port);

		// Replaces any detail already set, so narrowing a port key again gives the new port rather
		// than nesting.
		return this with { Detail = new ProjectRowKey(typeof(ControllerPort), port.Id) };
	}

	/// <summary>
	/// Narrows the cable key down to the given connector.
	/// </summary>
	/// <param name="connector">The cable connector.</param>
	/// <returns>The key of the row.</returns>
	public TreeRowKey OnConnector(Connector connector)
	{
		// Keyed by the train of the connector's connection, not by a connector id; connectors
		// sharing one train get equal keys.
		return this with { Detail = new ProjectRowKey(typeof(Connector), connector.Connection.TrainId) };
	}
}
