using System.Collections.Immutable;
using System.Linq;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Signals of the node instance (section 11).
/// </summary>
public static class NodeConnections
{
	/// <summary>
	/// Connections of the device the node instance carries (section 11.1.1), one per connection channel, in catalog order: the template units for a template-based node, the device's own units for a standalone one (sections 14.1.6, 15.1.6).
	/// </summary>
	/// <param name="node">Node instance whose signals are taken.</param>
	public static ImmutableArray<DeviceConnection> Connections(this DbAsuNodeInstance node)
	{
		Guard.ThrowIf.Argument.IsNull(node, nameof(node));

		// A template, when present, decides the connections even if the node also has a catalog
		// object.
		if (node.Template is { } template)
			return template.Connections.Select(signal =>
				new DeviceConnection(node, signal.UnitIndex, signal.Unit, signal.Device, signal.ConnectionIndex, signal.Connection))
			.ToImmutableArray();

		// A node with neither template nor catalog object carries no device and so yields no
		// signals.
		if (node.CatalogObject is not { } device)
			return ImmutableArray<DeviceConnection>.Empty;

		// A standalone node has one unit, its own, so every connection gets unit index 0 and the
		// enumeration position as connection index.
		return device.Connections().Select((connection, index) =>
			new DeviceConnection(node, 0, node.OwnUnit, device, index, connection))
		.ToImmutableArray();
	}
}
