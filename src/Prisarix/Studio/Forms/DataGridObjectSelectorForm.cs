/*
 * Shows a DataGrid in a captioned group box above an OK button, and closes with DialogResult.OK
 * when the button is clicked or a data row is double-clicked. The caller reads the choice from
 * DataGrid after the dialog returns.
 */
using System;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms
{
    public partial class DataGridObjectSelectorForm : Form
    {
        public DataGridObjectSelectorForm()
        {
            InitializeComponent();
        }

        public DataGridObjectSelectorForm(string title, string? groupBoxTitle = null)
        {
            Guard.ThrowIf.Argument.IsNull(title);
            InitializeComponent();
            Text = title;
            // The group box caption falls back to the window title when no separate caption is
            // given or it is empty.
            _groupBox.Text = string.IsNullOrEmpty(groupBoxTitle) ? title : groupBoxTitle;
        }

        public DataGridObjects DataGrid { get; private set; }

        private void _okBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void DataGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 marks a header cell, so double-clicking a header does not close
            // the dialog.
            if (e.RowIndex >= 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
