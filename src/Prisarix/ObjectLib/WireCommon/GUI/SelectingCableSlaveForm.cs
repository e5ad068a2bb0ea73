/*
 * Dialog that lets the user pick one cable slave of a supply object. SetData must be called first:
 * it fills the list with slave titles in index order, so list position i maps to CabelSlaves[i].
 * Choosing an item enables OK and records that slave. Closing by OK keeps the choice. Closing any
 * other way, through Cancel or the title bar, clears it to null.
 */
using System;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.GUI
{
    public partial class SelectingCableSlaveForm : Form
    {
        private ICableSupplyObject _supplyObject;

        public SelectingCableSlaveForm()
        {
            InitializeComponent();
        }

        public ScsCableSlave SelectedCableSlave { get; private set; }

        public void SetData(ICableSupplyObject supplyObject)
        {
            _supplyObject = supplyObject;

            // Appends without clearing the list first, keeping list index and slave index equal
            // only for the first fill.
            for (int i = 0; i < supplyObject.CabelSlaves.Count; i++)
            {
                _listBox.Items.Add(supplyObject.CabelSlaves[i].TitleName);
            }
        }

        private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox listbox = (ListBox)sender;

            // SelectedIndex is -1 when nothing is selected; the method returns early and the
            // previous choice stays.
            if (listbox.SelectedIndex < 0)
                return;

            // OK stays enabled from the first valid selection on.
            _okBtn.Enabled = true;

            // Throws if an item was selected before SetData stored a supply object.
            Guard.ThrowIf.Variable.IsNull(_supplyObject, nameof(_supplyObject));
            SelectedCableSlave = _supplyObject.CabelSlaves[listbox.SelectedIndex];
        }

        private void _okBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only an OK close keeps the selection; the title-bar close and Cancel leave
            // DialogResult other than OK.
            if (DialogResult != DialogResult.OK)
                SelectedCableSlave = null;
            base.OnFormClosing(e);
        }

        private void _noBtn_Click(object sender, EventArgs e)
        {
            SelectedCableSlave = null;
            Close();
        }
    }
}
