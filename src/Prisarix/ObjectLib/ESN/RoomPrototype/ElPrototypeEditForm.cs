/*
 * Provides a dialog for editing room prototype records. Toolbar buttons hand creating, opening,
 * saving, adding and deleting to the injected service, and the tree shows whichever record master
 * was last loaded. Picking a tree item that is an ElRoomPrototypeRecord stores it in
 * SelectedPrototype, enables delete and choose, and shows it in the property grid; any other item
 * clears them. The choose button stays hidden unless ChooseBtnVisible is set to true, and it
 * closes the dialog with DialogResult.Yes so the caller can read SelectedPrototype.
 */
using System;
using System.Windows.Forms;
using Prisarix.Electrica;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.ObjectLib.ESN.RoomPrototype
{
    internal partial class ElPrototypeEditForm : Form
    {
        private readonly ElRoomPrototypeSrv _service;

        internal ElRoomPrototypeRecord SelectedPrototype { get; private set; }

        public ElPrototypeEditForm(ElRoomPrototypeSrv service)
        {
            // InitializeComponent has to run first, because the lines after it set properties on
            // controls that it creates.
            InitializeComponent();
            
            _service = service;
            SelectedPrototype = null;
            _deleteToolStripButton.Enabled = false;
            _chooseButton.Enabled = false;
        }

        private void _addToolStripButton_Click(object sender, EventArgs e)
        {
            _service.AddNewRecord();
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // The as-cast gives null for the root node or for any node that is not a prototype
            // record, so such a pick counts as no selection.
            SelectedPrototype = _treeControl.SelectedItem as ElRoomPrototypeRecord;

            if (SelectedPrototype == null)
            {
                _deleteToolStripButton.Enabled = false;
                _chooseButton.Enabled = false;
            }
            else
            {
                _deleteToolStripButton.Enabled = true;
                _chooseButton.Enabled = true;
            }
            _propertyGridControl.SelectObject(SelectedPrototype);
        }


        private void _deleteToolStripButton_Click(object sender, EventArgs e)
        {
            if (SelectedPrototype != null)
            {
                // Only the current selection is deleted, and the tree is not rebuilt here.
                _service.DeletePrototype(SelectedPrototype);
            }
        }

        /// <summary>
        /// Replaces the whole tree with the given master as its only root and then expands it one
        /// level.
        /// </summary>
        internal void SetData(RoomRecordMaster roomRecordMaster)
        {
            _treeControl.ClearTree();
            _treeControl.AddRoot(roomRecordMaster);
            _treeControl.ExpandLevel(1);
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // A null result leaves the tree as it was.
            var record = _service.CreateNewPrototypeFile();
            if (record != null)
            {
                SetData(record);
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            var record = _service.OpenPrototypeFile();
            if (record != null)
            {
                SetData(record);
            }
        }

        private void _saveToolStripButton_Click(object sender, EventArgs e)
        {
            _service.SaveRecords();
        }

        private void _chooseButton_Click(object sender, EventArgs e)
        {
            // Yes marks a real choice, while the close button returns Cancel through its
            // DialogResult.
            DialogResult = DialogResult.Yes;
            Close();
        }

        public bool ChooseBtnVisible
        {
            // This property has only a setter, and the button starts out hidden and disabled.
            set { _chooseButton.Visible = value; }
        }
    }
}
