/*
 * WPF control that shows a DbKit as a tree next to a property grid and an optional picture; it is
 * registered as the custom property control for DbKit. Selecting an object clears the tree and
 * moves the weak structure-changed subscription from the old kit to the new one. It then loads the
 * kit as the tree root, expands it, and sets up the picture and the permanent menu items. Tree
 * selection drives the property grid and the per-item toolbar, and grid edits save the object and
 * raise PropertyChanged. Structure-change events re-run the filter and expand the tree.
 * KitStructViewerModel serves as DataContext and holds the toolbar collections, image and flags.
 */
using JetBrains.Annotations;
using Prisarix.Controls.UI;
using Prisarix.Data.DbObjects;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.SaveFormPosition;
using Prisarix.Studio.WPF.TreeControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
/// Interaction logic for KitStructViewer.xaml
/// </summary>
[DbPropertyCustomControl(typeof(DbKit))]
public sealed partial class KitStructViewer : ICwWeakEventListener, IKitStructViewer, IDbPropertyCustomControl
{
  /// <summary>
  /// The item being edited; the tree root is its Object, and the subscription helpers below read
  /// this field.
  /// </summary>
  IItemObject? _itemObject;
  private readonly IFilterControlManager _filterControlManager;

  /// <summary>
  /// These accessors throw when the named XAML element has not been assigned, instead of failing
  /// later on a null.
  /// </summary>
  private TreeControl TreeControlInner => _treeControl ?? throw new NullReferenceException();

  private StructureComposePropertyPageControl StructurePropertyGridInner => _structurePropertyGrid ?? throw new NullReferenceException();

  private SaveGridSplitter GridSplitterVerticalInner => _gridSplitterVertical ?? throw new NullReferenceException();

  /// <summary>
  /// Key under which the layout position is saved; SetStructViewerPicture switches it depending on
  /// whether a picture is shown.
  /// </summary>
  public string SaveFormPositionName { get; set; } = "kitStructViever";

  public KitStructViewer(IFilterControlManager filterControlManager)
  {
    InitializeComponent();
    // The model holds the tree control so that its Up and Down commands can move the selected tree
    // item.
    StructViewer = new KitStructViewerModel(TreeControlInner);
    DataContext = StructViewer;
    TreeControlInner.SelectionChanged += TreeControlSelectionChanged;
    StructurePropertyGridInner.PropertyValueChanged += PropertyGridPropertyValueChanged;
    // Items other than DbKitItem always expand; a DbKitItem expands only if it allows it.
    TreeControlInner.ExpandFilter = item => item is not DbKitItem db || db.AllowExpand;
    Guard.ThrowIf.Argument.IsNull(filterControlManager);
    _filterControlManager = filterControlManager;
  }

  void TreeControlSelectionChanged(object? sender, EventArgs e)
  {
    // Reset first so that selecting anything other than a DbKitItem disables moving.
    StructViewer.CanMoveKits = false;
    // When the kit itself is selected, the grid receives the IItemObject wrapper rather than the
    // bare kit, so edits go through the data object; with no selection the grid is cleared.
    StructurePropertyGridInner.SelectObject(TreeControlInner.SelectedItems.Length != 0 ? TreeControlInner.SelectedItems[0] == _itemObject.Object ? _itemObject as IItem ?? throw new NullReferenceException() : TreeControlInner.SelectedItems[0] : null);

    StructViewer.ToolStripItems.Clear();

    if (TreeControlInner.SelectedItems.Length != 0 && TreeControlInner.SelectedItems[0] is DbKitItem func)
    {
      // The menu offered depends on read-only mode.
      var items = ((Item)func).GetMenuItems(IsReadOnly);

      if (items is not null && items.Count != 0)
        foreach (var item in items)
          StructViewer.ToolStripItems.Add(item);

      StructViewer.CanMoveKits = func.CanMove;
    }
  }

  KitStructViewerModel StructViewer { get; }

