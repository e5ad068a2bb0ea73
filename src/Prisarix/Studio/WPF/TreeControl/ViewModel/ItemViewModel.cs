using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using Prisarix.Platform;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel;

/// <summary>
/// Node of the WPF tree for one item: it shows the item's text, colour and images, follows the
/// item's changes through weak events, and tells the tree whether the item is visible, passes
/// the filter and is shown. Composite items get <see cref="ItemCompositeViewModel"/>, folders of
/// categories <see cref="Category"/>.
/// </summary>
public class ItemViewModel : INotifyPropertyChanged, ICwWeakEventListener
{
	private bool? _isChecked;
	private bool _isExpanded;
	private bool _isSelected;
	private int _updateCount;
	private bool _isSubscribed;
	private bool _updateStartedByParent;

	public ItemViewModel(IItem item, TreeControl ownerTreeControl)
	{
		Item = item;
		OwnerTreeControl = ownerTreeControl ?? throw new ArgumentNullException(nameof(ownerTreeControl));
		Children = new ChildrenObservableCollection(this as ItemCompositeViewModel);
		if (Item != null)
		{
			CwPropertyChangedEventManager.AddListener(Item, this, string.Empty);
			_isSubscribed = true;
		}
	}

	/// <summary>
	/// Makes the node of <paramref name="item"/>: a composite node for a composite item.
	/// </summary>
	public static ItemViewModel CreateItemViewModel(IItem item, TreeControl treeControl)
	{
		return item is IItemComposite composite
			? new ItemCompositeViewModel(composite, treeControl)
			: new ItemViewModel(item, treeControl);
	}

	/// <summary>
	/// The item of the node; null for a folder of categories.
	/// </summary>
	public IItem Item { get; }

	/// <summary>
	/// The tree the node belongs to.
	/// </summary>
	public TreeControl OwnerTreeControl { get; }

	/// <summary>
	/// The node that holds this one; null for a root.
	/// </summary>
	public ItemCompositeViewModel ParentViewModel { get; internal set; }

	/// <summary>
	/// The nearest node above this one that stands for an item rather than a folder.
	/// </summary>
	public ItemCompositeViewModel ParentItemCompositeViewModel
	{
		get
		{
			var parent = ParentViewModel;
			while (parent is Category)
			{
				parent = parent.ParentViewModel;
			}

			return parent;
		}
	}

	/// <summary>
	/// The nodes under this one.
	/// </summary>
	public ChildrenObservableCollection Children { get; }

	#region Отображение

	public virtual string Text
	{
		get => Item?.Text;
		set
		{
			if (Item == null || Item.Text == value)
			{
				return;
			}

			Item.Text = value;
			OnPropertyChanged(nameof(Text));
		}
	}

	public virtual Color TextColor
	{
		get
		{
			var color = Item?.TextColor ?? CwColor.None;
			return color == CwColor.None
				? System.Windows.SystemColors.ControlTextBrush.Color
				: Color.FromArgb(color.A, color.R, color.G, color.B);
		}
		set
		{
			if (Item != null)
			{
				Item.TextColor = new CwColor(value.A, value.R, value.G, value.B);
			}
		}
	}

	/// <summary>
	/// Images of the item, when the tree shows images.
	/// </summary>
	public virtual IEnumerable<ImageSource> Images
	{
		get
		{
			var images = new List<ImageSource>();
			if (Item != null && OwnerTreeControl.ShowImages && OwnerTreeControl.ShowItemImage)
			{
				ImageEnumsToImageSources(Item.Images, images);
			}

			return images;
		}
	}

	/// <summary>
	/// The description of the item, shown as its tool tip.
	/// </summary>
	public virtual string ToolTip => Item?.Description;

	/// <summary>
	/// Adds the images of <paramref name="enums"/> found in the image cache to <paramref name="list"/>.
	/// </summary>
	protected static void ImageEnumsToImageSources(IEnumerable<Enum> enums, List<ImageSource> list)
	{
		if (enums == null)
		{
			return;
		}

		var cache = CwPlatform.ResolveNotNull<IImageSourceCache>();
		foreach (var image in enums)
		{
			var source = cache.GetImage(image)?.ToImageSource();
			if (source != null)
			{
				list.Add(source);
			}
		}
	}

