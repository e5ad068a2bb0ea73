/*
 * Holds the tree control's root view models as an observable list and keeps their event
 * subscriptions in step with membership: each removal or clear unsubscribes the affected view
 * models. Roots are built with BuildViewModel before they are added, and they are found by
 * IsItemEquals against the underlying item.
 */
using System.Collections.ObjectModel;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl.ViewModel;
using Prisarix.Utils;

namespace Prisarix.Studio.WPF.TreeControl;

internal sealed class TreeViewData : ObservableCollection<ItemViewModel>
{
	#region clear

	protected override void ClearItems()
	{
		foreach (ItemViewModel viewModel in this) viewModel.UnsubscribeEvent();
		base.ClearItems();
	}

	protected override void RemoveItem(int index)
	{
		this[index].UnsubscribeEvent();
		base.RemoveItem(index);
	}

	#endregion

	/// <summary>
	/// Only ascending sorting places a composite root in sorted position, using that root's own
	/// AddNodeToCollection on this list. A leaf root, or any root under another sort order, is
	/// appended at the end.
	/// </summary>
	public void AddRoot(IItem root, TreeControl treeControl)
	{
		var rootNode = ItemViewModel.CreateItemViewModel(root, treeControl);
		rootNode.BuildViewModel();
		if (treeControl.Sorting == SortOrder.ASCENDING && rootNode is ItemCompositeViewModel viewModel)
			viewModel.AddNodeToCollection(this, rootNode);
		else
			Add(rootNode);
	}

	public void RemoveRoot(IItem item)
	{
		foreach (ItemViewModel viewModel in this)
		{
			if (viewModel.IsItemEquals(item))
			{
				Remove(viewModel);
				viewModel.UnsubscribeEvent();
				break;
			}
		}
	}

	public void InsertRoot(int index, IItem root, TreeControl treeControl)
	{
		var rootNode = ItemViewModel.CreateItemViewModel(root, treeControl);
		rootNode.BuildViewModel();
		Insert(index, rootNode);
	}

	/// <summary>
	/// The loop keeps the last matching index, so with duplicates the new root goes after the last
	/// one. When nothing matches, the root is added through AddRoot.
	/// </summary>
	public void AddRootAfter(IItem root, IItem addAfter, TreeControl treeControl)
	{
		int index = -1;
		for (int i = 0; i < Count; i++)
		{
			if (this[i].IsItemEquals(addAfter))
				index = i;
		}
		if (index == -1)
			AddRoot(root, treeControl);
		else
			InsertRoot(index + 1, root, treeControl);
	}

	/// <summary>
	/// Nothing moves past either end: index 0 with moveUp, or the last index without it, leaves the
	/// order unchanged.
	/// </summary>
	public void MoveItem(IItem item, bool moveUp)
	{
		int index = -1;
		for (int i = 0; i < Count; i++)
		{
			if (this[i].IsItemEquals(item))
				index = i;
		}
		if (index == -1) return;

		if (index > 0 && moveUp)
			Move(index, index - 1);

		if (index < Count - 1 && !moveUp)
			Move(index, index + 1);
	}
}
