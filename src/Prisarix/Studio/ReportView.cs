/*
 * Shows the current configuration of a Report as a grid of text columns, with one row for each
 * item in the report's Data. Setting Report, calling UpdateReportView, or pressing OK in the
 * settings dialog runs UpdateColumns. UpdateColumns builds one column per configured column
 * through CreateColumn, then fills the rows through FillGrid and AddObject, which uses
 * GetObjectData. Clipboard copy and paste are reached through both the context menu and the grid's
 * KeyUp handler. That handler is detached while the grid is rebuilt and attached again afterwards,
 * using the one delegate stored in the constructor. Most public properties keep no state of their
 * own and pass straight through to the inner grid.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Controls.UI.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.Studio
{
    /// <summary>
    /// Hosts a DataGridViewer whose columns come from the current report config. Adds clipboard
    /// copy and paste, row insertion and a settings dialog. Most properties forward to the inner
    /// grid.
    /// </summary>
    public class ReportView : UserControl
    {
        /// <summary>
        /// The getter returns the grid's own style object, so changing its members restyles the
        /// grid directly. The style set here replaces the one built in InitializeComponent.
        /// </summary>
        public DataGridViewCellStyle DefaultCellStyle
        {
            get { return DataGridView.DefaultCellStyle; }
            set { DataGridView.DefaultCellStyle = value; }
        }

        /// <summary>
        /// Takes the same path as Ctrl+V and Shift+Insert in the KeyUp handler.
        /// </summary>
        private void _pasteFromClipBoardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Pastes tab-separated clipboard text, starting at the first selected cell, or at 0,0 when
        /// nothing is selected. Any failure is written to Trace, and cells already pasted stay
        /// changed. This includes the case where the clipboard holds no text.
        /// </summary>
        private void PasteFromClipboard()
        {
            try
            {
                IDataObject dataObj = Clipboard.GetDataObject();
                char[] LINE_SPLITTER = "\r\n".ToCharArray();
                char[] CELL_SPLITTER = ("\t").ToCharArray();
                string text = (string) dataObj.GetData(DataFormats.UnicodeText);
                // Splits on both '\r' and '\n' and drops empty entries. So "\r\n" yields no blank
                // row between lines, and blank source lines are skipped rather than pasted as
                // empty rows.
                string[] lines = text.Split(LINE_SPLITTER, StringSplitOptions.RemoveEmptyEntries);
                //первая ячейка
                int r = 0;
                int c = 0;
                // Only SelectedCells[0] sets the start position. The other selected cells neither
                // move the paste nor limit its area.
                if (DataGridView.SelectedCells.Count > 0)
                {
                    r = DataGridView.SelectedCells[0].RowIndex;
                    c = DataGridView.SelectedCells[0].ColumnIndex;
                }

                for (int j = 0; j < lines.Length; j++)
                {
                    // Empty entries are kept here. So "a\t\tb" gives three cells, and the empty
                    // middle one overwrites column c+1 with an empty string.
                    string[] cells = lines[j].Split(CELL_SPLITTER);
                    DataGridViewRow row = null;

                    // Lines that run past the last row append new rows, so the grid grows to fit
                    // the paste.
                    if (r >= DataGridView.RowCount)
                    {
                        row = new DataGridViewRow();
                        DataGridView.Rows.Add(row);
                    }
                    else
                    {
                        row = DataGridView.Rows[r];
                    }

                    for (int i = 0; i < cells.Length; i++)
                    {
                        // Cells beyond the last column are dropped. For example, with a start
                        // column of 3 in a 5-column grid, a 4-cell line fills columns 3 and 4
                        // only.
                        int ci = c + i;
                        if (ci >= DataGridView.ColumnCount)
                            break;
                        // The value is stored as a plain string. The columns created by
                        // CreateColumn are all text box columns.
                        row.Cells[ci].Value = cells[i];
                    }


                    // The row index moves on for every line, even when all of that line's cells
                    // fell past the last column.
                    r++;
                }
            }
            catch (Exception ex)
            {
                // Nothing is shown to the user, so a failed paste only appears in trace output.
                Trace.WriteLine(ex.ToString());
            }
        }

        private void _copyToClipBoardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Only the Unicode text form of the selection goes onto the clipboard. Any failure is
        /// traced and swallowed.
        /// </summary>
        private void CopyToClipboard()
        {
            try
            {
                // The text form is tab-separated with a line break between rows. This is the
                // layout that PasteFromClipboard splits, so copied cells can be pasted back into
                // the grid.
                DataObject data = DataGridView.GetClipboardContent();
                string dat = (string) data.GetData(DataFormats.UnicodeText);
                // SetText throws on a null or empty string, and that exception ends up in the
                // catch below.
                Clipboard.SetText(dat);
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }

        /// <summary>
        /// Created once in InitializeComponent. Every forwarding property depends on it, so none of
        /// them can be used before the constructor has run.
        /// </summary>
        public DataGridViewer DataGridView { get; private set; }
        /// <summary>
        /// Stays null until Report is assigned. ClearControl checks for null, but UpdateColumns and
        /// FillGrid read it directly, so Report must be set before they are called.
        /// </summary>
        private Report report;
        /// <summary>
        /// Subscribe and UnSubscribe add and remove this same delegate instance.
        /// </summary>
        private readonly KeyEventHandler _dataGridViewKeyUp;

        /// <summary>
        /// Конфигурация
        /// </summary>
        public Report Report
        {
            get
            {
                return report;
            }
            // Assigning rebuilds columns and rows at once. The value must not be null, because
            // UpdateColumns reads its Configs and Data.
            set
            {
                report = value;
                UpdateColumns();
            }
        }

        /// <summary>
        /// This property and the ones that follow forward straight to the grid.
        /// AllowUserToResizeRows starts as false because InitializeComponent sets it that way.
        /// </summary>
        public bool AllowUserToResizeColumns
        {
            get { return DataGridView.AllowUserToResizeColumns; }
            set { DataGridView.AllowUserToResizeColumns = value; }
        }

        public bool AllowUserToResizeRows
        {
            get { return DataGridView.AllowUserToResizeRows; }
            set { DataGridView.AllowUserToResizeRows = value; }
        }

        public DataGridViewEditMode EditMode
        {
            get { return DataGridView.EditMode; }
            set { DataGridView.EditMode = value; }
        }


        public bool AllowUserToAddRows
        {
            get { return DataGridView.AllowUserToAddRows; }
            set { DataGridView.AllowUserToAddRows = value; }
        }


        public bool RowHeadersVisible
        {
            get { return DataGridView.RowHeadersVisible; }
            set { DataGridView.RowHeadersVisible = value; }
        }

        public int RowHeadersWidth
        {
            get { return DataGridView.RowHeadersWidth; }
            set { DataGridView.RowHeadersWidth = value; }

        }

        public enum ColumnSizeTypeEnum
        {
            AutoSize,
            Pixel,
            Millimeter
        }

        /// <summary>
        /// ShowHeaders and ColumnHeadersVisible both map to the grid's ColumnHeadersVisible, so
        /// setting either one changes what the other returns.
        /// </summary>
        public bool ShowHeaders
        {
            get { return DataGridView.ColumnHeadersVisible; }
            set { DataGridView.ColumnHeadersVisible = value; }
        }

        public ColumnSizeTypeEnum ColumnSizeType { get; set; }

        public bool ColumnHeadersVisible
        {
            get { return DataGridView.ColumnHeadersVisible; }
            set { DataGridView.ColumnHeadersVisible = value; }
        }
        /// <summary>
        /// Colours only the grid area that has no cells. The cells' background comes from
        /// DefaultCellStyle.
        /// </summary>
        public Color BackgroundColor
        {
            get { return DataGridView.BackgroundColor; }
            set { DataGridView.BackgroundColor = value; }
        }

        /// <summary>
        /// InitializeComponent has to run first, because it creates DataGridView, and Subscribe
        /// attaches the handler to it.
        /// </summary>
        public ReportView()
        {
            InitializeComponent();
            Graphics gs = CreateGraphics();

            _dataGridViewKeyUp = _dataGridView_KeyUp;
            Subscribe();
        }

        /// <summary>
        /// Calls must pair with UnSubscribe. Two Subscribe calls in a row would attach the handler
        /// twice, and then every key release would copy or paste twice.
        /// </summary>
        private void Subscribe()
        {
            DataGridView.KeyUp += _dataGridViewKeyUp;
        }

        private void UnSubscribe()
        {
            DataGridView.KeyUp -= _dataGridViewKeyUp;
        }

        /// <summary>
        /// Turning this off only detaches the strip from the grid. ContextMenuControl still returns
        /// it, and turning it on reattaches the same strip.
        /// </summary>
        public bool ShowPopupMenu
        {
            // Reports true for any attached strip, including one set directly on the grid from
            // outside this class.
            get { return (DataGridView.ContextMenuStrip != null); }
            set
            {
                if (!value)
                {
                    DataGridView.ContextMenuStrip = null;
                    return;
                }
                DataGridView.ContextMenuStrip = _contextMenuStrip;
            }
        }

        /// <summary>
        /// Items added to this strip show up wherever it is attached, so callers can add entries to
        /// the grid's menu.
        /// </summary>
        public ContextMenuStrip ContextMenuControl
        {
            get { return _contextMenuStrip; }
        }

        public bool MultiSelect
        {
            get { return DataGridView.MultiSelect; }
            set { DataGridView.MultiSelect = value; }
        }

        public DataGridViewSelectionMode SelectionMode
        {
            get { return DataGridView.SelectionMode; }
            set { DataGridView.SelectionMode = value; }
        }

        /// <summary>
        /// Clears the report's contents before rebuilding, so the grid is refilled from whatever
        /// Data holds after Clear.
        /// </summary>
        public void UpdateReportView()
        {
            // Report must be set. ClearControl skips a null report, but UpdateColumns reads
            // Configs from it.
            ClearControl();
            UpdateColumns();
        }

        /// <summary>
        /// The key handler is detached during the rebuild and reattached afterwards. Columns follow
        /// the ReportConfigColumn children of the current config, in order. Other child types are
        /// ignored.
        /// </summary>
        public void UpdateColumns()
        {
            UnSubscribe();
            // If the current config has no column children, the grid ends up with no rows and no
            // columns, because FillGrid returns early.
            DataGridView.Rows.Clear();
            DataGridView.Columns.Clear();
            var columns = report.Configs.Current;

            // Column order follows the order of the children. AddObject relies on this, because
            // value i from GetObjectData goes into column i.
            foreach (ReportConfigColumn col in columns.Children.OfType<ReportConfigColumn>())
            {
                CreateColumn(col);
            }

            // Has to come after the columns are created, because FillGrid skips all filling when
            // ColumnCount is zero.
            FillGrid();
            Subscribe();
        }

        public void ClearSelection()
        {
            DataGridView.ClearSelection();
        }

        private void CreateColumn(ReportConfigColumn column)
        {
            // NotSortable stops users from reordering rows, so row i keeps matching item i of
            // report.Data. With AutoSizeMode None, each column keeps its default width.
            DataGridViewColumn ReportColumn = new DataGridViewTextBoxColumn();
            ReportColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ReportColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            ReportColumn.HeaderText = column.Text;
            DataGridView.Columns.Add(ReportColumn);
        }

        private void FillGrid()
        {
            // With no columns the grid cannot take rows, so filling is skipped.
            if (DataGridView.ColumnCount <= 0)
                return;

            // Clears again so that FillGrid also gives a clean result when it is called without
            // UpdateColumns.
            DataGridView.Rows.Clear();

            foreach (object obj in report.Data)
            {
                AddObject(obj);
            }
        }

        private void AddObject(object obj)
        {
            // A row is added even for a null object, so rows stay aligned one-to-one with
            // report.Data.
            DataGridViewRow row = DataGridView.Rows[DataGridView.Rows.Add()];

            if (obj == null)
                return;

            // For example, with three columns and the values ["a","b"], columns 0 and 1 are filled
            // and column 2 stays empty.
            string[] values = report.GetObjectData(obj);

            // Value i goes to column i. GetObjectData must return no more values than the grid has
            // columns.
            for (int i = 0; i < values.Length; i++)
            {
                var cell = row.Cells[i];
                cell.Value = values[i];
            }
        }

        /// <summary>
        /// Columns go first, then the report's own Clear. What Clear removes is decided by Report.
        /// </summary>
        private void ClearControl()
        {
            DataGridView.Columns.Clear();

            if (report != null)
                report.Clear();
        }

        /// <summary>
        /// Attaches the context menu to the grid, so ShowPopupMenu starts as true. Menu texts are
        /// looked up once here, so they keep the language that was active at construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportView));
            DataGridView = new DataGridViewer();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._copyToClipBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pastFromClipBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemShowConfig = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(DataGridView)).BeginInit();
            this._contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridView.ContextMenuStrip = _contextMenuStrip;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            DataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            DataGridView.Location = new System.Drawing.Point(0, 0);
            DataGridView.Name = "_dataGridView";
            DataGridView.Size = new System.Drawing.Size(200, 200);
            DataGridView.TabIndex = 1;
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._insertToolStripMenuItem,
            this.toolStripSeparator2,
            this._copyToClipBoardToolStripMenuItem,
            this._pastFromClipBoardToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemShowConfig});
            this._contextMenuStrip.Name = "contextMenuStrip1";
            this._contextMenuStrip.Size = new System.Drawing.Size(191, 104);
            // 
            // _insertToolStripMenuItem
            // 
            this._insertToolStripMenuItem.Name = "_insertToolStripMenuItem";
            this._insertToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this._insertToolStripMenuItem.Text = ControlsUILocalizationDictionary.Вставить.GetLocalizedString();
            this._insertToolStripMenuItem.Click += this.InsertRow;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // _copyToClipBoardToolStripMenuItem
            // 
            this._copyToClipBoardToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_copyToClipBoardToolStripMenuItem.Image")));
            this._copyToClipBoardToolStripMenuItem.Name = "_copyToClipBoardToolStripMenuItem";
            this._copyToClipBoardToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this._copyToClipBoardToolStripMenuItem.Text = ControlsUILocalizationDictionary.КопироватьВБуфер.GetLocalizedString();
            this._copyToClipBoardToolStripMenuItem.Click += this._copyToClipBoardToolStripMenuItem_Click;
            // 
            // _pastFromClipBoardToolStripMenuItem
            // 
            this._pastFromClipBoardToolStripMenuItem.Image = Properties.Resources.Paste;
            this._pastFromClipBoardToolStripMenuItem.Name = "_pastFromClipBoardToolStripMenuItem";
            this._pastFromClipBoardToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this._pastFromClipBoardToolStripMenuItem.Text = ControlsUILocalizationDictionary.ВставитьИзБуфера.GetLocalizedString();
            this._pastFromClipBoardToolStripMenuItem.Click += this._pasteFromClipBoardToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // toolStripMenuItemShowConfig
            // 
            this.toolStripMenuItemShowConfig.Name = "toolStripMenuItemShowConfig";
            this.toolStripMenuItemShowConfig.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItemShowConfig.Text = Localization.StudioKitLocalizationDictionary.Настройки.GetLocalizedString();
            this.toolStripMenuItemShowConfig.ToolTipText = Localization.StudioKitLocalizationDictionary.Настройки.GetLocalizedString();
            this.toolStripMenuItemShowConfig.Click += this.toolStripMenuItemShowConfig_Click;
            // 
            // ReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(DataGridView);
            this.DoubleBuffered = true;
            this.Name = "ReportView";
            this.Size = new System.Drawing.Size(200, 200);
            ((System.ComponentModel.ISupportInitialize)(DataGridView)).EndInit();
            this._contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Handled on KeyUp. Shift+Insert and Ctrl+V paste; Ctrl+C and Ctrl+Insert copy.
        /// </summary>
        private void _dataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Modifiers must match exactly. Ctrl+Shift+V matches neither branch, so it does
            // nothing.
            if (e.Modifiers == Keys.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.Insert:
                        PasteFromClipboard();
                        return;
                }
            }
            else if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                    case Keys.Insert:
                        CopyToClipboard();
                        return;
                    case Keys.V:
                        PasteFromClipboard();
                        break;
                }
            }
        }

        /// <summary>
        /// Columns are rebuilt and ConfigChanged is raised only when the dialog returns OK, and
        /// only after the form has been disposed.
        /// </summary>
        private void toolStripMenuItemShowConfig_Click(object sender, EventArgs e)
        {
            // The form receives this view through Initialize. Cancel or any result other than OK
            // leaves the grid as it is.
            using (ReportConfigForm form = new ReportConfigForm())
            {
                form.Initialize(this);
                if (form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
                    return;
            }

            // The rows are refilled from report.Data, so cell values that exist only in the grid
            // are discarded.
            UpdateColumns();
            OnConfigChanged();
        }

        public string ConfigPath { get; set; }

        public event EventHandler ConfigChanged;
        
        /// <summary>
        /// Raised only after the settings dialog returns OK, not by the Report setter or by
        /// UpdateReportView. With no subscribers, nothing happens.
        /// </summary>
        protected virtual void OnConfigChanged()
        {
            ConfigChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Inserts an empty row above the row of the first selected cell. It goes at the top when
        /// the grid is empty or nothing is selected.
        /// </summary>
        private void InsertRow(object sender, EventArgs args)
        {
            // For example, with a selected cell in row 2, the new row goes in at index 2 and the
            // old row 2 becomes row 3.
            int rowIndex;
            if (DataGridView.Rows.Count == 0 || DataGridView.SelectedCells.Count == 0)
            {
                rowIndex = 0;
            }
            else
            {
                rowIndex = DataGridView.SelectedCells[0].RowIndex;
            }

            // The new row is not added to report.Data, so the next UpdateColumns drops it.
            DataGridViewRow row = new DataGridViewRow();
            DataGridView.Rows.Insert(rowIndex, row);
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the context menu strip, which was created with it, so the strip
            // is disposed here as well. The grid is a child control and is disposed by the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _insertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _pastFromClipBoardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyToClipBoardToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
