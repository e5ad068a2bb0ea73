/*
 * Shows the properties of tree items in a tabbed page with three views: a property grid, a custom
 * editor model and a graphic property grid. SelectObjects shows a list of items and makes the grid
 * read-only when multi-editing is not allowed. SelectObject shows one item, attaches a cached weak
 * change listener to it and loads the custom editor for it. Edits in any view raise
 * PropertyValueChanged and refresh the other views. The selected tab is remembered across
 * instances, but only while the loaded editor reports a graphic tab.
 */
using JetBrains.Annotations;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Studio.WPF.SaveFormPosition;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Platform;
using Prisarix.Studio.Forms;

namespace Prisarix.Data.Forms.WPF
{
    /// <summary>
    /// Интерфейс пользователя для DbPropertyPageControl.xaml, который можно использовать автономно или вложить в другой интерфейс пользователя
    /// </summary>
    public sealed partial class DbPropertyPageControl: IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every instance. UpdateSelectedIndex restores it only when the
        /// loaded editor has a graphic tab.
        /// </summary>
        private static int _lastSelectedTab;
        
        /// <summary>
        /// Throws until InitializeComponent has assigned the XAML field, so it cannot be used
        /// earlier in the constructor.
        /// </summary>
        private PropertyGridView PropertyGridInner => _propertyGrid ?? throw new NullReferenceException();
        private TabControl TabControlInner => _tabControl ?? throw new NullReferenceException();
        /// <summary>
        /// Holds one listener per item for the life of this control. Reusing the same instance lets
        /// the remove-then-add in SelectObject find the earlier registration.
        /// </summary>
        private readonly Dictionary<IItemObject, DbPropertyCustomControlChangedListener> _listeners = new();
        /// <summary>
        /// The object currently shown by SelectObject, or null when a list is shown.
        /// </summary>
        private IItemObject _selectedItemObject;
        
        public DbPropertyPageControl()
        {
            // The model is created and set as DataContext before InitializeComponent, so the XAML
            // bindings find it. ShowDescription is set afterwards because its setter goes through
            // PropertyGridInner, which throws before the grid exists.
            CustomControl = new CustomControlModel();
            DataContext = CustomControl;
            InitializeComponent();
            ShowDescription = true;
            PropertyGridInner.PropertyValueChanged += PropertyGridPropertyValueChanged;
            CustomControl.CustomPropertyChanged += PropertyCustomControlPropertyChanged;
            // The graphic grid's inner view may be null. In that case only the main grid's edits
            // and the custom editor's changes are forwarded.
            if (_graphicPropertyGrid.PropertyGridView != null)
                _graphicPropertyGrid.PropertyGridView.PropertyValueChanged += PropertyGridPropertyValueChanged;
        }

        /// <summary>
        /// Raises the event first, then refreshes the main grid and the graphic grid and redraws
        /// the graphic view.
        /// </summary>
        private void PropertyCustomControlPropertyChanged(object sender, EventArgs e)
        {
            OnPropertyValueChanged();
            PropertyGridInner.RefreshPropertyGrid();
            _graphicPropertyGrid?.PropertyGridView?.RefreshPropertyGrid();
            _graphicPropertyGrid?.RedrawView();
        }

