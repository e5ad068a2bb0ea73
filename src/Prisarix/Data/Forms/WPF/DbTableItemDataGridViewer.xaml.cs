/*
 * Custom editor registered for IDbTableItem objects that shows the table through a data-grid view
 * model. SelectObject passes the item to the view model and raises PropertyChanged, and
 * ItemChanged saves the item back through it. RefreshPropertyGrid does nothing.
 */
using Prisarix.Data.DbTableItem;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prisarix.Data.Forms.WPF
{
    /// <summary>
    /// Пользовательский контроль для просмотра таблицы в виде datagrid
    /// </summary>
    [DbPropertyCustomControl(typeof(IDbTableItem))]
    public sealed partial class DbTableItemDataGridViewer: IDbPropertyCustomControl
    {
        /// <inheritdoc/>
        public DbTableItemDataGridViewer()
        {
            // Set before InitializeComponent so that the XAML bindings see the view model.
            DataContext = new DbTableItemDataGridViewerViewModel();
            InitializeComponent();
        }

        /// <inheritdoc/>
        public bool IsReadOnly { get; set; }

        /// <inheritdoc/>
        public IPropertyGridControl PropertyGrid { get; private set; }

        /// <inheritdoc/>
        public bool ShowDescription { get; set; }

        /// <inheritdoc/>
        public DataBaseWindow ParentForm { get; set; }

        /// <inheritdoc/>
        public void SelectObject(Reflection.IItemObject itemObject)
        {
            ViewModel.DataObject = itemObject;
            PropertyChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        public event EventHandler PropertyChanged;

        /// <inheritdoc/>
        public void RefreshPropertyGrid()
        { }
        
        /// <summary>
        /// Becomes null if DataContext is replaced by an object of another type.
        /// </summary>
        private DbTableItemDataGridViewerViewModel ViewModel => DataContext as DbTableItemDataGridViewerViewModel;

        private void ItemChanged(object sender, EventArgs eventArgs)
        {
            // The view model's SaveObject does nothing while no item has been selected.
            ViewModel.SaveObject();
        }
    }
}
