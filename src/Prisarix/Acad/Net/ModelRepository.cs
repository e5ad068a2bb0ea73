using System;
using System.Collections.Generic;
using Prisarix.Common.Nets;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;

/// <summary>
/// Provides access to the management of objects that load into the program
/// </summary>
internal sealed class ModelRepository : IModelRepositoryInternal, IModelRepository
{
	/// <summary>
	/// Nodes are kept twice: a keyed table for lookup by id and a list for ordered enumeration;
	/// both must change together.
	/// </summary>
	private readonly IAcadNet _net;
	private readonly INetObjectSerializer _netObjectSerializer;
	private readonly Dictionary<GlobalId, IAcadObject> _modifiedNodeTable = new Dictionary<GlobalId, IAcadObject>(GlobalIdEqualityComparer.Default);
	private readonly Dictionary<GlobalId, IAcadObject> _netNodeList = new Dictionary<GlobalId, IAcadObject>(GlobalIdEqualityComparer.Default);
	private readonly List<INode> _nodes = new List<INode>();

	public ModelRepository(IAcadNet net, INetObjectSerializer netObjectSerializer)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		Guard.ThrowIf.Argument.IsNull(netObjectSerializer, nameof(netObjectSerializer));

		_net = net;
		_netObjectSerializer = netObjectSerializer;
	}

	/// <summary>
	/// Returns an object by its identifier in the database
	/// </summary>
	/// <param name="id">object identifier</param>
	/// <returns>loaded object</returns>
	public IAcadObject? OpenObject(GlobalId id)
	{
		// Null id returns null without touching the serializer.
		if (id.IsNull)
		{
			return null;
		}

		var obj = GetLoadedAcadObject(id);
		if (obj != null)
		{
			return obj;
		}

		// Loading is expected to register the object through AddNetNode; if it does not, the
		// second lookup returns null.
		_netObjectSerializer.LoadObject(_net, id);

		return GetLoadedAcadObject(id);
	}

	public void SaveObject(IAcadObject obj, bool deepSave, int paperId)
	{
		_netObjectSerializer.SaveObject(obj, deepSave, paperId);
	}

	/// <summary>
	/// Dropping the node first forces OpenObject to load it again instead of returning the cached
	/// instance.
	/// </summary>
	public IAcadObject? ReloadObject(IAcadObject obj)
	{
		RemoveNetNode(obj);
		return OpenObject(obj.AcId);
	}

	internal IAcadObject? GetLoadedAcadObject(GlobalId id)
	{
		if (!_netNodeList.TryGetValue(id, out var result))
		{
			return null;
		}

		return result;
	}

	/// <summary>
	/// Adding a network node to the network obtained from the database
	/// </summary>
	/// <param name="obj">node to add</param>
	public void AddNetNode(IAcadObject obj)
	{
		Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

		// Rejects nodes whose Net is a different instance, so one repository never mixes objects
		// from two nets.
		if (!ReferenceEquals(obj.Net, _net))
		{
			throw new Exception("Try to add object from other net");
		}

		CwAssert.Assert(!obj.AcId.IsNull);


		// Adding an id that is already present is a no-op; the first instance is kept.
		if (_netNodeList.ContainsKey(obj.AcId))
		{
			return;
		}

		_netNodeList.Add(obj.AcId, obj);
		_nodes.Add((INode) obj);
	}

	/// <summary>
	/// Removal of a node from the network
	/// </summary>
	/// <param name="acadObject"></param>
	public void RemoveNetNode(IAcadObject acadObject)
	{
		Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

		_netNodeList.Remove(acadObject.AcId);
		_nodes.Remove((INode) acadObject);
	}

	/// <summary>
	/// Only the first instance registered for an id is kept until SaveMeModifiedObjects clears the
	/// table.
	/// </summary>
	public void ModifyObject(IAcadObject obj)
	{
		Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

		if (_modifiedNodeTable.ContainsKey(obj.AcId))
		{
			return;
		}

		_modifiedNodeTable.Add(obj.AcId, obj);
	}

	/// <summary>
	/// Saving modified network nodes to the database
	/// </summary>
	public void SaveMeModifiedObjects()
	{
		foreach (var node in _modifiedNodeTable.Values)
		{
			node?.SaveMe();
		}

		// Cleared after saving, so each change is saved once; if a SaveMe throws, the table is
		// left uncleared.
		_modifiedNodeTable.Clear();
	}

	public bool IsUpdateMode { get; private set; }

	public void BeginUpdate()
	{
		IsUpdateMode = true;
	}

	/// <summary>
	/// Update mode is turned off before events are flushed, so handlers run in normal mode.
	/// </summary>
	public void EndUpdate()
	{
		IsUpdateMode = false;

		foreach (var o in Nodes)
		{
			if (o is AcadObject acadObject)
			{
				acadObject.SendCashedEvents();
			}
		}
	}

	public IEnumerable<INode> Nodes => _nodes;

	public int NodesCount => _nodes.Count;

	public void Clear()
	{
		_netNodeList.Clear();
		_modifiedNodeTable.Clear();
		_nodes.Clear();
	}
}
