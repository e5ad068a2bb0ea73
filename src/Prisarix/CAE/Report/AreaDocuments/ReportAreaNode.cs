/*
 * Models the area hierarchy behind reports. Each node holds its own records and child nodes. The
 * tree maps contours to nodes and keeps an Unattached node for records whose owner matches no
 * contour. Records reach nodes through the tree's add methods, which resolve an owner to a node,
 * or through FillFromContours, which calls back once for each node whose contour has the requested
 * type. Collected record lists are built on first request and cached on the node; any add to that
 * same node clears its cache.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Report.AreaDocuments;

public sealed class ReportAreaNode<TRecord>
{
	private readonly List<ReportAreaNode<TRecord>> _childNodes = new List<ReportAreaNode<TRecord>>();
	private readonly List<TRecord> _records = new List<TRecord>();
	/// <summary>
	/// Cached results of the two collection orders; null means not built yet or cleared by an add.
	/// </summary>
	private List<TRecord> _recordsWithDescendants;
	private List<TRecord> _recordsByLevels;

	public IAreaContour Contour { get; init; }

	public string Name { get; init; } = string.Empty;

	public IReadOnlyList<TRecord> Records => _records;

	public IReadOnlyList<ReportAreaNode<TRecord>> ChildNodes => _childNodes;

	/// <summary>
	/// Depth-first pre-order: the node's own records, then each child's subtree in child order. For
	/// root R with children A (holding child B) and C, the records come out as R, A, B, C.
	/// </summary>
	public IReadOnlyList<TRecord> CollectRecordsWithDescendants() =>
		_recordsWithDescendants ?? (_recordsWithDescendants = BuildRecordsWithDescendants());

	/// <summary>
	/// Breadth-first: this node's records, then all children's, then all grandchildren's. For the
	/// same R, A(B), C tree, the result is R, A, C, B.
	/// </summary>
	public IReadOnlyList<TRecord> CollectRecordsByLevels() =>
		_recordsByLevels ?? (_recordsByLevels = BuildRecordsByLevels());

	/// <summary>
	/// Returns true when at least one record is attached to this node or any nested child node.
	/// </summary>
	public bool HasAnyRecords()
	{
		// Visit order does not matter here. The search stops at the first node with records and
		// returns false only when no node below has any, including a leaf with none.
		var stack = new Stack<ReportAreaNode<TRecord>>();
		stack.Push(this);

		while (stack.TryPop(out var node))
		{
			if (node._records.Count > 0)
			{
				return true;
			}

			foreach (var childNode in node._childNodes)
			{
				stack.Push(childNode);
			}
		}

		return false;
	}

	internal void AddRecord(TRecord record)
	{
		_records.Add(record);
		ClearCollectedRecordsCache();
	}

	internal void AddRecords(IEnumerable<TRecord> records)
	{
		_records.AddRange(records);
		ClearCollectedRecordsCache();
	}

	internal void AddChildNode(ReportAreaNode<TRecord> childNode)
	{
		_childNodes.Add(childNode);
		ClearCollectedRecordsCache();
	}

	private List<TRecord> BuildRecordsWithDescendants()
	{
		var result = new List<TRecord>();
		var stack = new Stack<ReportAreaNode<TRecord>>();
		stack.Push(this);

		while (stack.TryPop(out ReportAreaNode<TRecord> node))
		{
			result.AddRange(node._records);
			// Reverse push so the first child pops first, keeping pre-order.
			for (int i = node._childNodes.Count - 1; i >= 0; i--)
			{
				stack.Push(node._childNodes[i]);
			}
		}

		return result;
	}

	private List<TRecord> BuildRecordsByLevels()
	{
		var result = new List<TRecord>();
		var nodes = new Queue<ReportAreaNode<TRecord>>();
		nodes.Enqueue(this);

		while (nodes.TryDequeue(out var node))
		{
			result.AddRange(node._records);
			foreach (var childNode in node._childNodes)
			{
				nodes.Enqueue(childNode);
			}
		}

		return result;
	}

	private void ClearCollectedRecordsCache()
	{
		_recordsWithDescendants = null;
		_recordsByLevels = null;
	}
}

/// <summary>
/// Holds the root nodes, a contour-to-node lookup and the Unattached node for records with no
/// resolvable owner.
/// </summary>
public sealed class ReportAreaTree<TRecord>
{
	private readonly IReadOnlyDictionary<IAreaContour, ReportAreaNode<TRecord>> _nodesByContour;

	internal ReportAreaTree(
		IReadOnlyList<ReportAreaNode<TRecord>> roots,
		IReadOnlyDictionary<IAreaContour, ReportAreaNode<TRecord>> nodesByContour,
		ReportAreaNode<TRecord> unattached)
	{
		Guard.ThrowIf.Argument.IsNull(roots, nameof(roots));
		Guard.ThrowIf.Argument.IsNull(nodesByContour, nameof(nodesByContour));
		Guard.ThrowIf.Argument.IsNull(unattached, nameof(unattached));

		Roots = roots;
		_nodesByContour = nodesByContour;
		Unattached = unattached;
	}

	public IReadOnlyList<ReportAreaNode<TRecord>> Roots { get; }

	public ReportAreaNode<TRecord> Unattached { get; }

	public IReadOnlyList<ReportAreaNode<TRecord>> GetDocumentRoots()
	{
		// Only Unattached's own Records are checked. When it has none, Roots itself is returned,
		// not a copy.
		if (Unattached.Records.Count == 0)
		{
			return Roots;
		}

		var result = new List<ReportAreaNode<TRecord>>(Roots.Count + 1);
		result.AddRange(Roots);
		result.Add(Unattached);
		return result;
	}

	public IReadOnlyList<TRecord> CollectNodeRecords(
		ReportAreaNode<TRecord> node,
		ReportAreaRecordOrder order = ReportAreaRecordOrder.DepthFirst)
	{
		Guard.ThrowIf.Argument.IsNull(node, nameof(node));

		// Any value other than ByLevels, including DepthFirst, takes the depth-first list. Both
		// branches return the node's cached list.
		return order switch
		{
			ReportAreaRecordOrder.ByLevels => node.CollectRecordsByLevels(),
			_ => node.CollectRecordsWithDescendants()
		};
	}

	/// <summary>
	/// Concatenates the per-root lists into a new list: roots in Roots order, then Unattached when
	/// it has records.
	/// </summary>
	public List<TRecord> CollectRootRecords(ReportAreaRecordOrder order = ReportAreaRecordOrder.DepthFirst)
	{
		var result = new List<TRecord>();

		foreach (var node in GetDocumentRoots())
		{
			result.AddRange(CollectNodeRecords(node, order));
		}

		return result;
	}

	/// <summary>
	/// Returns false and adds nothing when the owner resolves to no node. A null owner throws here,
	/// unlike in AddToNodeOrUnattached.
	/// </summary>
	public bool TryAddToNode(IAreaObject owner, TRecord record)
	{
		Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));

		var node = ResolveNode(owner);
		if (node is null)
		{
			return false;
		}

		node.AddRecord(record);
		return true;
	}

	/// <summary>
	/// A null owner, or one that resolves to no node, puts the record on Unattached.
	/// </summary>
	public void AddToNodeOrUnattached(IAreaObject owner, TRecord record) =>
		ResolveNodeOrUnattached(owner).AddRecord(record);

	public void AddRangeToNodeOrUnattached(IAreaObject owner, IEnumerable<TRecord> records)
	{
		Guard.ThrowIf.Argument.IsNull(records, nameof(records));

		ResolveNodeOrUnattached(owner).AddRecords(records);
	}

	/// <summary>
	/// Visits every node in pre-order. A node whose Contour is not a TContour, null included, gets
	/// no records, but its children are still visited. The callback's result goes straight to
	/// AddRecords.
	/// </summary>
	public void FillFromContours<TContour>(Func<TContour, IEnumerable<TRecord>> recordsOfContour)
		where TContour : class, IAreaContour
	{
		Guard.ThrowIf.Argument.IsNull(recordsOfContour, nameof(recordsOfContour));

		var pendingNodes = new Stack<ReportAreaNode<TRecord>>();
		PushNodes(pendingNodes, Roots);

		while (pendingNodes.TryPop(out var node))
		{
			if (node.Contour is TContour contour)
			{
				var records = recordsOfContour(contour);
				node.AddRecords(records);
			}

			PushNodes(pendingNodes, node.ChildNodes);
		}
	}

	private static void PushNodes(Stack<ReportAreaNode<TRecord>> pendingNodes, IReadOnlyList<ReportAreaNode<TRecord>> nodes)
	{
		for (int i = nodes.Count - 1; i >= 0; i--)
		{
			pendingNodes.Push(nodes[i]);
		}
	}

	private ReportAreaNode<TRecord> ResolveNodeOrUnattached(IAreaObject owner) =>
		owner is null ? Unattached : ResolveNode(owner) ?? Unattached;

	private ReportAreaNode<TRecord> ResolveNode(IAreaObject owner)
	{
		// Direct hit: the owner is itself a contour keyed in the lookup.
		if (owner is IAreaContour contour && _nodesByContour.TryGetValue(contour, out var node))
		{
			return node;
		}

		// Otherwise contour types are tried in a fixed priority: room, floor, building, zone,
		// territory. The first type with any mapped contour wins, so an owner listing a mapped
		// zone contour before a mapped room contour still resolves to the room's node.
		return FindNode<Prisarix.CAE.RoomsAndFloors.IRoomContour>(owner)
			?? FindNode<Prisarix.Acad.BuildingModel.IBuildingModelFloorContour>(owner)
			?? FindNode<IBimBuildingAreaContour>(owner)
			?? FindNode<IBimZoneAreaContour>(owner)
			?? FindNode<IBimTerritoryAreaContour>(owner);
	}

	private ReportAreaNode<TRecord> FindNode<TContour>(IAreaObject owner)
		where TContour : IAreaContour
	{
		// Within one type, the first mapped contour in the owner's AreaContours order is returned.
		foreach (var contour in owner.AreaContours)
		{
			if (contour is TContour && _nodesByContour.TryGetValue(contour, out var node))
			{
				return node;
			}
		}

		return null;
	}
}
