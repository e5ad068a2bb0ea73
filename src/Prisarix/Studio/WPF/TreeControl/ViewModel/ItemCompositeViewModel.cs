/*
 * Mirrors an item composite's children as child view models. When the composite is categorized,
 * they are grouped into Category folders by backslash-separated category paths, and they are
 * placed by sorting rules or by source order. Weak event listeners on the composite and its child
 * collection forward changes synchronously onto the tree control's dispatcher, where they become
 * add, insert, remove, refresh or clear operations. _childNodes maps each mirrored item to its
 * view model so that a refresh can find stale entries. UnsubscribeEvent recurses through the
 * children and is called on view models that leave the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf;
using Prisarix.Wpf.WeekEventManagers;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel;

public class ItemCompositeViewModel : ItemViewModel
{
	private bool _isBuiltViewModel;
	/// <summary>
	/// Maps source items to the view models made for them, whether those sit directly in Children
	/// or inside a category. RefreshChildren compares it against Composite.Children.
	/// </summary>
	private readonly Dictionary<IItem, ItemViewModel> _childNodes = new Dictionary<IItem, ItemViewModel>();

	public ItemCompositeViewModel(IItemComposite itemComposite, TreeControl treeControl)
		: base(itemComposite, treeControl)
	{
		// A Category passes a null item, so it has no composite to listen to.
		if (Composite == null) return;
		IsCategorizedChangedWeakEventManager.AddListener(Composite, this);
		CompositeChildrenWeakEventManager.AddListener(Composite.Children, this);
	}

	public IItemComposite Composite => Item as IItemComposite;

	public bool ChildrenHasItemAdditionalImages { get; private set; }

	#region weak events implement
	/// <summary>
	/// Invoke runs the handler on the tree control's dispatcher and waits for it, so view model
	/// collections are changed on that thread. Returning true marks the event as handled.
	/// </summary>
	public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
	{
		if (managerType == typeof (IsCategorizedChangedWeakEventManager))
		{
			Dispatcher dispatcher = OwnerTreeControl.Dispatcher;
			Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
			dispatcher.Invoke(() => ItemCompositeIsCategorizedChanged(sender, e));
			return true;
		}

		if (managerType == typeof (CompositeChildrenWeakEventManager))
		{
			Dispatcher dispatcher = OwnerTreeControl.Dispatcher;
			Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
			dispatcher.Invoke(() => ChildrenCollectionChanged(sender, (ItemCollectionChangeEventArgs)e));
			return true;
		}

		return base.ReceiveWeakEvent(managerType, sender, e);
	}

	internal protected override void UnsubscribeEvent()
	{
		base.UnsubscribeEvent();
		if (Composite != null)
		{
			IsCategorizedChangedWeakEventManager.RemoveListener(Composite, this);
			CompositeChildrenWeakEventManager.RemoveListener(Composite.Children, this);
		}

		foreach (var child in Children) child.UnsubscribeEvent();
	}
	#endregion
	
	#region Event handlers

	/// <summary>
	/// Actions not listed here are ignored.
	/// </summary>
	void ChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
	{
		switch (e.Action)
		{
			case ItemCollectionChangeAction.Remove:
				OnRemoveChild(e.Element);
				break;
			case ItemCollectionChangeAction.Insert:
				OnInsertChild(e.Element, e.Index);
				break;
			case ItemCollectionChangeAction.Add:
				OnAddChild(e.Element);
				break;
			case ItemCollectionChangeAction.Refresh:
				RefreshChildren();
				break;
			case ItemCollectionChangeAction.Clear:
				ChildrenClear();
				break;
		}
	}

	/// <summary>
	/// Runs as one selection scope and one update batch. For example, if _childNodes holds A, B and
	/// C while the composite now holds B, C and D, A is stale and is removed from whichever parent
	/// it sits under. Every current child then goes through OnAddChild, which skips B and C as
	/// already present and adds D.
	/// </summary>
	private void RefreshChildren()
	{
		if (Composite == null) return;
		try
		{
			OwnerTreeControl.StartSelection();
			StartUpdate();
			{
				var childNodesToRemove = new Dictionary<IItem, ItemViewModel>(_childNodes);
				foreach (var item in Composite.Children) childNodesToRemove.Remove(item);

				foreach (var item in childNodesToRemove)
				{
					var itemParent = item.Value.ParentViewModel;
					if (itemParent != null)
					{
						item.Value.UnsubscribeEvent();
						itemParent.Children.Remove(item.Value);
					}
					_childNodes.Remove(item.Key);
				}

				foreach (var child in Composite.Children)
				{
					OnAddChild(child);
				}
			}
			EndUpdate();
		}
		finally
		{
			OwnerTreeControl.EndSelection();
		}
	}
	/// <summary>
	/// Switching categorization rebuilds the whole child list, so nodes move into or out of
	/// category folders.
	/// </summary>
	void ItemCompositeIsCategorizedChanged(object sender, EventArgs e)
	{
		if (Composite == null) return;
		CategoryInit();
	}
	#endregion

	static bool ContainsItem(IEnumerable<ItemViewModel> list, IItem item)
	{
		return list.Any(catItem => catItem.IsItemEquals(item));
	}

	#region Overrids of ItemViewModel
	/// <summary>
	/// Runs once per instance; later calls return at once.
	/// </summary>
	public override void BuildViewModel()
	{
		if (_isBuiltViewModel) return;
		CategoryInit();
		foreach (ItemViewModel itemViewModel in Children) itemViewModel.BuildViewModel();

		base.BuildViewModel();
		_isBuiltViewModel = true;
	}
	#endregion

	protected virtual void CategoryInit()
	{
		ChildrenClear();
		if (Composite != null)
			foreach (var child in Composite.Children)
				OnAddChild(child);
	}

	private void ChildrenClear()
	{
		foreach (ItemViewModel viewModel in Children) viewModel.UnsubscribeEvent();
		Children.Clear();
		_childNodes.Clear();
	}

	/// <summary>
	/// Chooses the target list: Children when the composite is not categorized or the category is
	/// empty or holds nothing but backslashes and white space, otherwise the category folder,
	/// created if missing. The position then comes from a binary search over the items' indexes in
	/// the source collection.
	/// </summary>
	public bool InsertChild(ItemViewModel itemViewModel, int index)
	{
		if (itemViewModel.Item == null)
			throw new Exception("InsertChild.itemViewModel.Item is null");

		ObservableCollection<ItemViewModel> viewModelChildren;
		if (string.IsNullOrWhiteSpace(itemViewModel.Item.Category) || string.IsNullOrWhiteSpace(itemViewModel.Item.Category.Replace('\\', ' ')) ||
			!Composite.IsCategorized) viewModelChildren = Children;
		else viewModelChildren = FindCategory(itemViewModel.Item.Category, true).Children;

		int position = 0;
		if (viewModelChildren.Count != 0)
		{
			var viewModelChildrenList = new List<ItemViewModel>();
			foreach (ItemViewModel viewModel in viewModelChildren)
			{
				if (viewModel is not Category category)
				{
					viewModelChildrenList.Add(viewModel);
					continue;
				}

				// A category is ranked by its first leaf. The loop follows first children down
				// through nested categories and uses the first non-category node found, if it has
				// an item. Categories that lead to no such node are left out of the list.
				ItemViewModel last = null;
				while (category.Children.Count > 0)
				{
					last = category.Children[0];
					if (last is not Category) break;
					category = (Category)last;
				}
				if (last != null && last.Item != null) viewModelChildrenList.Add(last);
			}
			position = BinarySearch(itemViewModel, viewModelChildrenList, index);
		}
		return viewModelChildren.InsertOrMoveIfContains(position, itemViewModel, model => model.IsItemEquals(itemViewModel.Item));
	}

	/// <summary>
	/// Finds the first position in destItems whose item sits at or after index in the parent's
	/// Children, so destItems must be ordered by that index. For example, items at source indices
	/// 1, 4 and 7 with index 5 give 2; an index below the first gives 0, and one above the last
	/// gives count. Throws when the item or its parent is null.
	/// </summary>
	public int BinarySearch(ItemViewModel itemViewModel, IList<ItemViewModel> destItems, int index)
	{
		if (itemViewModel.Item == null)
			throw new Exception("BinarySearch.itemViewModel.Item is null");

		int count = destItems.Count;
		int lo = 0;
		int hi = count;

		IItemComposite parent = itemViewModel.Item.Parent;

		if (parent == null)
			throw new Exception("Parent is null");

		var items = parent.Children;
		if (count == 0)
			return 0;
		if (items.IndexOf(destItems[0].Item) > index)
			return 0;
		if (items.IndexOf(destItems[count - 1].Item) < index)
			return count;

		while (lo < hi)
		{
			int mid = lo + ((hi - lo) / 2);
			if (index <= items.IndexOf(destItems[mid].Item))
				hi = mid;
			else
				lo = mid + 1;
		}
		return hi;
	}

	void InsertNodeToCollection(IList<ItemViewModel> collection, ItemViewModel node, int index)
	{
		collection.Insert(index, node);
	}

	private void OnInsertChild(IItem item, int index)
	{
		// Under any sorting the source index plays no part, so the child is placed as if it were
		// added.
		if (OwnerTreeControl.Sorting != SortOrder.NONE)
		{ 
			OnAddChild(item);
			return;
		}

		if (!item.IsVisible) return;

		// This flag only ever turns on and never turns off.
		ChildrenHasItemAdditionalImages = ChildrenHasItemAdditionalImages || item is IItemResolvableForCategories;
		var viewModel = CreateItemViewModel(item, OwnerTreeControl);

		// When InsertChild reports failure, the new view model is unsubscribed and not recorded.
		if (!InsertChild(viewModel, index))
		{
			viewModel.UnsubscribeEvent();
			return;
		}

		viewModel.BuildViewModel();
		_childNodes[item] = viewModel;
	}

	private void OnAddChild(IItem child)
	{
		if (!child.IsVisible) return;

		IList<ItemViewModel> viewModelChildren;

		if (!Composite.IsCategorized || string.IsNullOrEmpty(child.Category) ||
			string.IsNullOrWhiteSpace(child.Category.Replace('\\', ' '))) viewModelChildren = Children;
		else viewModelChildren = FindCategory(child.Category, true).Children;

		//If this child not exist in childList (it is check on equals), then add...
		if (!ContainsItem(viewModelChildren, child))
		{
			ChildrenHasItemAdditionalImages = ChildrenHasItemAdditionalImages || child is IItemResolvableForCategories;
			ItemViewModel viewModel = CreateItemViewModel(child, OwnerTreeControl);

			if (IsInUpdate)
				viewModel.StartUpdateBeforeInsertion();

			AddNodeToCollection(viewModelChildren, viewModel);
			viewModel.BuildViewModel();
			_childNodes[child] = viewModel;
		}
	}

	/// <summary>
	/// First tries the direct children. If the item is not found there, it is removed from the
	/// category holding it, and then each category left empty is removed while walking upward. For
	/// example, an item alone in A\B empties B, which is removed from A. If A is then empty too, it
	/// is removed from Children, because a top-level category's parent is this composite and not a
	/// Category.
	/// </summary>
	private void OnRemoveChild(IItem item)
	{
		if (_childNodes.ContainsKey(item))
			_childNodes.Remove(item);

		if (RemoveItem(item)) return;

		//if first remove not complete - serch item in categories...
		Category category = FindItemCategory(item);
		if (category == null) return;

		category.RemoveItem(item);
		do
		{
			if (category.Children.Count != 0) break;
			var parentCategory = category.ParentViewModel as Category;
			category.UnsubscribeEvent();
			if (parentCategory != null) parentCategory.Children.Remove(category);
			else if (Children.Contains(category)) Children.Remove(category);

			category = parentCategory;
		}
		while (category != null);
	}

	/// <summary>
	/// Returns right after Remove so the foreach never continues over the modified collection. Only
	/// direct children are searched.
	/// </summary>
	private bool RemoveItem(IItem item)
	{
		foreach (ItemViewModel viewModel in Children)
		{
			if (viewModel.IsItemEquals(item))
			{
				viewModel.UnsubscribeEvent();
				Children.Remove(viewModel);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Searches depth-first: a category's direct children are checked before its subcategories, and
	/// the first category found wins.
	/// </summary>
	Category FindItemCategory(IItem item)
	{
		foreach (ItemViewModel viewModel in Children)
		{
			Category category = viewModel as Category;
			if (category != null)
			{
				if (ContainsItem(category.Children, item))
					return category;
				Category subcategory = category.FindItemCategory(item);
				if (subcategory != null)
					return subcategory;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the path one folder level per segment and skips empty or white-space segments, so a
	/// doubled backslash between A and B still means A then B. Names match by exact Text. With
	/// needCreate, missing folders are created and placed in sorted order; without it, any missing
	/// segment returns null. An empty path, or one with no usable segments, also returns null.
	/// </summary>
	Category FindCategory(string category, bool needCreate)
	{
		if (string.IsNullOrEmpty(category)) return null;

		IList<ItemViewModel> bindingCategories = Children;
		Category currentCategory = null;
		string[] splitResult = category.Split('\\');

		foreach (string categoryString in splitResult)
		{
			if (string.IsNullOrWhiteSpace(categoryString)) continue;
			currentCategory = bindingCategories.OfType<Category>().FirstOrDefault(cat => cat.Text == categoryString);
			if (currentCategory == null)
			{
				if (!needCreate) break;
				currentCategory = new Category(OwnerTreeControl) { Text = categoryString };
				AddNodeToCollection(bindingCategories, currentCategory);
			}
			bindingCategories = currentCategory.Children;
		}

		return currentCategory;
	}

	private bool IsItemSort(ItemViewModel node)
	{
		IItemComposite parent = node.Item?.Parent;
		return parent is { IsSorted: true};
	}

	/// <summary>
	/// Sorted insertion applies when the tree sorts, when the node is a Category, or when the
	/// item's parent composite is sorted; otherwise the node is appended. The comparer is the first
	/// one set among TableSorter, ItemSorter and NodeTextSorter, with string.Compare on Text as the
	/// fallback.
	/// </summary>
	public void AddNodeToCollection(IList<ItemViewModel> collection, ItemViewModel node)
	{
		if (OwnerTreeControl.Sorting != SortOrder.NONE || node is Category || IsItemSort(node))
		{
			int position = 0;
			foreach (ItemViewModel itemViewModel in collection)
			{
				int result = OwnerTreeControl.TableSorter == null
					? OwnerTreeControl.ItemSorter == null
						? OwnerTreeControl.NodeTextSorter == null
							? string.Compare(itemViewModel.Text, node.Text)
							: OwnerTreeControl.NodeTextSorter.Compare(itemViewModel.Text, node.Text)
						: OwnerTreeControl.ItemSorter.Compare(itemViewModel.Item, node.Item)
					: OwnerTreeControl.TableSorter.Compare(itemViewModel, node);

				// Ascending order, which categories and items of sorted parents always use,
				// inserts before the first greater element, so equal elements keep their arrival
				// order. Descending order inserts before the first smaller element. For example,
				// inserting d into a, c, e ascending: a and c compare below d, e compares above
				// it, so the position is 2.
				if ((OwnerTreeControl.Sorting == SortOrder.ASCENDING || node is Category || IsItemSort(node)) ? result > 0 : result < 0)
					break;
				position++;
			}
			InsertNodeToCollection(collection, node, position);
		}
		else
			if (OwnerTreeControl.Sorting == SortOrder.NONE)
				InsertNodeToCollection(collection, node, collection.Count);
	}
}