	/// <summary>
	/// Tells the node and the folders above it that their images are to be read again.
	/// </summary>
	protected void NotifyTreeImagesChanged()
	{
		for (ItemViewModel node = this; node != null; node = node.ParentViewModel)
		{
			node.OnPropertyChanged(nameof(Images));
		}
	}

	#endregion

	#region Состояние

	public bool IsExpanded
	{
		get => _isExpanded;
		set
		{
			if (_isExpanded == value)
			{
				return;
			}

			_isExpanded = value;
			OnPropertyChanged(nameof(IsExpanded));
			OnPropertyChanged(nameof(Images));
		}
	}

	public bool IsSelected
	{
		get => _isSelected;
		set
		{
			if (_isSelected == value)
			{
				return;
			}

			_isSelected = value;
			OnPropertyChanged(nameof(IsSelected));
			OwnerTreeControl.OnNodeSelectionChanged(this);
		}
	}

	/// <summary>
	/// Whether the node shows a check box: the tree shows check boxes and the item can be checked
	/// (a folder, when one of its nodes can).
	/// </summary>
	public bool IsCheckable => OwnerTreeControl.CheckBoxes && (Item?.IsCheckable ?? IsChildrenCheckable);

	/// <summary>
	/// Whether one of the nodes under this one shows a check box.
	/// </summary>
	public bool IsChildrenCheckable => Children.Any(child => child.IsCheckable);

	public virtual bool? IsChecked
	{
		get => Item != null ? Item.IsChecked : _isChecked;
		set
		{
			if (Item != null)
			{
				Item.IsChecked = value;
			}
			else
			{
				_isChecked = value;
			}

			OnCheckedChanged();
		}
	}

	protected virtual void OnCheckedChanged()
	{
		OnPropertyChanged(nameof(IsChecked));
		// A folder shows the state of its nodes, so it is read again.
		(ParentViewModel as Category)?.OnPropertyChanged(nameof(IsChecked));
		OwnerTreeControl.OnAfterCheck();
	}

	/// <summary>
	/// Whether the item is visible: the item says so and the tree's visibility filter keeps it.
	/// </summary>
	public bool IsVisible => IsVisibleInner(this);

	/// <summary>
	/// Whether the item passes the tree's filter, or a node under it does.
	/// </summary>
	public bool IsFiltered => IsFilteredInner(this);

	/// <summary>
	/// Whether the node is shown: it is visible and passes the filter, or the tree shows the
	/// items that do not pass it.
	/// </summary>
	public bool IsShow => IsShowInner(this);

	/// <summary>
	/// Opacity of the node: items that do not pass the filter are shown dimmed.
	/// </summary>
	public double Opacity => IsFiltered ? 1d : OwnerTreeControl.FiltredItemsOpacity;

	protected virtual bool IsVisibleInner(ItemViewModel viewModel)
	{
		var item = viewModel.Item;
		if (item == null)
		{
			return true;
		}

		return item.IsVisible && (OwnerTreeControl.VisibilityFilter?.Invoke(item) ?? true);
	}

	protected virtual bool IsFilteredInner(ItemViewModel viewModel)
	{
		var item = viewModel.Item;
		if (item == null || OwnerTreeControl.Filter == null)
		{
			return true;
		}

		return OwnerTreeControl.Filter(item) || viewModel.Children.Any(child => child.IsFiltered);
	}

	protected virtual bool IsShowInner(ItemViewModel viewModel)
	{
		return viewModel.IsVisible && (viewModel.IsFiltered || OwnerTreeControl.ShowFiltredItems);
	}

	/// <summary>
	/// Tells the tree that visibility, filtering and showing are to be read again, here and below.
	/// </summary>
	public void RefreshVisibility()
	{
		OnPropertyChanged(nameof(IsVisible));
		OnPropertyChanged(nameof(IsFiltered));
		OnPropertyChanged(nameof(IsShow));
		OnPropertyChanged(nameof(Opacity));
		foreach (var child in Children)
		{
			child.RefreshVisibility();
		}
	}

	#endregion

	#region Групповое обновление

	/// <summary>
	/// Whether the node is in a batch update, during which its children hold their notifications.
	/// </summary>
	public bool IsInUpdate => _updateCount > 0;

