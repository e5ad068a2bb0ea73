/*
 * Preview dialog that shows an item tree in a tree control and the selected items' properties in a
 * property grid. The root is passed in through SetData. OK sets DialogResult to true before
 * closing, while Cancel just closes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Prisarix.Data
{
    using Prisarix.Data.DataBaseMager;
    using Prisarix.Data.Editor;
    using Prisarix.Studio.Tree;
    using Prisarix.Studio.WPF.PropertyGrid;
    using Prisarix.Studio.WPF.TreeControl;
    using Utils;
using Prisarix.Studio.Forms;
    using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

    /// <summary>
    /// Логика взаимодействия для ExportModelToXmlPreview.xaml
    /// </summary>
    public sealed partial class ExportModelToXmlPreview
    {
        private readonly IDataBaseManager _dataBaseManagerSrv;

        /// <summary>
        /// Throws if the control created from XAML is missing, so these accessors are usable only
        /// after InitializeComponent.
        /// </summary>
        private TreeControl DataBaseTreeControlInner =>
            _dataBaseTreeControl ?? throw new NullReferenceException();

        private PropertyGridView DbPropertyPageControlInner =>
            _dbPropertyPageControl ?? throw new NullReferenceException();

        public ExportModelToXmlPreview()
        {
            _dataBaseManagerSrv = CwPlatform.ResolveNotNull<IDataBaseManager>();
            InitializeComponent();

            // Sorting and the selection handler can be set only after InitializeComponent has
            // created the tree control.
            DataBaseTreeControlInner.Sorting = Studio.WPF.TreeControl.SortOrder.ASC;
            DataBaseTreeControlInner.SelectionChanged += DataBaseExplorerSelectedItemChanged;
        }

        internal void SetData(ItemComposite item)
        {
            // The tree takes the database manager's sort table, then shows the given item as its
            // root, expanded.
            DataBaseTreeControlInner.SortTable = _dataBaseManagerSrv.DbSorter.SortTable;
            DataBaseTreeControlInner.AddRoot(item);
            DataBaseTreeControlInner.ExpandRoot();
        }

        private void DataBaseExplorerSelectedItemChanged(object sender, EventArgs e)
        {
            // With no selection the property grid is cleared; otherwise all selected items are
            // shown together.
            if (DataBaseTreeControlInner.SelectedItems.Length == 0)
            {
                DbPropertyPageControlInner.Select(null);
            }
            else
            {
                DbPropertyPageControlInner.SelectObjects(DataBaseTreeControlInner.SelectedItems);
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
