/*
 * A two-pane form for copying data objects between data sources. Each side has an export explorer
 * with its own tree. Clicking export on one side copies the event's objects into the source
 * selected on the other side, while the receiving tree is held in update mode. Search text typed
 * in either tree becomes a filter on that tree, and the first match is selected. Data sources,
 * selected sources and allowed types are passed through to the two explorers, and Exported holds
 * the result of the last non-empty export.
 */
using Prisarix.Studio;
using Prisarix.Studio.WPF.SaveFormPosition;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.Forms.WPF
{
    /// <summary>
    /// WPF форма для переноса данных между источниками
    /// </summary>
    public partial class ExportingForm
    {
        /// <summary>
        /// Конструктор формы
        /// </summary>
        public ExportingForm() : this(null, null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Like the other three accessors, it throws until InitializeComponent has assigned the
        /// XAML field. The two tree accessors reach into the explorer's own field.
        /// </summary>
        [NotNull] internal DataBaseExportExplorer LeftExportExplorer => _dataBaseExportExplorerLeft ?? throw new NullReferenceException();
        [NotNull] private DataBaseExportExplorer RightExportExplorer => _dataBaseExportExplorerRight ?? throw new NullReferenceException();
        [NotNull] private DataBaseTreeControl LeftDbTreeControl => LeftExportExplorer._dataBaseTreeControl ?? throw new NullReferenceException();
        [NotNull] private DataBaseTreeControl RightDbTreeControl => RightExportExplorer._dataBaseTreeControl ?? throw new NullReferenceException();

        /// <summary>
        /// Конструктор формы
        /// </summary>
        /// <param name="leftSources">Источники данных левого проводника данных</param>
        /// <param name="rightSources">Источники данных правого проводника данных</param>
        public ExportingForm(ObservableCollection<IDataBaseInfo> leftSources, ObservableCollection<IDataBaseInfo> rightSources)
        {
            InitializeComponent();
            _dataBaseExportExplorerLeft.ExportButtonClick += DataBaseExportExplorerLeftExportButtonClick;
            _dataBaseExportExplorerRight.ExportButtonClick += DataBaseExportExplorerRightExportButtonClick;
            // Starts as an empty list, so reading it before any export gives no items rather than
            // null.
            Exported = new List<IDataObject>();
            LeftDbTreeControl.SearchPropertyChanged += OnLeftSearchPropertyChanged;
            RightDbTreeControl.SearchPropertyChanged += OnRightSearchPropertyChanged;
            // Null collections leave the explorer's own DataSources untouched.
            if (leftSources != null)
                LeftDataSources = leftSources;
            if (rightSources != null)
                RightDataSources = rightSources;
        }

        private void OnLeftSearchPropertyChanged(object sender, SearchPropertyChangedEventArgs e)
        {
            OnSearchPropertyChanged(e?.SearchText, LeftDbTreeControl);
        }

        private void OnRightSearchPropertyChanged(object sender, SearchPropertyChangedEventArgs e)
        {
            OnSearchPropertyChanged(e?.SearchText, RightDbTreeControl);
        }

        private void OnSearchPropertyChanged(string searchText, DataBaseTreeControl dbTreeControl)
        {
            // A new filter is built on each change. Null or empty text installs a filter with no
            // predicates and keeps the current selection.
            MultiPredicateFilter<IItem> filter = new MultiPredicateFilter<IItem>();
            try
            {
                if (!string.IsNullOrEmpty(searchText))
                {
                    SearchStringFilter stringFilter = new SearchStringFilter(searchText);
                    filter.MultiFilter.Add(stringFilter);
                    // With search text present, the selection is reset before the new filter is
                    // applied.
                    dbTreeControl.ResetSelection();
                }
                dbTreeControl.Filter = filter.Filter;
            }
            finally
            {
                // Runs even if applying the filter throws. The item the filter reports as its
                // first match is selected only if it is an IDataObject, and the filter is reset
                // afterwards.
                IDataObject item = filter.FirstFilteredItem as IDataObject;
                if (item != null)
                {
                    dbTreeControl.SelectItem(item);
                    dbTreeControl.UpdateSelection(item);
                }
                filter.Reset();
            }
        }

        /// <summary>
        /// The right explorer's button exports into the source selected on the left, so the left
        /// tree is the one put into update mode and refreshed.
        /// </summary>
        private void DataBaseExportExplorerRightExportButtonClick(object sender, ExportButtonClickEventArgs e)
        {
            try
            {
                LeftExportExplorer.TreeControl.BeginUpdate();
                IDataBaseInfo item = SelectedLeftSource;
                // With no source selected on the receiving side, nothing is exported, but the grid
                // is still refreshed.
                if (item != null)
                {
                    Export(e, item.DataSource);
                }
                LeftExportExplorer.TreeControl.PropertyGrid?.RefreshPropertyGrid();
            }
            finally
            {
                // In finally, so the tree leaves update mode even if the export throws.
                LeftExportExplorer.TreeControl.EndUpdate();
            }
        }

        private void Export(ExportButtonClickEventArgs e, IDataSource receiver)
        {
            // Missing arguments or an empty array return early, and Exported keeps its previous
            // value.
            if (e?.ExportableObjects == null || e.ExportableObjects.Length == 0)
                return;
            DataBaseExporter dbExporter = new DataBaseExporter(e.ExportableObjects, receiver);
            dbExporter.Export(false);
            // Replaced by the exporter's list only after an export has actually run.
            Exported = dbExporter.Exported;
        }

        /// <summary>
        /// Mirrors the right-side handler: the left explorer's button exports into the right source
        /// and locks the right tree.
        /// </summary>
        private void DataBaseExportExplorerLeftExportButtonClick(object sender, ExportButtonClickEventArgs e)
        {
            try
            {
                RightExportExplorer.TreeControl.BeginUpdate();
                IDataBaseInfo item = SelectedRightSource;
                if (item != null)
                {
                    Export(e, item.DataSource);
                }
                RightExportExplorer.TreeControl.PropertyGrid?.RefreshPropertyGrid();
            }
            finally
            {
                RightExportExplorer.TreeControl.EndUpdate();
            }
        }


        /// <summary>
        /// Получить или задать источник данных правого проводника данных
        /// </summary>
        public IDataBaseInfo SelectedRightSource
        {
            get { return RightExportExplorer.SelectedSource; }
            set {  RightExportExplorer.SelectedSource = value; }
        }

        /// <summary>
        /// Получить или задать источник данных левого проводника данных
        /// </summary>
        public IDataBaseInfo SelectedLeftSource
        {
            get { return LeftExportExplorer.SelectedSource; }
            set { LeftExportExplorer.SelectedSource = value; }
        }

        /// <summary>
        /// Получить или задать список источников данных левого проводника данных
        /// </summary>
        public ObservableCollection<IDataBaseInfo> LeftDataSources
        {
            get { return LeftExportExplorer.DataSources; }
            set { LeftExportExplorer.DataSources = value; }
        }

        /// <summary>
        /// Получить или задать список источников данных правого проводника данных
        /// </summary>
        public ObservableCollection<IDataBaseInfo> RightDataSources
        {
            get { return RightExportExplorer.DataSources; }
            set { RightExportExplorer.DataSources = value; }
        }

        /// <summary>
        /// Задать список разрешенных типов переносимых объектов
        /// </summary>
        public IItemType[] Types { set
        {
            // Both explorers receive the same array. The property is write-only.
            LeftExportExplorer.Types = value;
            RightExportExplorer.Types = value;
        } }

        /// <summary>
        /// Получить список перенесенных объектов
        /// </summary>
        public List<IDataObject> Exported { get; private set; }
    }
}
