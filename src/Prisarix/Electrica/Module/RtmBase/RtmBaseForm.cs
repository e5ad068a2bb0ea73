/*
 * Dialog that shows an RTM record tree next to a property grid. Its create, save and remove
 * actions are passed to ElRtmBaseService. SetData must be called before any toolbar button is
 * used, because _service is null until then. The caller reads SelectedRtm, UseKI and UseCosPhi
 * after the form is hidden or closed.
 */
using System.Windows.Forms;
using Prisarix.Electrica.RtmBase;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica.Module.RtmBase
{
    public partial class RtmBaseForm : Form
    {
        private ElRtmBaseService _service;

        public RtmBaseForm()
        {
            InitializeComponent();
            // Replaces the "Cos Phi" text set in the designer with the φ symbol.
            _cosPhiCB.Text = "Cos φ";
        }

        public void SetData(ItemComposite root, ElRtmBaseService service)
        {
            _treeControl.AddRoot(root);
            _treeControl.ExpandRoot();
            _service = service;
        }

        private void _close_Click(object sender, System.EventArgs e)
        {
            // Clearing the selection lets the caller tell a cancel apart from a choice, since both
            // end with the form hidden.
            SelectedRtm = null;
            Hide();
        }

        private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            _propertyGridControl.SelectObject(_treeControl.SelectedItem);

            SelectedRtm = _treeControl.SelectedItem as RtmRecordGx;
            _selectBtn.Enabled = SelectedRtm != null;

            // Folders can only be created under an RtmRecordFolder. The create-record button stays
            // enabled for any selection.
            _createFolderBtn.Enabled = _treeControl.SelectedItem is RtmRecordFolder;

            _removeBtn.Enabled = false;
            // The root has no Parent, so it can never be removed.
            if (_treeControl.SelectedItem is ItemComposite { Parent: not null })
            {
                _removeBtn.Enabled = true;
            }
        }

        private void _selectBtn_Click(object sender, System.EventArgs e)
        {
            Hide();
        }

        private void _treeControl_TreeView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click on a record closes the form with that record chosen. A double-click
            // on anything else leaves the form open and sets SelectedRtm to null.
            SelectedRtm = _treeControl.SelectedItem as RtmRecordGx;

            if (SelectedRtm != null)
            {
                Close();
            }
        }

        private void _createRecordBtn_Click(object sender, System.EventArgs e)
        {
            var parent = _treeControl.SelectedItem;

            var box = _service.CreateRecord(parent);
            // A null result means nothing was created, and the current selection stays as it is.
            if (box == null)
            {
                return;
            }

            _treeControl.SelectedItem = box;
        }

        private void _createFolderBtn_Click(object sender, System.EventArgs e)
        {
            var parent = _treeControl.SelectedItem;

            var box = _service.CreateFolder(parent);
            if (box == null)
            {
                return;
            }

            _treeControl.SelectedItem = box;
        }

        private void _saveBtn_Click(object sender, System.EventArgs e)
        {
            _service.Save();
        }

        internal RtmRecordGx SelectedRtm { get; private set; }

        internal void ExpandSelected()
        {
            _treeControl.ExpandSelected();
        }

        internal bool UseKI => _kiCB.Checked;
        internal bool UseCosPhi => _cosPhiCB.Checked;

        private void _removeBtn_Click(object sender, System.EventArgs e)
        {
            // The remove button is enabled for any child ItemComposite, but only RtmRecordBase
            // items are passed on for removal.
            if (_treeControl.SelectedItem is not RtmRecordBase record)
            {
                return;
            }

            _service.RemoveItem(record);
        }
    }
}