  void PropertyGridPropertyValueChanged(object? s, EventArgs eventArgs)
  {
    // The edit is saved through the data object, and the picture is refreshed because the kit's
    // bitmap may have changed.
    if (_itemObject is IDataObject item)
      item.SaveObject(item.Object);

    SetStructViewerPicture(_itemObject?.Object as DbKit);

    OnPropertyChanged();
  }

  void KitStructureChanged(object? sender, EventArgs e)
  {
    // The filter manager may have no filter for this sender, in which case only the expand and the
    // notification run.
    _filterControlManager.GetFilter(sender)?.Filter(this, sender);
    TreeControlInner.ExpandAll();
    OnPropertyChanged();
  }

  public event EventHandler? PropertyChanged;

  public void RefreshPropertyGrid()
  {
    _structurePropertyGrid?.RefreshPropertyGrid();
  }

  void OnPropertyChanged()
  {
    PropertyChanged?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// The getter reads the grid, while the setter pushes the flag to the model, the grid and the
  /// tree so that all three agree.
  /// </summary>
  public bool IsReadOnly
  {
    get => StructurePropertyGridInner.IsReadOnly;
    set
    {
      StructViewer.IsReadOnly = value;
      StructurePropertyGridInner.IsReadOnly = value;
      TreeControlInner.IsReadOnly = value;
    }
  }

  IPropertyGridControl IDbPropertyCustomControl.PropertyGrid => StructurePropertyGridInner.PropertyGrid ?? throw new NullReferenceException();

  public bool ShowDescription
  {
    get => StructurePropertyGridInner.ShowDescription;
    set => StructurePropertyGridInner.ShowDescription = value;
  }

  public DataBaseWindow? ParentForm { get; set; }

  void SubscribeKit() => (_itemObject?.Object as DbKit)?.SubscribeStructureChanged(this);

  void UnsubscribeKit() => (_itemObject?.Object as DbKit)?.UnSubscribeStructureChanged(this);

  void IDbPropertyCustomControl.SelectObject(IItemObject? itemObject)
  {
    TreeControlInner.ClearTree();
    StructViewer.PermanentToolStripItems.Clear();

    // The sort order of a previously shown kit is dropped before the new one is loaded.
    if (_itemObject is not null)
      TreeControlInner.ItemSorter = null;

    // Must run before _itemObject is replaced, because UnsubscribeKit reads the old kit from that
    // field.
    UnsubscribeKit();
    _itemObject = itemObject;
    SubscribeKit();

    StructurePropertyGridInner.SelectObject(itemObject);

    if (itemObject is not null)
    {
      var myKit = itemObject.Object as DbKit;

      if (myKit?.KitCategoryComparer is not null)
        TreeControlInner.NodeTextSorter = myKit.KitCategoryComparer;

      TreeControlInner.AddRoot(myKit);
      TreeControlInner.ExpandAll();

      if (myKit is not null)
      {
        SetStructViewerPicture(myKit);

        if (myKit is IItemPermanentMenuItems)
          foreach (var item in (myKit as IItemPermanentMenuItems).GetPermanentMenuItems(false))
            StructViewer.PermanentToolStripItems.Add(item);
      }
    }
    else
      TreeControlInner.ClearTree();

    // The last column of the splitter's parent Grid holds the picture; a MaxWidth of 0 collapses
    // it when the kit has no bitmap.
    if (!StructViewer.ShowPicture)
      ((Grid)GridSplitterVerticalInner.Parent).ColumnDefinitions.Last().MaxWidth = 0d;
    else
      ((Grid)GridSplitterVerticalInner.Parent).ColumnDefinitions.Last().MaxWidth = double.MaxValue;

    StructurePropertyGridInner.PropertyGrid?.RefreshPropertyGrid();
  }

  void SetStructViewerPicture(DbKit? kit)
  {
    StructViewer.SetImage(kit);
    // ShowPicture true selects "kitStructVieverWithoutImage" and false selects "kitStructViever",
    // so the two layouts are saved separately.
    SaveFormPositionName = StructViewer.ShowPicture ? "kitStructVieverWithoutImage" : "kitStructViever";
  }

  void ButtonClick(object? sender, RoutedEventArgs e)
  {
    // Captured before the command runs so that the same object can be reselected afterwards,
    // rebuilding the tree and the toolbars.
    var item = _itemObject;

    if ((e.Source as FrameworkElement)?.DataContext is ContextMenuCommandItem command)
      command.ClickDelegate(new MenuItemClickEventArgs(new List<IItem>(), TreeControlInner));

    ((IDbPropertyCustomControl)this).SelectObject(item);
  }

  public ITreeControl TreeControl => _treeControl;

  /// <summary>
  /// Only the DbKit structure-changed manager is handled; returning false tells the weak event
  /// manager that the event was not consumed.
  /// </summary>
  public bool ReceiveWeakEvent(Type managerType, [CanBeNull] object sender, EventArgs e)
  {
    if (managerType == typeof(DbKit.DbKitStructureChangedWeakEventManager))
    {
      KitStructureChanged(sender, e);
      return true;
    }

    return false;
  }
}

/// <summary>
/// Binding source for the viewer: it holds the toolbar collections, the kit picture and the
/// read-only and move flags, and raises PropertyChanged on each setter.
/// </summary>
sealed class KitStructViewerModel : System.ComponentModel.INotifyPropertyChanged
{
  readonly TreeControl _treeControl;