	public void StartUpdate()
	{
		_updateCount++;
		Children.StartUpdate();
	}

	/// <summary>
	/// Starts a batch update of a node that is about to be put into a parent that is in one.
	/// </summary>
	public void StartUpdateBeforeInsertion()
	{
		// The parent ends this update when its own update ends.
		_updateStartedByParent = true;
		StartUpdate();
	}

	public void EndUpdate()
	{
		if (_updateCount == 0)
		{
			return;
		}

		_updateCount--;
		if (_updateCount == 0)
		{
			foreach (var child in Children.Where(child => child._updateStartedByParent).ToList())
			{
				child._updateStartedByParent = false;
				child.EndUpdate();
			}
		}

		Children.EndUpdate();
		if (_updateCount == 0)
		{
			OnEndUpdate();
		}
	}

	protected virtual void OnEndUpdate()
	{
		RefreshVisibility();
	}

	#endregion

	#region Построение и события

	/// <summary>
	/// Finishes the node after its children are built: the expand state of the tree's expand
	/// filter or sort table.
	/// </summary>
	public virtual void BuildViewModel()
	{
		if (Item != null)
		{
			var expand = OwnerTreeControl.GetInitialExpandState(this);
			if (expand.HasValue)
			{
				IsExpanded = expand.Value;
			}
		}
	}

	/// <summary>
	/// Stops following the item's changes; called when the node leaves the tree.
	/// </summary>
	protected internal virtual void UnsubscribeEvent()
	{
		if (_isSubscribed && Item != null)
		{
			CwPropertyChangedEventManager.RemoveListener(Item, this, string.Empty);
			_isSubscribed = false;
		}
	}

	public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
	{
		if (managerType != typeof(CwPropertyChangedEventManager))
		{
			return false;
		}

		var propertyName = (e as PropertyChangedEventArgs)?.PropertyName;
		var dispatcher = OwnerTreeControl.Dispatcher;
		if (dispatcher.CheckAccess())
		{
			OnItemPropertyChanged(propertyName);
		}
		else
		{
			dispatcher.Invoke(() => OnItemPropertyChanged(propertyName));
		}

		return true;
	}

	private void OnItemPropertyChanged(string propertyName)
	{
		switch (propertyName)
		{
			case "Text":
			case "Name":
				OnPropertyChanged(nameof(Text));
				break;
			case "TextColor":
				OnPropertyChanged(nameof(TextColor));
				break;
			case "Images":
				NotifyTreeImagesChanged();
				break;
			case "IsChecked":
				OnPropertyChanged(nameof(IsChecked));
				break;
			case "IsVisible":
				RefreshVisibility();
				break;
			case "Description":
				OnPropertyChanged(nameof(ToolTip));
				break;
			default:
				// An unnamed change may concern anything the node shows.
				if (string.IsNullOrEmpty(propertyName))
				{
					OnPropertyChanged(string.Empty);
				}

				break;
		}
	}

	#endregion

	/// <summary>
	/// Whether the node stands for <paramref name="value"/>.
	/// </summary>
	public virtual bool IsItemEquals(IItem value)
	{
		return Item != null && Equals(Item, value);
	}

	/// <summary>
	/// Commands of the context menu of the node for the selected items.
	/// </summary>
	public virtual List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
	{
		return Item == null
			? new List<ContextMenuCommandItem>()
			: (Item.GetMenuItems(isReadOnly, selectedObjects) ?? Enumerable.Empty<ContextMenuCommandItem>()).ToList();
	}

	/// <summary>
	/// The items of type <typeparamref name="T"/> of the nodes under this one; with
	/// <paramref name="throughCategories"/> the nodes in folders too, with
	/// <paramref name="onlyShown"/> only the shown nodes.
	/// </summary>
	public IList<T> GetItems<T>(bool throughCategories, bool onlyShown) where T : class
	{
		var result = new List<T>();
		foreach (var child in Children)
		{
			if (onlyShown && !child.IsShow)
			{
				continue;
			}

			if (child is Category)
			{
				if (throughCategories)
				{
					result.AddRange(child.GetItems<T>(true, onlyShown));
				}

				continue;
			}

			if (child.Item is T item)
			{
				result.Add(item);
			}
		}

		return result;
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected virtual void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	public override string ToString() => Text ?? string.Empty;
}
