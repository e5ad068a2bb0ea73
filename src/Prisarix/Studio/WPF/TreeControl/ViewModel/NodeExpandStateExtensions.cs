using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel;

/// <summary>
/// Keeps the expand state of the nodes of a tree across a rebuild of its nodes: the expanded
/// nodes are read by the keys of their items before the tree gets new roots, and the nodes of the
/// same keys are expanded afterwards. Only nodes whose items are <see cref="IKeyedRow{TKey}"/>
/// are kept; folders of categories have no key.
/// </summary>
public static class NodeExpandStateExtensions
{
	/// <summary>
	/// The keys of the items of the expanded nodes among <paramref name="nodes"/> and under them.
	/// </summary>
	public static ImmutableHashSet<TKey> Toggled<TKey>(this IEnumerable<ItemViewModel> nodes)
	{
		var keys = ImmutableHashSet.CreateBuilder<TKey>();
		foreach (var node in Walk(nodes))
		{
			if (node.IsExpanded && node.Item is IKeyedRow<TKey> row)
			{
				keys.Add(row.Key);
			}
		}

		return keys.ToImmutable();
	}

	/// <summary>
	/// Expands the nodes among <paramref name="nodes"/> and under them whose items have one of
	/// <paramref name="keys"/>; the other nodes keep their state.
	/// </summary>
	public static void Expand<TKey>(this IEnumerable<ItemViewModel> nodes, IEnumerable<TKey> keys)
	{
		if (keys == null)
		{
			return;
		}

		var wanted = keys as ISet<TKey> ?? new HashSet<TKey>(keys);
		if (wanted.Count == 0)
		{
			return;
		}

		foreach (var node in Walk(nodes))
		{
			if (node.Item is IKeyedRow<TKey> row && wanted.Contains(row.Key))
			{
				node.IsExpanded = true;
			}
		}
	}

	/// <summary>
	/// <paramref name="nodes"/> and the nodes under them, parents first.
	/// </summary>
	private static IEnumerable<ItemViewModel> Walk(IEnumerable<ItemViewModel> nodes)
	{
		if (nodes == null)
		{
			yield break;
		}

		var stack = new Stack<IEnumerator<ItemViewModel>>();
		stack.Push(nodes.GetEnumerator());
		while (stack.Count > 0)
		{
			var level = stack.Peek();
			if (!level.MoveNext())
			{
				stack.Pop().Dispose();
				continue;
			}

			var node = level.Current;
			if (node == null)
			{
				continue;
			}

			yield return node;
			stack.Push(node.Children.GetEnumerator());
		}
	}
}
