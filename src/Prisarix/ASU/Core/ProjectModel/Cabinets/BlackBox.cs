/*
 * Groups node controllers, waiting connections and devices without connections into one immutable
 * box that can be narrowed to a set of nodes. The constructor derives Signals and Needs once, so
 * both stay fixed after construction.
 */
namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using System;
using System.Collections.Immutable;
using System.Linq;

public sealed class BlackBox
{
	private readonly ImmutableArray<DeviceKey> _withoutConnections;
	internal BlackBox(ImmutableArray<NodeController> nodeControllers, ImmutableArray<DeviceConnection> waiting,
		ImmutableArray<DeviceKey> withoutConnections)
	{
		NodeControllers = nodeControllers;
		Waiting = waiting;
		Needs = ConnectionNeed.Of(waiting);
		// Controller signals come first, then the waiting connections; Needs above is built from
		// the waiting connections alone.
		Signals = nodeControllers.SelectMany(controller => controller.Signals).Concat(waiting).ToImmutableArray();
		_withoutConnections = withoutConnections;
		// Every instance gets this same key, so the key cannot tell two black boxes apart.
		Key = new(typeof(BlackBox), 0);
	}
	public ImmutableArray<NodeController> NodeControllers { get; }
	public ImmutableArray<DeviceConnection> Waiting { get; }
	public ImmutableArray<ConnectionNeed> Needs { get; }
	public ImmutableArray<DeviceConnection> Signals { get; }
	public int DevicesWithoutConnections => _withoutConnections.Length;
	public bool IsEmpty => NodeControllers.IsEmpty && Waiting.IsEmpty;
	public ProjectRowKey Key { get; }
	public BlackBox Within(ImmutableArray<DbAsuNodeInstance> nodes)
	{
		// A hash set makes each filter a set lookup and ignores duplicate nodes; an empty node
		// list yields a box whose IsEmpty is true and whose device count is zero.
		var ids = nodes.Select(node => node.DbId).ToHashSet();
		return new(
			NodeControllers.Where(controller => ids.Contains(controller.Node.DbId)).ToImmutableArray(),
			Waiting.Where(signal => ids.Contains(signal.Node.DbId)).ToImmutableArray(),
			_withoutConnections.Where(device => ids.Contains(device.NodeId)).ToImmutableArray());
	}
}
