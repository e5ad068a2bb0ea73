/*
 * Runs a WPF dialog for browsing a database tree and picking data objects, with a property page
 * for the current selection and an OK button that is enabled only when the selection is
 * acceptable. Tree events (selection, double click, Enter, search) go into the selection handler,
 * which fills the property page and calls EnableOkButton to weigh the single selected data object
 * against the active filter. The data filter and a per-search multi-filter decide what the tree
 * shows. When the dialog closes with OK, the chosen item is recorded as the last selection on its
 * source. SelectLastSelectedItem restores that selection when DataSources changes or tree items
 * change.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Data.Localization;
using Prisarix.Kit.ContextMenu;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.Data.Forms.WPF
{
    public partial class DataBaseWindow : Window, IDisposable, Prisarix.Platform.WindowCommandsCallback.IClosableWindow
    {
        /// <summary>
        /// Registered with a change callback, so assigning a new collection can move the tree to
        /// the first source's remembered selection.
        /// </summary>
        public static readonly DependencyProperty DataSourcesProperty =
            DependencyProperty.Register("DataSources",
                propertyType: typeof(ObservableCollection<IDataBaseInfo>),
                ownerType: typeof(DataBaseWindow),
                typeMetadata: new PropertyMetadata(null, DataSourcesPropertyChangedCallback));

        #region Constructors

        /// <summary>
        /// IsReadOnly must be set before Initialize, because Initialize copies it into the tree and
        /// the property page.
        /// </summary>
        private DataBaseWindow(bool isReadOnly)
        {
            this.IsReadOnly = isReadOnly;
            this.Initialize(null);
        }

        public DataBaseWindow() : this(false)
        {
        }

        /// <summary>
        /// Конструктор, позволяющий ограничить тип отображаемых объектов
        /// </summary>
        /// <param name="types">Набор типов</param>
        public DataBaseWindow(IItemType[] types) : this(types, false)
        {
        }

        /// <summary>
        /// Unlike the parameterless path, this constructor also unregisters Escape for the cancel
        /// button through EvviVelEscUnregistrator.
        /// </summary>
        private DataBaseWindow(IItemType[] types, bool isReadOnly)
        {
            this.IsReadOnly = isReadOnly;
            this.Initialize(types);
            EvviVelEscUnregistrator.UnregisterEscInEvviVel(this._cancelButton);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; the value is handed straight to the tree control and is not kept by the
        /// window.
        /// </summary>
        public IContextMenuManager TreeContextMenuManager
        {
            set
            {
                this.DbTreeControl.TreeContextMenuManager = value;
            }
        }

        /// <summary>
        /// Состояние дерева
        /// </summary>
        public TreeState TreeState
        {
            get
            {
                return this.DbTreeControl.TreeState;
            }
            set
            {
                this.DbTreeControl.TreeState = value;
            }
        }

        /// <summary>
        /// Applied to the child controls only inside Initialize; SelectLastSelectedItem later
        /// overwrites their read-only state from AddIn.IsActiveSource, and changing this property
        /// afterwards does not reach the controls.
        /// </summary>
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Текст, обрамленный панелью фильтров
        /// </summary>
        public string FilterText
        {
            get
            {
                // Starts with the localized prefix and appends the weak-filter description only
                // when a data filter is assigned; with no filter the result is the prefix alone.
                string filterText = LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Включить_фильтры);
                if (this._dataFilter != null)
                {
                    filterText += this._dataFilter.WeakFiltersString;
                }
                return filterText;
            }
        }

        /// <summary>
        /// These guarded getters throw NullReferenceException if used before InitializeComponent
        /// has created the named controls.
        /// </summary>
        private Button OkButton
        {
            get
            {
                return this._okButton ?? throw new System.NullReferenceException($"{nameof(OkButton) } is not initialized.");
            }
        }

        private Button CancelButton
        {
            get
            {
                return this._cancelButton ?? throw new System.NullReferenceException($"{nameof(CancelButton)} is not initialized.");
            }
        }

        private DataBaseTreeControl DbTreeControl
        {
            get
            {
                return this._dataBaseTreeControl ?? throw new System.NullReferenceException($"{nameof(DbTreeControl)} is not initialized.");
            }
        }

        /// <summary>
        /// Also throws after Dispose, which clears the backing field.
        /// </summary>
        private DbPropertyPageControl DbPropertyPageControl
        {
            get
            {
                return this._dbPropertyPageControl ?? throw new System.NullReferenceException($"{nameof(DbPropertyPageControl)} is not initialized.");
            }
        }

        #endregion

        #region Initialization
        private void Initialize(IItemType[] types)
        {
            this._types = types;
            // Must come before any control access below, since the guarded getters throw while the
            // named fields are still null.
            this.InitializeComponent();
            this.DbTreeControl.Types = types;
            this.DbTreeControl.SelectionChanged += this.DataBaseExplorerSelectedItemChanged;
            this.DbTreeControl.DblClick += this.DataBaseTreeControlDoubleClick;
            this.DbTreeControl.TreeKeyDown += this.DataBaseTreeControlTreeKeyDown;

            this.DbPropertyPageControl.IsReadOnly = IsReadOnly;
            DbTreeControl.IsReadOnly = IsReadOnly;

            this.DbPropertyPageControl.PropertyValueChanged += this.DbPropertyPageControlPropertyValueChanged;
            this.DbPropertyPageControl.ParentWindow = this;
            
            // OK starts disabled; only EnableOkButton turns it on, and that happens after a single
            // data object is selected.
            this.OkButton.IsEnabled = false;

            this.DbTreeControl.SearchPropertyChanged += this.OnSearchPropertyChanged;
            this.DbTreeControl.SearchFocusChanged += this.SetOkButtonDefaultStatus;
            this.DbTreeControl.ShowSearch = true;
        }

        /// <summary>
        /// Rebuilds the search filter from scratch on every change: the data filter (if any) plus a
        /// text filter when the search text is non-empty. With empty text the tree falls back to
        /// the data filter alone, or to an empty multi-filter when there is none.
        /// </summary>
        private void OnSearchPropertyChanged(object sender, SearchPropertyChangedEventArgs e)
        {
            this._searchFilter = new MultiPredicateFilter<IItem>();

            if (this._dataFilter != null)
            {
                this._searchFilter.MultiFilter.Add(this._dataFilter);
            }

            try
            {
                if (!string.IsNullOrEmpty(e?.SearchText))
                {
                    var searchFilter = new SearchStringFilter(e.SearchText);
                    this._searchFilter.MultiFilter.Add(searchFilter);
                    // Selection is cleared only for a non-empty search, so the first match found
                    // below can become the new selection.
                    this.DbTreeControl.ResetSelection();
                }

                this.DbTreeControl.Filter = this._searchFilter.Filter;
            }
            finally
            {
                // Runs even if applying the filter throws; when the first filtered item is a data
                // object it is selected and the selection handler is invoked directly, so the
                // property page and OK state are refreshed.
                if (this._searchFilter.FirstFilteredItem is IDataObject dataObject)
                {
                    DbTreeControl.SelectItem(dataObject);
                    DbTreeControl.UpdateSelection(dataObject);

                    DataBaseExplorerSelectedItemChanged(this, null);
                }

                this._searchFilter?.Reset();
            }
        }

        /// <summary>
        /// An edited property can change whether the object passes the filter, so the tree
        /// re-evaluates its filter before OK is re-checked for a single selected data object.
        /// </summary>
        private void DbPropertyPageControlPropertyValueChanged(object s, EventArgs eventArgs)
        {
            this.DbTreeControl.OnFilterChanged(false);
            if (this.DbTreeControl.SelectedItems.Length == 1 && this.DbTreeControl.SelectedItems[0] is IDataObject)
            {
                this.EnableOkButton();
            }
        }

        /// <summary>
        /// Callers must ensure exactly one item is selected, since SelectedItems[0] is read. With
        /// CanSelectFiltredItem on, OK is always enabled; otherwise OK is disabled when the tree
        /// filter returns true for that item and enabled when it returns false or no filter is set.
        /// </summary>
        private void EnableOkButton()
        {
            if (this.CanSelectFiltredItem)
            {
                this.OkButton.IsEnabled = true;
                return;
            }

            // Значение может быть false, null не нужно (т.к. если ячейка пустая, то фильтр вернет false)
            if ((this.DbTreeControl.Filter != null) &&
                this.DbTreeControl.Filter(this.DbTreeControl.SelectedItems[0]))

            {
                this.OkButton.IsEnabled = false;
            }
            else
            {
                this.OkButton.IsEnabled = true;
            }
        }

        private bool _canSelectFiltredItem;

        public bool CanSelectFiltredItem
        {
            get
            {
                return _canSelectFiltredItem;
            }
            set
            {
                _canSelectFiltredItem = value;
                // Filtered items are drawn fully opaque when they may be selected and at half
                // opacity (0.5) when they may not.
                DbTreeControl.TreeControl.FiltredItemsOpacity =  _canSelectFiltredItem ? 1.0 : 0.5;
                // OK is re-evaluated only while a single data object is selected, because
                // EnableOkButton reads SelectedItems[0].
                if (this.DbTreeControl.SelectedItems.Length == 1 && this.DbTreeControl.SelectedItems[0] is IDataObject)
                {
                    this.EnableOkButton();
                }
            }
        }

        /// <summary>
        /// Detaches the three tree handlers attached in Initialize before the base close logic
        /// runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.DbTreeControl.SelectionChanged -= this.DataBaseExplorerSelectedItemChanged;
            this.DbTreeControl.DblClick -= this.DataBaseTreeControlDoubleClick;
            this.DbTreeControl.TreeKeyDown -= this.DataBaseTreeControlTreeKeyDown;
            base.OnClosed(e);
        }
        #endregion

        #region Handle Double click

        /// <summary>
        /// Признак завершения диалога после выбора значения
        /// </summary>
        private bool _closeOnDoubleClick;

        /// <summary>
        /// Значение, определяющее стиль показа окна:
        /// для выбора.
        /// </summary>
        public bool CloseOnDblClick
        {
            get
            {
                return this._closeOnDoubleClick;
            }
            set
            {
                // The handler runs only on an actual change; because the field starts false,
                // setting false on a new window leaves the buttons as the markup defines them.
                if (this._closeOnDoubleClick != value)
                {
                    this._closeOnDoubleClick = value;
                    this.HandleSelectionRequiredChanged();
                }
            }
        }

        /// <summary>
        /// In select mode the cancel button reads Close and OK is visible; otherwise it reads
        /// Cancel and OK is collapsed, so only the cancel button remains.
        /// </summary>
        private void HandleSelectionRequiredChanged()
        {
            this.CancelButton.Content = this._closeOnDoubleClick ?
                LocalizationManagerExtension.GetLocalizedString(Prisarix.PlatformLocalizationDictionary.Закрыть) :
                LocalizationManagerExtension.GetLocalizedString(Prisarix.PlatformLocalizationDictionary.Отмена);

            this.OkButton.Visibility = this._closeOnDoubleClick ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Обработчик двойного клика по дереву объектов
        /// </summary>
        private void DataBaseTreeControlDoubleClick(object sender, EventArgs e)
        {
            if ((this.DbTreeControl.SelectedItems.Length == 1)
                && (this.DbTreeControl.SelectedItems[0] is IDataObject)
                && this.CloseOnDblClick
                && this.OkButton.IsEnabled)
            {
                // Raising ButtonBase.ClickEvent runs the button's Click handlers just as a mouse
                // press would; this fires only in select mode, for one data object, and when OK is
                // already enabled.
                this.OkButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }
        }
        #endregion

        private void DataBaseTreeControlTreeKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter is treated like a double click, so it completes the choice under the same
            // conditions.
            if (e?.Key == System.Windows.Input.Key.Enter)
            {
                DataBaseTreeControlDoubleClick(sender, EventArgs.Empty);
            }
        }

        #region Filters

        /// <summary>
        /// Признак использования "слабых" фильтров для контроля достоверности значения
        /// </summary>
        /// <remarks>Требуется, чтобы установить окно в состояние, при котором не будет запрещаться выход со значением, не
        /// удовлетворяющим фильтру. В этом состоянии окно отличается от состояния установки значения фильтров и свойства
        /// <see cref="HasWeakFilters"/></remarks>
        private bool _isUseWeakFilters;

        /// <summary>
        /// The setter pushes the flag into the current data filter if there is one and forces a
        /// tree filter refresh; DataFilter copies the flag when assigned, so the two may be set in
        /// either order.
        /// </summary>
        public bool IsUseWeakFilters
        {
            get
            {
                return this._isUseWeakFilters;
            }
            set
            {
                this._isUseWeakFilters = value;
                if (this._dataFilter != null)
                {
                    this._dataFilter.IsUseWeakFilters = value;
                }
                this.DbTreeControl.OnFilterChanged(true);
            }
        }

        public bool HasWeakFilters
        {
            get
            {
                var dataFilter = this._dataFilter;
                // False when no data filter is set.
                return dataFilter != null && dataFilter.HasWeakFilters;
            }
        }

        /// <summary>
        /// Мультифильтр поиска
        /// </summary>    
        private MultiPredicateFilter<IItem> _searchFilter;

        /// <summary>
        /// Фильтр записей модели данных
        /// </summary>
        private IPredicateFilter<IItem> _dataFilter;
        #endregion


        #region Управление событиями дерева объектов

        /// <summary>
        ///  Обработчик изменения выбранного объекта модели данных.
        ///  При выборе источника данных, обновляет список типов данных.
        ///  При выборе типа данных - обновляет список данных этого типа.
        ///  При выборе записи объекта модели данных обновляет панель свойств.
        ///  При выборе множества объектов, если все они выбраны в одной таблице,
        ///  обновляет панель свойств новым набором свойств.
        /// </summary>
        private void DataBaseExplorerSelectedItemChanged(object sender, EventArgs e)
        {
            // OK is disabled first; only the single-data-object branch can turn it back on.
            this.OkButton.IsEnabled = false;

            // With nothing selected the page is cleared, and control then falls through to the
            // final branch with an empty list.
            if (DbTreeControl.SelectedItems.Length == 0)
            {
                this.DbPropertyPageControl.SelectObject(DbTreeControl.TreeControl, null);
            }

            // Если выбрано несколько объектов модели данных, не подходящих под фильтры
            // то делаем доступным выбор только объекта, подходящего под фильтры
            // Если ничего не выбрано, кнопка ОК должна быть недоступна
            if ((this.DbTreeControl.SelectedItems.Length == 1) && (this.DbTreeControl.SelectedItems[0] is IDataObject))
            {
                // Выбран ровно один объект модели данных
                this.DbPropertyPageControl.SelectObject(DbTreeControl.TreeControl, (IItemObject)this.DbTreeControl.SelectedItems[0]);
                this.EnableOkButton();
                return;
            }

            // A single data source is shown on the page, but OK stays disabled.
            if (DbTreeControl.SelectedItems.Length == 1 && this.DbTreeControl.SelectedItems[0] is IDataSource)
            {
                this.DbPropertyPageControl.SelectObjects(DbTreeControl.TreeControl, new List<IItem>() { this.DbTreeControl.SelectedItems[0] });
                return;
            }

            List<IItem> list = new List<IItem>();
            // For any other selection, the page shows the data objects found within the selection,
            // and OK stays disabled.
            list.AddRange(this.DbTreeControl.GetItemsInSelected<IDataObject>());

            this.DbPropertyPageControl.SelectObjects(this.DbTreeControl.TreeControl, list);
        }
        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Disposes only the property page; after this, DbPropertyPageControl throws on access.
        /// </summary>
        public void Dispose()
        {
            this._dbPropertyPageControl?.Dispose();
            this._dbPropertyPageControl = null;
        }
        #endregion

        /// <summary>
        /// Обработчик закрытия окна - сохраняет выбранный источник данных
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Runs only for a dialog accepted with a non-empty selection; the first selected item
            // is recorded on its owners for SelectLastSelectedItem to restore later.
            if (this.DialogResult == true && this.DbTreeControl.SelectedItems.Length > 0)
            {
                //restore Last Selected
                if (this.DbTreeControl.SelectedItems[0] is IDataSource)
                {
                    ((IDataSource)this.DbTreeControl.SelectedItems[0]).LastSelectedTypedSource = null;
                }

                // Choosing a typed source makes it its data source's last typed source and clears
                // its own remembered object, so the next restore selects the typed source or its
                // first object.
                if (this.DbTreeControl.SelectedItems[0] is IDataTypedSource)
                {
                    IDataTypedSource source = (IDataTypedSource)this.DbTreeControl.SelectedItems[0];
                    source.DataSource.LastSelectedTypedSource = source;
                    source.LastSelectedDataObject = null;
                }

                // Choosing a data object records it on its typed source; the typed source's own
                // choice is left unchanged.
                if (this.DbTreeControl.SelectedItems[0] is IDataObject)
                {
                    IDataObject dataObject = (IDataObject)this.DbTreeControl.SelectedItems[0];
                    dataObject.DataTypedSource.LastSelectedDataObject = dataObject;
                }
            }
            base.OnClosing(e);
        }

        #region Events
        public ObservableCollection<IDataBaseInfo> DataSources
        {
            get { return (ObservableCollection<IDataBaseInfo>)this.GetValue(DataSourcesProperty); }
            set { this.SetValue(DataSourcesProperty, value); }
        }

        private static void DataSourcesPropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            DataBaseWindow window = dependencyObject as DataBaseWindow;
            if (window != null)
            {
                ObservableCollection<IDataBaseInfo> dataBaseInfos = dependencyPropertyChangedEventArgs.NewValue as ObservableCollection<IDataBaseInfo>;
                // Acts only for a non-empty collection that does not already contain the tree's
                // current source; for example, a new list of two sources neither shown now
                // restores the selection inside the first one.
                if (dataBaseInfos != null && dataBaseInfos.Any() && !dataBaseInfos.Contains(window.DbTreeControl.DataSource))
                {
                    window.SelectLastSelectedItem(dataBaseInfos[0].DataSource);
                }
            }
        }

        /// <summary>
        /// Re-applies the remembered selection for the source the tree is showing, and only once
        /// the tree control exists and has a source.
        /// </summary>
        private void OnTreeItemsChanged(object sender, RoutedEventArgs e)
        {
            if (this._dataBaseTreeControl != null && this.DbTreeControl.DataSource != null)
            {
                this.SelectLastSelectedItem(DbTreeControl.DataSource.DataSource);
            }
        }
        #endregion

        /// <summary>
        /// Starts at 0; a value of -1 makes SelectLastSelectedItem use the remembered object
        /// instead of matching on Id.
        /// </summary>
        public int SelectedDbId { get; set; }

        #region Методы

        /// <summary>
        /// Выбирает объект
        /// </summary>
        private void SelectLastSelectedItem(IDataSource dataSource)
        {
            // First chooses a typed source, then an object inside it. With types given, the
            // remembered typed source is kept only if its data type and one of the types are
            // assignable in either direction; otherwise the typed source for the first type is
            // used when that type is an IDataType.
            IDataTypedSource dataTypedSource = null;

            if (dataSource != null)
            {
                var dataTypedSources = dataSource.DataTypedSources;
                if (dataTypedSources is not null && dataTypedSources.Count > 0)
                {
                    if (this._types != null && this._types.Length > 0)
                    {
                        // Выбираем источник данных, подходящий по типу
                        if (dataSource.LastSelectedTypedSource != null)
                        {
                            foreach (IItemType item in _types)
                            {
                                if (item.IsTypeAssignableFrom(dataSource.LastSelectedTypedSource.DataType.Type) || dataSource.LastSelectedTypedSource.DataType.IsTypeAssignableFrom(item.Type))
                                {
                                    dataTypedSource = dataSource.LastSelectedTypedSource;
                                    break;
                                }
                            }
                        }

                        if (dataTypedSource == null)
                        {
                            if (this._types[0] is IDataType type)
                            {
                                dataTypedSource = dataSource.DataTypedSources[type];
                            }
                        }
                    }
                    else
                    {
                        // Without type restrictions the remembered typed source is used as is, and
                        // may be null.
                        dataTypedSource = dataSource.LastSelectedTypedSource;
                    }
                }
            }

            bool wasTypedSourceSelected = false;
            if (dataTypedSource != null)
            {
                if (dataTypedSource.DataObjects.Count > 0)
                {
                    //выбираем объект
                    IDataObject dataObjectToSelect = null;
                    // For example, with SelectedDbId 7 and objects with Ids 3 and 7, the object
                    // with Id 7 is chosen; with no match, or a remembered object no longer in the
                    // list, the first object is used.
                    if (this.SelectedDbId == -1)
                    {
                        dataObjectToSelect = dataTypedSource.LastSelectedDataObject;
                    }
                    else
                    {
                        foreach (var dataObject in dataTypedSource.DataObjects)
                        {
                            if (dataObject.Id == this.SelectedDbId)
                            {
                                dataObjectToSelect = dataObject;
                                break;
                            }
                        }
                    }

                    if ((dataObjectToSelect == null) ||
                        !dataTypedSource.DataObjects.Contains(dataObjectToSelect))
                    {
                        dataObjectToSelect = dataTypedSource.DataObjects[0];
                    }

                    wasTypedSourceSelected = true;
                    DbTreeControl.SelectItem(dataObjectToSelect);
                }
                else
                {
                    // A typed source with no objects is itself selected.
                    wasTypedSourceSelected = true;
                    DbTreeControl.SelectItem(dataTypedSource);
                }
            }

            // Falls back to the first data object in the tree only when nothing is selected,
            // exactly one type is allowed, and no typed source was chosen above.
            if (DbTreeControl.SelectedItems.Length == 0
                && this._types != null
                && this._types.Length == 1
                && !wasTypedSourceSelected)
            {
                DbTreeControl.SelectFirst(typeof(IDataObject));
            }

            // Read-only state is recomputed from the source on every restore and replaces the
            // state set from IsReadOnly during initialization.
            bool isReadOnly = !AddIn.IsActiveSource(dataSource);
            DbTreeControl.IsReadOnly = isReadOnly;
            this.DbPropertyPageControl.IsReadOnly = isReadOnly;
        }

        #endregion

        /// <summary>
        /// Вовращает выделенный объект
        /// </summary>
        public IDataObject[] SelectedDataObjects
        {
            get
            {
                // Non-data-object items are skipped; an empty array is returned when none are
                // selected.
                return this.DbTreeControl.SelectedItems.OfType<IDataObject>().ToArray();
            }
        }

        /// <summary>
        /// Aliases the window Title.
        /// </summary>
        public string Text
        {
            get
            {
                return this.Title;
            }
            set
            {
                this.Title = value;
            }
        }

        /// <summary>
        /// The value must not be null, since the setter dereferences it at once; it receives the
        /// current weak-filter flag and becomes the tree filter until the next search rebuilds it.
        /// </summary>
        public IPredicateFilter<IItem> DataFilter
        {
            get
            {
                return this._dataFilter;
            }
            set
            {
                this._dataFilter = value;
                this._dataFilter.IsUseWeakFilters = this.IsUseWeakFilters;
                this.DbTreeControl.Filter = this._dataFilter.Filter;
            }
        }

        public bool ShowFiltredObjects
        {
            get
            {
                return this.DbTreeControl.TreeControl.ShowFiltredItems;
            }
            set
            {
                this.DbTreeControl.TreeControl.ShowFiltredItems = value;
            }
        }

        #region Dialog Handlers

        /// <summary>
        /// Обработчик события нажатия кнопки "ОK"
        /// </summary>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true is what lets OnClosing store the selection.
            this.DialogResult = true;
            this.Close();
        }

        private void _cancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        #endregion

        /// <summary>
        /// OK stops being the default button while the search box has focus, so Enter typed in the
        /// search box is not taken as a press of OK.
        /// </summary>
        private void SetOkButtonDefaultStatus(object sender, SearchFocusChangedEventArgs e)
        {
            if(this._okButton != null && e != null)
            {
                this._okButton.IsDefault = !e.IsInFocus;
            }
        }

        /// <summary>
        /// Implements IClosableWindow by closing the window without setting DialogResult.
        /// </summary>
        public void CloseWindow()
        {
            Close();
        }

        /// <summary>
        /// Типы значений, отображаемых в окне
        /// </summary>
        private IItemType[] _types;
    }
}
