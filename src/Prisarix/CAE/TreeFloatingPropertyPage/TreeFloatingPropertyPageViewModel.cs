/*
 * Holds the data for the floating page. It keeps a lookup from each item's CAD object id to the
 * item, used when picking on the plan. It also holds the root nodes that ItemsTreeStructure builds
 * from the same items, and the current selection, which raises PropertyChanged on every set.
 * ProcessAction runs the Action set by the view on the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage;

public sealed class TreeFloatingPropertyPageViewModel : INotifyPropertyChanged
{
	private readonly Dictionary<GlobalId, TreeFloatingPpItem> _itemDictionary;
	private readonly ItemsTreeStructure _treeStructure;
	private Item _selectedItem;

	public TreeFloatingPropertyPageViewModel(IList<TreeFloatingPpItem> items, IAcadNet net)
	{
		// Dictionary.Add throws on a repeated AcId, so each item's object id must be unique.
		_itemDictionary = new Dictionary<GlobalId, TreeFloatingPpItem>();
		foreach (var item in items)
			_itemDictionary.Add(item.Object.AcId, item);

		_treeStructure = new ItemsTreeStructure(items, net);
	}

	public IEnumerable<Item> Items => _treeStructure.Roots;

	/// <summary>
	/// Returns false and leaves the selection unchanged when the id belongs to none of the items.
	/// </summary>
	public bool SelectItemById(GlobalId id)
	{
		if (_itemDictionary.TryGetValue(id, out var item))
		{
			SelectedItem = item;
			return true;
		}
		return false;
	}

	public Item SelectedItem
	{
		get { return _selectedItem; }
		set
		{
			// There is no equality check, so assigning the same item notifies again.
			_selectedItem = value;
			OnPropertyChanged();
		}
	}

	public bool IsAction { get; set; }

	public Action<object> Action { private get; set; }

	public void ProcessAction()
	{
		Action?.Invoke(SelectedItem);
	}

	public event PropertyChangedEventHandler PropertyChanged;
	[NotifyPropertyChangedInvocator]
	private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
