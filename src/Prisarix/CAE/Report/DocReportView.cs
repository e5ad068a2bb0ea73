/*
 * Hosts a report document's records in a docked data grid laid out by the report pattern's
 * document. Create binds the view to one document and fills the grid. After that, grid edits are
 * pushed to the report, and report changes reload the grid. The Changed subscription is dropped
 * when the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Report;

[ViewAttribute(Name = "View")]
[ToolboxItem(false)]
public class DocReportView : UserControl, IView
{
    public static DataGridDocumentControl.ColumnSizeTypeEnum SizeType { get; set; } =
        DataGridDocumentControl.ColumnSizeTypeEnum.Auto;


    /// <summary>
    /// InitializeComponent runs first, so the lines after it override the designer values. The
    /// designer turns row and column resizing off, and these lines turn it back on. The column
    /// sizing mode comes from the shared static SizeType.
    /// </summary>
    public DocReportView()
    {
        InitializeComponent();
        _dataGrid.AllowUserToResizeColumns = true;
        _dataGrid.AllowUserToResizeRows = true;
        Disposed += ReportView_Dispose;
        _dataGrid.ColumnSizeType = SizeType;
    }


    public Control Control => this;


    public bool IsOpen
    {
        get => false;
        set { }
    }


    /// <summary>
    /// Document is set even when the wrapped object is not a ReportDocument. In that case the grid
    /// stays empty and no events are wired. The guards throw if the report, its pattern document or
    /// its records are null.
    /// </summary>
    public virtual void Create(IDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document, nameof(document));
        Document = document;
        _reportDocument = ((IObjectProvider<object>) document).Object as ReportDocument;
        if (_reportDocument == null)
            return;
        var docReport = _reportDocument.Report;
        Guard.ThrowIf.Variable.IsNull(docReport, nameof(docReport));
        var patternDocument = docReport.Pattern?.Document;
        Guard.ThrowIf.Variable.IsNull(patternDocument, nameof(patternDocument));
        var docRecords = docReport.DocRecords;
        Guard.ThrowIf.Variable.IsNull(docRecords, nameof(docRecords));
        _dataGrid.SetData(patternDocument, docRecords);
        _reportDocument.Changed += Report_Changed;
        _reportChanged = Report_Changed;
        _dataGrid.ShowToolStrip = false;
        _dataGrid.ShowPropertyPage = false;

        _dataGrid.CollectionChanged += DataGrid_CollectionChanged;
    }


    /// <summary>
    /// Report_Changed is detached around OnChange so that, if OnChange raises Changed, the view
    /// does not reload the grid over the edit the grid itself just made.
    /// </summary>
    private void DataGrid_CollectionChanged(object sender, EventArgs e)
    {
        if (_reportDocument == null)
            return;
        _reportDocument.Changed -= _reportChanged;
        _reportDocument.OnChange();
        _reportDocument.Changed += _reportChanged;
    }

    private void Report_Changed(object sender, EventArgs e)
    {
        if (_reportDocument != null)
            _dataGrid.SetData(_reportDocument.Report.Pattern.Document, _reportDocument.Report.DocRecords);
    }


    /// <summary>
    /// Detaching from the document's Changed event stops the document from calling SetData on a
    /// disposed grid and from keeping this view referenced.
    /// </summary>
    private void ReportView_Dispose(object sender, EventArgs args)
    {
        if (_reportDocument != null)
            _reportDocument.Changed -= _reportChanged;
    }

    public IDocument Document { get; private set; }

    public void OnActivate() { }


    /// <see cref="UserControl.Dispose(bool)"/>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
        var dataGridViewCellStyle1 = new DataGridViewCellStyle();
        _dataGrid = new DataGridDocumentControl();
        SuspendLayout();
        // 
        // _dataGrid
        // 
        _dataGrid.AllowUserToAddRows = true;
        _dataGrid.AllowUserToResizeColumns = false;
        _dataGrid.AllowUserToResizeRows = false;
        _dataGrid.BackgroundColor = SystemColors.AppWorkspace;
        _dataGrid.ColumnHeadersVisible = true;
        _dataGrid.ColumnSizeType = DataGridDocumentControl.ColumnSizeTypeEnum.Auto;
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.TopLeft;
        dataGridViewCellStyle1.BackColor = SystemColors.Window;
        dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
            ((byte) (204)));
        dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
        _dataGrid.DefaultCellStyle = dataGridViewCellStyle1;
        _dataGrid.Dock = DockStyle.Fill;
        _dataGrid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
        _dataGrid.HasPropertiesBtn = true;
        _dataGrid.Location = new Point(0, 0);
        _dataGrid.MultiSelect = true;
        _dataGrid.Name = "_dataGrid";
        _dataGrid.RowHeadersVisible = true;
        _dataGrid.RowHeadersWidth = 41;
        _dataGrid.SelectedObject = null;
        _dataGrid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
        _dataGrid.ShowHeaders = true;
        _dataGrid.ShowPopupMenu = true;
        _dataGrid.ShowPropertyPage = true;
        _dataGrid.ShowToolStrip = true;
        _dataGrid.Size = new Size(667, 396);
        _dataGrid.TabIndex = 0;
        // 
        // _toolStrip
        // 
        _dataGrid.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        _dataGrid.ToolStrip.Location = new Point(0, 0);
        _dataGrid.ToolStrip.Name = "_toolStrip";
        _dataGrid.ToolStrip.Size = new Size(667, 25);
        _dataGrid.ToolStrip.TabIndex = 0;
        _dataGrid.ToolStrip.Text = "toolStrip1";
        // 
        // DocReportView
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(_dataGrid);
        Name = "DocReportView";
        Size = new Size(667, 396);
        ResumeLayout(false);
    }


    /// <summary>
    /// Holds the handler so the same delegate can be removed and re-added in
    /// DataGrid_CollectionChanged and removed on disposal.
    /// </summary>
    private EventHandler _reportChanged;
    private ReportDocument _reportDocument;
    private IContainer components;
    protected DataGridDocumentControl _dataGrid;


    #region IView Members

    /// <summary>
    /// The explicit implementation forwards IView.Update to Control.Update, which repaints
    /// invalidated areas.
    /// </summary>
    void IView.Update()
    {
        base.Update();
    }


    #endregion
}
