/*
 * Shows one bus box as a checkable tree next to a property grid, and the grid shows whichever tree
 * item is selected. The toolbar adds serve trains through the box, deletes the selected item
 * through the box, and closes the dialog with Retry for adding a contact group. SetBox must run
 * before any toolbar action or SetSelectedObject, because they all use the stored box.
 */
using System;
using System.Windows.Forms;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Acad;


namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    /// <summary>
    /// Редактирование групп контактов
    /// </summary>
    internal partial class BoxForm : Form
    {
        private IOpsBusBox _busBox;

        public BoxForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Установить текущую коробку
        /// </summary>
        /// <param name="busBox"></param>
        public void SetBox (IOpsBusBox busBox)
        {
            _busBox = busBox;

            _treeControl.ClearTree();

            // The tree filter is replaced only when a property page filter service resolves;
            // otherwise the tree keeps whatever filter it already has.
            var propPageFilter = CwPlatform.Resolve<IOpsPropertyPageFilter>();

            if (propPageFilter != null)
            {
                _treeControl.Filter = propPageFilter.PropGridTreeFilter;
            }

            _treeControl.AddRoot(busBox);
            _treeControl.ExpandAll();
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _addContactGroup_Click(object sender, EventArgs e)
        {
            // The form adds no group itself. It closes with Retry instead of OK so whoever shows
            // the dialog can tell this button from the close button.
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void _deleteContactGroup_Click(object sender, EventArgs e)
        {
            // Deletes whatever the tree last reported as selected. The selection handler enables
            // this button just for contact groups and serve train items.
            _busBox.DeleteObject(SelectedObject);
        }

        public IAcadObject SelectedObject { get; private set; }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            SelectedObject = _treeControl.SelectedItem;
            _propertyGridControl.SelectObject(SelectedObject);

            if (SelectedObject == null)
            {
                _deleteContactGroup.Enabled = false;
                return;
            }

            // Only these two kinds of node can be deleted from here; any other selected node
            // disables the button.
            if (SelectedObject is OpsBoxContactGroup || SelectedObject is OpsBoxTrainServeItem)
            {
                _deleteContactGroup.Enabled = true;
            }
            else
            {
                _deleteContactGroup.Enabled = false;
            }
        }

        private void _addServeSocket_Click(object sender, EventArgs e)
        {
            _busBox.AddServeTrain();
        }

        internal void ExpandTree()
        {
            _treeControl.ExpandAll();
        }

        internal void SetSelectedObject(IOpsBoxContactGroup selectedGroup)
        {
            // The group is selected only if it is one of the box's own contact groups, compared
            // with ==; otherwise the tree selection stays as it was.
            foreach (IOpsBoxContactGroup group in _busBox.GetChildren<IOpsBoxContactGroup>())
            {
                if (group == selectedGroup)
                {
                    _treeControl.SelectedItem = group;
                    break;
                }
            }

            // Runs whether or not a matching group was found.
            _propertyGridControl.RefreshPropertyGrid();
        }
    }
}