  System.Windows.Media.ImageSource? _image;

  bool _showPicture;

  bool _isReadOnly;

  bool _canMoveKits;


  public KitStructViewerModel(TreeControl treeControl)
  {
    Guard.ThrowIf.Argument.IsNull(treeControl);

    _treeControl = treeControl;

    ToolStripItems = [];
    PermanentToolStripItems = [];

    // Fixed Up and Down commands whose clicks do nothing unless CanMoveKits is set.
    MoveToolStripItems = new()
    {
      new("_UpButton", null, null, null) { Image = Images.МаркерСписка, ClickDelegate = _ => UpButtonClick() },
      new("_DownButton", null, null, null) { Image = Images.МаркерСписка_Стрелка_25, ClickDelegate = _ => DownButtonClick() }
    };
  }

  void UpButtonClick()
  {
    if (CanMoveKits)
      _treeControl.MoveUpSelectedItem();
  }

  void DownButtonClick()
  {
    if (CanMoveKits)
      _treeControl.MoveDownSelectedItem();
  }

  public void SetImage(DbKit? kit)
  {
    // ShowPicture is set false first so that a kit without a bitmap hides the picture; Image keeps
    // its previous value in that case.
    ShowPicture = false;
    if (kit?.HasBitmap != true)
      return;

    Image = kit.Bitmap?.ToImageSource();
    ShowPicture = true;
  }

  public ImageSource? Image
  {
    get => _image;
    set
    {
      _image = value;
      OnPropertyChanged(nameof(Image));
    }
  }

  public bool ShowPicture
  {
    get => _showPicture;
    set
    {
      _showPicture = value;
      OnPropertyChanged(nameof(ShowPicture));
    }
  }

  public System.Collections.ObjectModel.ObservableCollection<ContextMenuCommandItem> ToolStripItems { get; }

  public System.Collections.ObjectModel.ObservableCollection<ContextMenuCommandItem> PermanentToolStripItems { get; }

  public System.Collections.ObjectModel.ObservableCollection<ContextMenuCommandItem> MoveToolStripItems { get; private set; }

  public bool IsReadOnly
  {
    get => _isReadOnly;
    set
    {
      _isReadOnly = value;
      OnPropertyChanged(nameof(IsReadOnly));
    }
  }

  public bool CanMoveKits
  {
    get => _canMoveKits;
    set
    {
      _canMoveKits = value;
      OnPropertyChanged(nameof(CanMoveKits));
    }
  }

  public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

  public void OnPropertyChanged(string property)
    => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
}