        private void PropertyGridPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            OnPropertyValueChanged();
            _propertyGrid?.RefreshPropertyGrid();
            _graphicPropertyGrid?.RefreshPropertyGrid();
            CustomControl.RefreshPropertyGrid();
            // Redraws only when the edited property's type is an IDbGraphic. Editing a string
            // property refreshes the grids without a redraw.
            if (typeof(IDbGraphic).IsAssignableFrom(e.PropertyDescriptor.PropertyType))
                _graphicPropertyGrid?.RedrawView();
        }

        public event EventHandler PropertyValueChanged;
        private void OnPropertyValueChanged()
        {
            PropertyValueChanged?.Invoke(this, EventArgs.Empty);
        }
        
        private CustomControlModel CustomControl { get; }
        public bool IsReadOnly { get; set; }
        public bool ShowDescription { set { PropertyGridInner.ShowDescription = value; CustomControl.ShowDescription = value; } }
        public DataBaseWindow ParentWindow { get; set; }

        public void SelectObjects(ITreeControl treeControl, List<IItem> list)
        {
            // Clearing the shown item makes listeners for a previously shown object ignore its
            // later changes.
            _selectedItemObject = null;
            bool tableAllow = false;
            // Only the first item's data source decides whether several objects may be edited
            // together.
            if (list.Count > 0 && list[0] is IDataSourceProvider dbTableItem && dbTableItem.DataSource != null)
                tableAllow = dbTableItem.DataSource.IsEnableEditMultypleObjects;

            // The editor model is loaded with no item for a list selection.
            LoadCustomControl(null, treeControl);
            // && binds tighter than ||. With IsReadOnly false, 3 items and tableAllow false, the
            // grid becomes read-only; with 1 item it stays editable.
            PropertyGridInner.IsReadOnly = IsReadOnly || !tableAllow && list.Count > 1;
            PropertyGridInner.SelectObjects(list.ToArray());

            if (CustomControl.IsDefaultControl && treeControl != null) 
                treeControl.PropertyGrid = PropertyGridInner;
        }

        private void LoadCustomControl([CanBeNull]IItemObject itemObject, ITreeControl treeControl)
        {
            CustomControl.Load(itemObject, IsReadOnly, treeControl);
            UpdateSelectedIndex();
        }

        public void SelectObject(ITreeControl control, IItemObject itemObject)
        {
            PropertyGridInner.IsReadOnly = IsReadOnly;
            // Set before the editor loads, so ReceiveWeakEvent can compare against the item now
            // shown.
            _selectedItemObject = itemObject;
            // Only objects that implement INotifyPropertyChanged get a listener.
            if (itemObject?.Object is INotifyPropertyChanged changed)
            {
                if (!_listeners.ContainsKey(itemObject))
                    _listeners[itemObject] = new DbPropertyCustomControlChangedListener(control, PropertyGridInner, this, itemObject);
                // Removing first keeps repeated selection of the same item from registering the
                // listener twice.
                CwPropertyChangedEventManager.RemoveListener(changed, _listeners[itemObject], "DbPropertyCustomControl");
                CwPropertyChangedEventManager.AddListener(changed, _listeners[itemObject], "DbPropertyCustomControl");
            }
            
            PropertyGridInner.ParentForm = ParentWindow;
            LoadCustomControl(itemObject, control);
            // The tree control is handed the main grid only when the default editor is in use.
            // Otherwise the custom editor gets the parent window.
            if (CustomControl.IsDefaultControl)
            {
                PropertyGridInner.Select(itemObject);
                if (control != null) 
                    control.PropertyGrid = PropertyGridInner;
            }
            else
            {
                CustomControl.ParentForm = ParentWindow;
            }

            if (_graphicPropertyGrid != null)
                _graphicPropertyGrid.SelectedItem = itemObject;
            UpdateSelectedIndex();
        }

        private void UpdateSelectedIndex()
        {
            // Any editor without a graphic tab always opens on tab 0.
            TabControlInner.SelectedIndex = CustomControl.IsGraphicTab ? _lastSelectedTab : 0;
        }

        private void _tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Records the index only while a graphic tab exists, so the resets to 0 for other
            // editors do not overwrite the remembered tab.
            if (CustomControl.IsGraphicTab)
                _lastSelectedTab = TabControlInner.SelectedIndex;
        }
        
        /// <summary>
        /// Holds strong references to the page control, the grid, the tree control and the item it
        /// was created for.
        /// </summary>
        private sealed class DbPropertyCustomControlChangedListener: ICwWeakEventListener
        {
            private readonly ITreeControl _treeControl;
            private readonly PropertyGridView _propertyGrid;
            private readonly DbPropertyPageControl _ppControl;
            private readonly IItemObject _itemObject;

            public DbPropertyCustomControlChangedListener(ITreeControl treeControl, PropertyGridView propertyGridView, DbPropertyPageControl ppControl, IItemObject itemObject)
            {
                _treeControl = treeControl;
                _propertyGrid = propertyGridView;
                _ppControl = ppControl;
                _itemObject = itemObject;
            }

            /// <summary>
            /// Returns true on every path, including for items that are no longer shown.
            /// </summary>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                // On any change of the object while it is shown: refresh the grid, pass the change
                // on, then reload the editor, which may now be a different control.
                if (!ReferenceEquals(_ppControl._selectedItemObject, _itemObject))
                    return true;
                _propertyGrid.RefreshPropertyGrid();
                _ppControl.CustomControl.OnCustomPropertyChanged();
                // Reloading may change IsDefaultControl, so the tree control gets the grid back
                // only after the new editor is known.
                _ppControl.LoadCustomControl(_itemObject, _treeControl);
                if (_ppControl.CustomControl.IsDefaultControl && _treeControl != null) 
                    _treeControl.PropertyGrid = _propertyGrid;
                return true;
            }
        }

        public void Dispose()
        {
            // Nulling the graphic grid makes the later null-conditional calls on it skip it. The
            // listeners in _listeners are left as they are.
            CustomControl.Dispose();
            _graphicPropertyGrid?.Dispose();
            _graphicPropertyGrid = null;
        }
    }
}
