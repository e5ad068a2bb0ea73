/*
 * Represents a named folder node that groups item view models under a category path; it wraps no
 * item of its own. Its checked, visible, filtered and shown states are derived from its children.
 * When it loses its last child while attached to a parent, it unsubscribes and removes itself from
 * that parent, then raises IsVisible, IsFiltered and IsShow, and the first two are forwarded to a
 * parent category. While the collection is in an update batch, this work waits for OnEndUpdate.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Prisarix.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel;

internal sealed class Category : ItemCompositeViewModel
{
	/// <summary>
	/// Set while SetChildrenChecked writes to the children, so this category's OnCheckedChanged is
	/// suppressed during the loop and raised once afterwards.
	/// </summary>
	private bool _isChildChecking;
	private string _text;

	public Category(TreeControl ownerTreeControl)
		: base(null, ownerTreeControl)
	{
		Children.CollectionChanged += ChildrenCollectionChanged;
	}

	void ChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		if (IsInUpdate)
			return;

		ChildrenCollectionChanged();
		NotifyTreeImagesChanged();
	}

	#region Overrides of ItemViewModel

	public override bool? IsChecked
	{
		get
		{
			if (!IsChildrenCheckable) return base.IsChecked;

			return GetChildrenIsChecked();
		}
		set
		{
			if (IsChildrenCheckable) SetChildrenChecked(value);
			base.IsChecked = value;
		}
	}

	protected override void OnCheckedChanged()
	{
		if (_isChildChecking) return;

		base.OnCheckedChanged();
	}

	void SetChildrenChecked(bool? value)
	{
		_isChildChecking = true;
		foreach (ItemViewModel child in Children)
			child.IsChecked = value;
		_isChildChecking = false;
		OnCheckedChanged();
	}

	/// <summary>
	/// Returns the one value all children share, and null otherwise. For example, {true, true}
	/// gives true, {true, false} gives null, and no children also gives null.
	/// </summary>
	bool? GetChildrenIsChecked()
	{
		var isCheckedList = Children.Select(child => child.IsChecked).Distinct().ToList();
		if (isCheckedList.Count != 1) return null;
		return isCheckedList.FirstOrDefault();
	}

	#endregion

	protected override void OnEndUpdate()
	{
		base.OnEndUpdate();
		ChildrenCollectionChanged();
	}

	private void ChildrenCollectionChanged()
	{
		if (ParentViewModel == null) return;
		if (Children.Count == 0 && ParentViewModel.Children.Contains(this))
		{
			UnsubscribeEvent();
			ParentViewModel.Children.Remove(this);
		}

		OnPropertyChanged("IsVisible");
		OnPropertyChanged("IsFiltered");
		OnPropertyChanged("IsShow");
	}

	#region Implementation of ItemViewModel

	protected override void OnPropertyChanged(string propertyName)
	{
		//Если категория вызвала событие изменения свойств, то необходимо их пробросить на родительскую категорию
		//дабы соответсвующие свойства родительской категории пересчитались
		if (propertyName == "IsVisible" || propertyName == "IsFiltered")
			(ParentViewModel as Category)?.OnPropertyChanged(propertyName);

		base.OnPropertyChanged(propertyName);
	}

	public override IEnumerable<ImageSource> Images
	{
		get
		{
			var images = new List<ImageSource>();
			Kit.ImageContainer.IImageSource folderImage =
				CwPlatform.ResolveNotNull<IImageSourceCache>()
				.GetImage(IsExpanded ? Prisarix.Platform.Images.FolderOpen : Prisarix.Platform.Images.FolderClose);
			images.Add(folderImage?.ToImageSource());
			images.AddRange(base.Images);
			if (AdditionalTreeImages != null)
				images.AddRange(AdditionalTreeImages);
			return images;
		}
	}

	public override string Text
	{
		get { return _text; }
		set
		{
			_text = value;
			OnPropertyChanged("Text");
		}
	}

	/// <summary>
	/// Always uses the system control text color; assignments are ignored.
	/// </summary>
	public override Color TextColor
	{
		get { return SystemColors.ControlTextBrush.Color; }
		set { }
	}

	/// <summary>
	/// Left empty so BuildViewModel does not run the base CategoryInit, which would clear the
	/// children this category already holds.
	/// </summary>
	protected override void CategoryInit()
	{
	}

	protected override bool IsShowInner(ItemViewModel viewModel)
	{
		return Children.Any(itemViewModel => itemViewModel.IsShow);
	}

	/// <summary>
	/// All is true on an empty sequence and Any is false, so a category with no children counts as
	/// filtered but neither shown nor visible.
	/// </summary>
	protected override bool IsFilteredInner(ItemViewModel viewModel)
	{
		return Children.All(itemViewModel => itemViewModel.IsFiltered);
	}

	protected override bool IsVisibleInner(ItemViewModel viewModel)
	{
		return Children.Any(itemViewModel => itemViewModel.IsVisible);
	}

	/// <summary>
	/// The menu comes from the first selected object only; an empty selection yields an empty list.
	/// </summary>
	public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
	{
		var menuItems = new List<ContextMenuCommandItem>();
		if (selectedObjects.Count == 0) return menuItems;
		menuItems.AddRange(selectedObjects[0].GetMenuItems(isReadOnly, selectedObjects));
		return menuItems;
	}

	public IEnumerable<ImageSource> AdditionalTreeImages
	{
		get
		{
			// Returns null unless the parent composite has recorded a child implementing
			// IItemResolvableForCategories. The first such item found resolves one image set for
			// all of them.
			if (ParentItemCompositeViewModel is not { ChildrenHasItemAdditionalImages: true }) return null;
			var list = new List<ImageSource>();
			if (ParentItemCompositeViewModel.ChildrenHasItemAdditionalImages)
			{
				IList<IItemResolvableForCategories> childrenImageProviders = GetItems<IItemResolvableForCategories>(true, false);
				var enums = childrenImageProviders.FirstOrDefault()?.ResolveImageForCategory(childrenImageProviders);
				if (enums != null) ImageEnumsToImageSources(enums, list);
			}

			return list;
		}
	}

	/// <summary>
	/// A category wraps no item, so it never matches one, and lookups by IsItemEquals pass over
	/// categories.
	/// </summary>
	public override bool IsItemEquals(IItem value)
	{
		return false;
	}
	#endregion
}
