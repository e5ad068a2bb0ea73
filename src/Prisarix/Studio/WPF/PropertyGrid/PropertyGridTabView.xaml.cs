/*
 * Shows the properties of one or more selected objects either in a single property grid or, when
 * the object has more than one tab, in a tab control built for that selection. Select and
 * SelectObjects gather tab names from the object's custom property descriptors and extra tab
 * groups from properties marked with PropertyTabsAttribute. They then either show the default grid
 * or rebuild the tabs, with one PropertyGridView per named tab and one nested PropertyGridTabView
 * per object group. Value-change events from each tab are forwarded through this view's own
 * PropertyValueChanged. A static cache keyed by the selected object's type name remembers the last
 * chosen tab.
 */
using Prisarix.Studio.Tree;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Studio.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using static Prisarix.Kit.Reflection.TypeExtensionUtils;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Studio.WPF.SaveFormPosition;
using JetBrains.Annotations;
using Prisarix;
using Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.WPF.PropertyGrid
{
  public partial class PropertyGridTabView : IPropertyGridControl
  {
    /// <summary>
    /// False until FillObjectsTabControl finishes adding tabs, so selection changes made while tabs
    /// are being built are not saved to SelectedTabCash.
    /// </summary>
    private bool _tabControlInitialized;
    /// <summary>
    /// The grid that RefreshPropertyGrid targets: the default grid in single-grid mode, otherwise
    /// the PropertyGridView found in the first tab.
    /// </summary>
    private PropertyGridView _mainPropertyGrid;
    object _currentObject;
    object _parentForm;

    /// <summary>
    /// Default grid, shown directly when no tabs are needed; it also supplies
    /// SelectedPropertyDescriptor.
    /// </summary>
    public PropertyGridView PropertyGrid { get; } = new PropertyGridView { IsOnTab = false, Name="_defaultGrid" };

    public TabControl TabControl { get; } = new TabControl();

    /// <summary>
    /// When false, no tabs are collected and Select always falls back to the single default grid.
    /// </summary>
    public bool IsHaveTab { get; set; } = true;

    public string DefaultTabName { get; set; } = LocalizationManager.Localize(PlatformLocalizationDictionary.Main);

    public PropertyGridTabView()
    {
      InitializeComponent();
      // The default grid's events are forwarded here once; tab grids are subscribed and
      // unsubscribed on every rebuild.
      TabControl.SelectionChanged += TabControl_SelectionChanged;
      PropertyGrid.PropertyValueChanged += OnPropertyValueChanged;
    }

    private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // SelectionChanged is a routed event, so selectors nested inside a tab raise it here too;
      // only changes from this TabControl are handled. A null argument is treated as coming from
      // the TabControl.
      if (e != null && e.Source != TabControl)
        return;

      if (TabControl.SelectedIndex != -1 && _tabControlInitialized)
        SaveSelectedTab();

      if (TabControl.SelectedItem is TabItem selectedItem)
      {
        // Only the direct logical children of the tab content are searched, which finds a
        // PropertyGridView placed in a tab's inner Grid.
        var tabPropGrid = FindInLogicalTree(selectedItem.Content as DependencyObject, typeof(PropertyGridView)) as PropertyGridView;
        tabPropGrid?.RefreshPropertyGrid();
      }
    }

    public bool ShowToolStrip { get; set; }

    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Example: tabs "" and "Advanced" with no object tabs produce two tabs, the first headed
    /// DefaultTabName. A single tab name and no object tabs keep the default grid.
    /// </summary>
    public void Select(object selectedItem)
    {
      _currentObject = selectedItem;

      Dictionary<string, List<object>> objectTabs = null;
      List<string> tabs = null;
      if (IsHaveTab)
      {
        tabs = CollectTabs(selectedItem);
        objectTabs = CollectObjectTabs(new[] { selectedItem });
      }

      if (tabs == null || tabs.Count == 1 || tabs.Count == 0)
      {
        if (objectTabs == null || objectTabs.Count == 0)
        {
          PropertyGrid.IsReadOnly = IsReadOnly;
          PropertyGrid.Select(selectedItem);
          Content = PropertyGrid;
          _mainPropertyGrid = PropertyGrid;
          return;
        }
      }

      // Read before Items.Clear, so the user's current tab can be reselected after the rebuild.
      var propertyTabSelectedIndex = TabControl.SelectedIndex;

      // Detaches the old tab grids before they are dropped, so they stop forwarding value changes.
      UnsubscribePrpValueChanged();

      TabControl.Items.Clear();
      Content = TabControl;
      FillTabControl(tabs, selectedItem);
      FillObjectsTabControl(objectTabs);

      PropertyGrid.ParentForm = ParentForm;    
      // This path is reached only when at least one tab was added, so Items[0] exists.
      _mainPropertyGrid = FindInVisualTreeDown(((TabItem)TabControl.Items[0]).Content as DependencyObject, typeof(PropertyGridView)) as PropertyGridView;

      // Runs after FillObjectsTabControl, so a still-valid previous index wins over the index
      // restored from SelectedTabCash.
      if (propertyTabSelectedIndex < TabControl.Items.Count && propertyTabSelectedIndex >= 0)
        TabControl.SelectedIndex = propertyTabSelectedIndex;

      SubscribePrpValueChanged();
    }

    private void UnsubscribePrpValueChanged()
    {
      foreach (TabItem tabItem in TabControl.Items)
      {
        // Depth-first search; a nested PropertyGridTabView matches itself, so its forwarded events
        // are passed up again.
        var propertyGridControl = FindInVisualTreeDown(tabItem.Content as DependencyObject, typeof(IPropertyGridControl)) as IPropertyGridControl;
        if (propertyGridControl != null)
          propertyGridControl.PropertyValueChanged -= OnPropertyValueChanged;
      }
    }

    private void SubscribePrpValueChanged()
    {
      foreach (TabItem tabItem in TabControl.Items)
      {
        var propertyGridControl = FindInVisualTreeDown(tabItem.Content as DependencyObject, typeof(IPropertyGridControl)) as IPropertyGridControl;
        if (propertyGridControl != null)
          propertyGridControl.PropertyValueChanged += OnPropertyValueChanged;
      }
    }

    /// <summary>
    /// Returns the first direct logical child whose type is assignable from the given type; deeper
    /// descendants are not searched.
    /// </summary>
    private static DependencyObject FindInLogicalTree(DependencyObject obj, Type type)
    {
      foreach (var child in LogicalTreeHelper.GetChildren(obj))
      {
        if (child.GetType().IsAssignableFrom(type))
          return child as DependencyObject;
      }

      return null;
    }

    /// <summary>
    /// Pre-order depth-first search that includes the start object itself and returns the first
    /// instance of the type, or null.
    /// </summary>
    private static DependencyObject FindInVisualTreeDown(DependencyObject obj, Type type)
    {
      if (obj == null)
        return null;

      if (type.IsInstanceOfType(obj))
        return obj;

      for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
      {
        var child = FindInVisualTreeDown(VisualTreeHelper.GetChild(obj, i), type);
        if (child != null)
          return child;
      }

      return null;
    }

    public void SelectObjects(object[] selectedItems, Type typeDescriptor = null)
    {
      // An empty selection or a null first item is ignored, leaving the current display unchanged.
      if (selectedItems == null || selectedItems.Length == 0 || selectedItems[0] == null)
        return;

      _currentObject = selectedItems[0];

      Dictionary<string, List<object>> objectTabs = null;
      List<string> tabs = null;
      if (IsHaveTab)
      {
        // Tab names come from the first selected item only, while object tabs are gathered from
        // all items.
        tabs = CollectTabs(selectedItems[0]);
        objectTabs = CollectObjectTabs(selectedItems);
      }

      if (tabs == null || tabs.Count == 1 || tabs.Count == 0)
      {
        if (objectTabs == null || objectTabs.Count == 0)
        {
          PropertyGrid.IsReadOnly = IsReadOnly;
          PropertyGrid.SelectObjects(selectedItems, typeDescriptor);
          Content = PropertyGrid;
          _mainPropertyGrid = PropertyGrid;
          return;
        }
      }

      UnsubscribePrpValueChanged();

      var dispatcher = Dispatcher;
      ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
      // The rebuild is queued on the dispatcher, so _mainPropertyGrid and the subscriptions stay
      // stale until it runs. Unlike Select, the previous tab index is not restored here.
      dispatcher.BeginInvoke((Action) (() =>
      {
        TabControl.Items.Clear();
        Content = TabControl;
        FillTabControl(tabs, selectedItems, typeDescriptor);
        FillObjectsTabControl(objectTabs);
        _mainPropertyGrid =
          FindInVisualTreeDown(((TabItem) TabControl.Items[0]).Content as DependencyObject,
              typeof(PropertyGridView)) as PropertyGridView;

        SubscribePrpValueChanged();             
      }));
    }

    private Dictionary<string, List<object>> CollectObjectTabs(object[] selectedItems)
    {
      var tabs = new Dictionary<string, List<object>>();
      // Union drops duplicates, so an object that is both selected and an extension value is
      // scanned once.
      var objects = GetExtensionObjects(selectedItems).Union(selectedItems).ToList();
      foreach (var item in objects)
      {
        foreach (PropertyDescriptor prp in TypeDescriptor.GetProperties(item))
        {
          var attr = prp.Attributes[typeof(PropertyTabsAttribute)] as PropertyTabsAttribute;
          if (attr == null) continue;

          // With an Application list, the property counts only if the current application type is
          // in it. ExceptApplication then excludes any listed type.
          if (attr.Application != null)
          {
            var apply = false;
            foreach (var enumValue in attr.Application)
              if (enumValue == ApplicationInformation.ApplicationType)
              {
                apply = true;
                break;
              }

            if (!apply)
              continue;
          }

          if (attr.ExceptApplication != null)
          {
            var notApply = false;
            foreach (var enumValue in attr.ExceptApplication)
              if (enumValue == ApplicationInformation.ApplicationType)
              {
                notApply = true;
                break;
              }

            if (notApply)
              continue;
          }

          // Collection tabs group each IItem under its Text, so items with equal Text from
          // different objects share one tab.
          if (attr is PropertyTabsCollectionAttribute)
          {
            var collection = prp.GetValue(item) as IEnumerable<IItem>;
            if (collection == null) continue;

            foreach (IItem tab in collection)
            {
              if (!tabs.TryGetValue(tab.Text, out var tabObjects))
              {
                tabObjects = new List<object>();
                tabs.Add(tab.Text, tabObjects);
              }
              tabObjects.Add(tab);
            }
            continue;
          }

          // The entry is created before the value is checked, so a null or value-type result
          // leaves it short and it is later dropped.
          if (!tabs.TryGetValue(attr.ToString(), out var objArray))
          {
            objArray = new List<object>();
            tabs.Add(attr.ToString(), objArray);
          }

          var value = prp.GetValue(item);
          if (value != null && !(value is ValueType))
            objArray.Add(value);
        }
      }

      var result = new Dictionary<string, List<object>>();
      foreach (var item in tabs)
      {
        // Keeps only groups with one object per selected item. Example: with three selected
        // objects, a group holding two values is dropped. With Select on one object, an extension
        // object adding a second value also causes its group to be dropped.
        if (item.Value.Count == selectedItems.Length)
        {
          result.Add(item.Key, item.Value);
        }
      }

      return result;
    }

    private static List<object> GetExtensionObjects(IEnumerable<object> selectedItems)
    {
      var extensionItems = new List<object>();
      foreach (var obj in selectedItems)
      {
        if (obj == null)
          continue;
        extensionItems.AddRange(ExtensionTypesService.GetExtensionValues(obj));
      }
      return extensionItems;
    }

    /// <summary>
    /// Distinct Tab values of CustomPropertyDescriptor properties, sorted by
    /// CollectionUtills.InsertionSort. Other descriptors add no tab.
    /// </summary>
    private List<string> CollectTabs(object selectedItem)
    {
      ObjectTypeDescriptor td = new ObjectTypeDescriptor(selectedItem);
      PropertyDescriptorCollection pdc = td.GetProperties();

      List<string> tabs = new List<string>();

      foreach (PropertyDescriptor p in pdc)
      {
        var prop = p as CustomPropertyDescriptor;
        if (prop != null)
        {
          if (tabs.IndexOf(((IItem)prop.ItemProperty).Tab) == -1)
            tabs.Add(((IItem)prop.ItemProperty).Tab);
        }
      }
      CollectionUtills.InsertionSort(tabs);
      return tabs;
    }

    private void FillTabControl(IEnumerable<string> tabs, object selectedItem, Type typeDescriptor = null)
    {
      if (tabs == null) return;

      var iter = 0;
      foreach (var tab in tabs)
      {
        // An empty or null tab name is shown under DefaultTabName, but the grid still filters on
        // the original value.
        var tabName = string.IsNullOrEmpty(tab) ? DefaultTabName : tab;
        var tabItem = new TabItem
        {
          Header = tabName
        };

        var propertyGridView = new PropertyGridView
        {
          PropertyTab = tab,
          IsOnTab = true,
          IsReadOnly = IsReadOnly,
          Name = "_propertyGrid" + iter,
          ParentForm = ParentForm
        };

        // An object[] passed here is treated as a multi-selection, which is how SelectObjects
        // reuses this method.
        if (selectedItem is object[] items)
        {
          if (typeDescriptor == null)
            propertyGridView.SelectObjects(items);
          else
            propertyGridView.SelectObjects(items, typeDescriptor);
        }
        else
        {
          propertyGridView.Select(selectedItem);
        }

        var tabInnerGrid = new Grid();

        TabControl.Items.Add(tabItem);
        tabItem.Content = tabInnerGrid;
        // Each tab grid sits in a Grid next to a SaveFormPositionControl that targets this whole
        // view, not the tab.
        var saveFormPosition = new SaveFormPositionControl("propertyGridTab", SaveTargetEnum.ExternalStore)
        {
          TargetElement = this
        };
        tabInnerGrid.Children.Add(saveFormPosition);
        tabInnerGrid.Children.Add(propertyGridView);
        iter++;
      }
    }

    /// <summary>
    /// Static, so the remembered index is shared by every instance and keyed by the selected
    /// object's full type name.
    /// </summary>
    private static Dictionary<string, int> SelectedTabCash { get; } = new Dictionary<string, int>();

    private void FillObjectsTabControl(Dictionary<string, List<object>> tabs, Type typeDescriptor = null)
    {
      if (tabs == null) return;

      var iter = 0;
      // Saving is suppressed while tabs are added, then re-enabled before the cached index is
      // applied, so that selection is saved.
      _tabControlInitialized = false;
      foreach (var tabObject in tabs)
      {
        var tabName = string.IsNullOrEmpty(tabObject.Key) ? DefaultTabName : tabObject.Key;
        var tabItem = new TabItem
        {
          Header = tabName
        };

        var propertyGridTabView = new PropertyGridTabView
        {
          IsReadOnly = IsReadOnly,
          Name = "_propertyGridTab" + iter,
          ParentForm = ParentForm
        };

        if (typeDescriptor == null)
          propertyGridTabView.SelectObjects(tabObject.Value.ToArray());
        else
          propertyGridTabView.SelectObjects(tabObject.Value.ToArray(), typeDescriptor);
        // The nested grid's toolbar is built for the outer selected object, not for the grouped
        // tab objects.
        propertyGridTabView.PropertyGrid.CreateToolbarItems(new List<object> { _currentObject });
        tabItem.Content = propertyGridTabView;
        TabControl.Items.Add(tabItem);
        iter++;
      }
      _tabControlInitialized = true;

      // A cached index outside the current tab range is ignored.
      if (!SelectedTabCash.TryGetValue(_currentObject.GetType().ToString(), out var index))
        return;

      if (index >= 0 && index < TabControl.Items.Count)
        TabControl.SelectedIndex = index;
    }

    public event PropertyGridValueChangedEventHandler PropertyValueChanged;

    protected virtual void OnPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
      PropertyValueChanged?.Invoke(s, e);
    }

    public object SelectedObject
    {
      get { return _currentObject; }
      set { Select(value); }
    }

    public object ParentForm
    {
      get { return _parentForm; }
      set
      {
        // Only the default grid gets the new value; tab grids keep the ParentForm they had when
        // they were created.
        if (PropertyGrid != null)
          PropertyGrid.ParentForm = value;
        _parentForm = value;
      }
    }

    /// <summary>
    /// Refreshes the first tab only; other tabs are refreshed when the user selects them.
    /// </summary>
    public void RefreshPropertyGrid()
    {
      _mainPropertyGrid?.RefreshPropertyGrid();
    }

    public void SelectObject(IItemObject itemObject)
    {
      Select(itemObject);
    }

    /// <summary>
    /// Always read from the default grid, even while tabs are shown.
    /// </summary>
    public PropertyDescriptor SelectedPropertyDescriptor
    {
      get { return PropertyGrid.SelectedPropertyDescriptor; }
    }

    private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
    {
      SaveSelectedTab();
    }

    /// <summary>
    /// Stores nothing when no tab is selected or nothing is selected; otherwise the type's entry is
    /// replaced.
    /// </summary>
    private void SaveSelectedTab()
    {
      if (TabControl.SelectedItem != null)
      {
        if (_currentObject == null)
          return;

        var selectedType = _currentObject.GetType().ToString();
        if (SelectedTabCash.ContainsKey(selectedType))
          SelectedTabCash.Remove(selectedType);
        SelectedTabCash.Add(selectedType, TabControl.SelectedIndex);
      }
    }
  }
}
