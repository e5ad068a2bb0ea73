using System;
using System.Collections;
using System.Windows.Forms;

namespace Prisarix.ObjectLib.ESN.Db.KCC
{
    /// <summary>
    /// Окно таблицы коэффициентов использования: строки списка показываются и правятся на месте, по
    /// столбцу на каждое открытое свойство записи.
    /// </summary>
    public sealed class KccViewerForm : Form
    {
        private readonly DataGridView _grid;
        private readonly BindingSource _bindingSource;

        public KccViewerForm()
        {
            _bindingSource = new BindingSource();
            _grid = new DataGridView
            {
                Name = "_grid",
                Dock = DockStyle.Fill,
                AutoGenerateColumns = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                DataSource = _bindingSource
            };

            SuspendLayout();
            Controls.Add(_grid);
            Name = "KccViewerForm";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Size = new System.Drawing.Size(640, 480);
            ResumeLayout(false);
        }

        /// <summary>
        /// Shows the records of <paramref name="list"/>; the columns come from
        /// <paramref name="recordType"/>, so an empty list still shows its header. The grid edits the
        /// list's own records.
        /// </summary>
        public void SetData(Type recordType, IList list)
        {
            if (recordType == null)
                throw new ArgumentNullException(nameof(recordType));

            _bindingSource.DataSource = recordType;
            _bindingSource.DataSource = list ?? Array.CreateInstance(recordType, 0);
        }
    }
}
