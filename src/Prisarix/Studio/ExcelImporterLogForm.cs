/*
 * Shows import results as rows of log entries in a read-only grid that fills the window. SetLog
 * shows one log. SetLogs merges several into one list, putting before each log's entries a header
 * entry that carries that log's file name. Both methods set the window title again after loading
 * the rows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Utils;

namespace Prisarix.Studio
{
    public class ExcelImporterLogForm : Form
    {
        private IContainer components;
        private DataGridObjects _dataGridObjects;

        public ExcelImporterLogForm()
        {
            InitializeComponent();
        }

        public void SetLog(ImportExportLog log)
        {
            _dataGridObjects.SetData(typeof(ImportExportLogEntry), log.Entries);
            Text = StudioKitLocalizationDictionary.РезультатИмпортированияИзExcel.GetLocalizedString();
        }

        public void SetLogs(List<ImportExportLog> logs)
        {
            var data = new List<ImportExportLogEntry>();

            foreach (var log in logs)
            {
                // The header entry uses ErrorCode.None, so its row gets the blue record color, and
                // it takes the file name as its message.
                data.Add(new ImportExportLogEntry(ImportExportErrorCode.None, PlatformLocalizationDictionary.Файл, log.FileName));
                data.AddRange(log.Entries);
            }
            _dataGridObjects.SetData(typeof(ImportExportLogEntry), data);
            Text = StudioKitLocalizationDictionary.РезультатИмпортированияИзExcel.GetLocalizedString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var cellStyle = new DataGridViewCellStyle();
            _dataGridObjects = new DataGridObjects();
            SuspendLayout();
            _dataGridObjects.AllowUserToAddRows = false;
            _dataGridObjects.AllowUserToResizeColumns = false;
            _dataGridObjects.AllowUserToResizeRows = false;
            _dataGridObjects.BackgroundColor = SystemColors.AppWorkspace;
            _dataGridObjects.ColumnHeadersVisible = true;
            _dataGridObjects.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.AutoSize;
            _dataGridObjects.ConfigPath = null;
            cellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            _dataGridObjects.DefaultCellStyle = cellStyle;
            _dataGridObjects.Dock = DockStyle.Fill;
            _dataGridObjects.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _dataGridObjects.HasPropertiesBtn = false;
            _dataGridObjects.Location = new Point(0, 0);
            _dataGridObjects.MultiSelect = true;
            _dataGridObjects.Name = "_dataGridObjects";
            _dataGridObjects.RowHeadersVisible = false;
            _dataGridObjects.RowHeadersWidth = 41;
            _dataGridObjects.SelectedObject = null;
            _dataGridObjects.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            _dataGridObjects.ShowHeaders = true;
            _dataGridObjects.ShowPopupMenu = false;
            _dataGridObjects.ShowPropertyPage = false;
            _dataGridObjects.ShowToolStrip = false;
            _dataGridObjects.Size = new Size(798, 400);
            _dataGridObjects.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(798, 400);
            Controls.Add(_dataGridObjects);
            Name = "ExcelImporterLogForm";
            Text = StudioKitLocalizationDictionary.РезультатИмпортированияИзExcel.GetLocalizedString();
            ResumeLayout(false);
        }
    }
}
