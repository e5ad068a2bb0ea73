/*
 * Flattens a tree of report area nodes into a list of document plan items, one per included node.
 * Plan walks the tree with an explicit stack. Each popped node is named from its own name and its
 * parent's file name. Its children are then pushed with the index of the item just added, so each
 * item can find its parent's position in the list.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Report.AreaDocuments;

internal static class ReportAreaDocumentPlanner
{
	public static List<ReportAreaDocumentPlanItem<TRecord>> Plan<TRecord>(
		IReadOnlyList<ReportAreaNode<TRecord>> nodes,
		IReportAreaDocumentNaming naming,
		string extension,
		ReportAreaDocumentScope scope = ReportAreaDocumentScope.AllNodes)
	{
		Guard.ThrowIf.Argument.IsNull(nodes, nameof(nodes));
		Guard.ThrowIf.Argument.IsNull(naming, nameof(naming));
		Guard.ThrowIf.Argument.IsNull(extension, nameof(extension));

		var nameProvider = new ReportAreaDocumentNameProvider(naming);
		var items = new List<ReportAreaDocumentPlanItem<TRecord>>();
		var pendingNodes = new Stack<PendingNode<TRecord>>();

		PushNodes(pendingNodes, nodes, null, string.Empty, scope);

		while (pendingNodes.TryPop(out var pendingNode))
		{
			var reportName = nameProvider.CreateReportName(pendingNode.Node.Name, pendingNode.ParentFileName);
			items.Add(new ReportAreaDocumentPlanItem<TRecord>(
				pendingNode.Node,
				pendingNode.ParentIndex,
				reportName.Text,
				reportName.FileName + extension));

			// items.Count - 1 is the index of the item just added. Children get the file name
			// without the extension, so the extension is added only once per item.
			PushNodes(pendingNodes, pendingNode.Node.ChildNodes, items.Count - 1, reportName.FileName, scope);
		}

		return items;
	}

	private static void PushNodes<TRecord>(
		Stack<PendingNode<TRecord>> pendingNodes,
		IReadOnlyList<ReportAreaNode<TRecord>> nodes,
		int? parentIndex,
		string parentFileName,
		ReportAreaDocumentScope scope)
	{
		// Pushing in reverse makes the first node pop first, so children A, B, C become items in
		// the order A, B, C, each followed by its own subtree.
		for (int i = nodes.Count - 1; i >= 0; i--)
		{
			var node = nodes[i];
			// Skipping a node here also drops its whole subtree, because its children are never
			// pushed.
			if (scope == ReportAreaDocumentScope.NonEmptyNodes && !node.HasAnyRecords())
			{
				continue;
			}

			pendingNodes.Push(new PendingNode<TRecord>(node, parentIndex, parentFileName));
		}
	}

	private sealed record PendingNode<TRecord>(ReportAreaNode<TRecord> Node, int? ParentIndex, string ParentFileName);
}
