/*
 * Shows a list of objects of one type as an editable grid with a toolbar and a context menu, and
 * writes edits back to the objects. SetData hands the list to a Report, builds one grid column per
 * configured report column and adds one row per object, so grid row i stands for
 * ReportData.DataList[i] and grid column i for ReportData.ColumnList[i]. Cell edits, combo picks,
 * color picks, bool toggles and pastes each go through ReportData.SetValueToObject and then redraw
 * the row from the object with UpdateString. Add, insert, delete and move change the list and the
 * grid rows together, and two flags keep the grid's own events from acting on changes the code
 * makes itself. Most members use ReportData, so SetData must run before them.
 */
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using Prisarix.Controls.UI.Localization;
using Prisarix.Design;
using Prisarix.Extensions;
using Prisarix.Kit.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using static Prisarix.Studio.DataGridReport;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

using EnumManager = Prisarix.Reflection.EnumManager;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.Studio.Forms;

using Report = Prisarix.Studio.DataGridReport.Report;
using ReportConfig = Prisarix.Studio.DataGridReport.ReportConfig;
using ReportConfigColumn = Prisarix.Studio.DataGridReport.ReportConfigColumn;

public sealed class DataGridObjects : UserControl
{
    /// <summary>
    /// Supplies the object for add and insert; a null result cancels the operation, and when no
    /// delegate is set an instance of the item type is created with its parameterless constructor.
    /// </summary>
    public delegate object AddItemFunc();
    /// <summary>
    /// When set, it is called in place of removing the item from DataList; the grid row is removed
    /// either way.
    /// </summary>
    public delegate void RemoveItemFunc(object obj);
    /// <summary>
    /// Asked before a delete; returning false leaves all rows in place.
    /// </summary>
    public delegate bool ConfirmRemoveItemFunc();

    /// <summary>
    /// Read by CreateColumn when it builds columns, so a change shows only after the next SetData
    /// or UpdateColumns.
    /// </summary>
    public enum ColumnSizeTypeEnum
    {
        /// <summary>
        /// The column info's width becomes the column's fill weight and the column fills, so widths
        /// 1 and 3 share the space 1:3.
        /// </summary>
        AutoSize,
        Pixel,
        /// <summary>
        /// Width in millimeters times the pixels per millimeter measured in SetData; at 96 DPI that
        /// is 96 / 25.4 ≈ 3.78, so a width of 20 gives (int)75.6 = 75 pixels.
        /// </summary>
        Millimeter,

        // Members the callers name beyond the ones above.
        AllCells,
        /// <summary>
        /// CreateColumn has no branch for AllCells or Filling, so columns built with them keep the
        /// grid's default width, as with None.
        /// </summary>
        Filling,

        /// <summary>
        /// The widths are left as the grid makes them: no column gets a size from its column info.
        /// </summary>
        None,

        /// <summary>
        /// The widths of the column info in pixels: the same sizing as <see cref="Pixel"/>.
        /// </summary>
        Normal = Pixel
    }

    public delegate void ShowPropertyFunc(object obj);

    /// <summary>
    /// Holds the item type, the object list, the report columns and the current config; SetData
    /// creates one when none has been assigned.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Report ReportData { get; set; }

    public bool AllowUserToResizeColumns
    {
        get => DataGridView.AllowUserToResizeColumns;
        set => DataGridView.AllowUserToResizeColumns = value;
    }

    public bool AllowUserToResizeRows
    {
        get => DataGridView.AllowUserToResizeRows;
        set => DataGridView.AllowUserToResizeRows = value;
    }

    public bool ShowToolStrip
    {
        get => _toolStrip.Visible;
        set => _toolStrip.Visible = value;
    }

    public DataGridViewEditMode EditMode
    {
        get => DataGridView.EditMode;
        set => DataGridView.EditMode = value;
    }

    public bool AllowUserToAddRows
    {
        get => DataGridView.AllowUserToAddRows;
        set => DataGridView.AllowUserToAddRows = value;
    }

    public bool RowHeadersVisible
    {
        get => DataGridView.RowHeadersVisible;
        set => DataGridView.RowHeadersVisible = value;
    }

    public int RowHeadersWidth
    {
        get => DataGridView.RowHeadersWidth;
        set => DataGridView.RowHeadersWidth = value;
    }

    public bool ShowHeaders
    {
        get => DataGridView.ColumnHeadersVisible;
        set => DataGridView.ColumnHeadersVisible = value;
    }

    /// <summary>
    /// Created in InitializeComponent; its click appends a new item through AddRow.
    /// </summary>
    public ToolStripButton AddItemButton { get; private set; }

    /// <summary>
    /// Whether the user may add items: the add button is enabled only while this is true, and the grid
    /// offers no new-row entry when it is false.
    /// </summary>
    public bool AllowUserToAddItems
    {
        get => AddItemButton.Enabled;
        set
        {
            AddItemButton.Enabled = value;
            // Turning the property back on leaves AllowUserToAddRows as it is, so the new-row
            // entry has to be re-enabled separately.
            if (!value)
            {
                DataGridView.AllowUserToAddRows = false;
            }
        }
    }

    public ToolStripButton RemoveItemButton { get; private set; }

    public ToolStripButton UpItemButton { get; private set; }

    public ToolStripButton DownItemButton { get; private set; }

    /// <summary>
    /// When false, a double-click toggles a bool cell instead of opening the property page.
    /// </summary>
    public bool ShowPropertyPage { get; set; } = true;

    /// <summary>
    /// Write-only: true draws the grid lines in ControlDark, false in ActiveCaptionText.
    /// </summary>
    public bool ShowLineGrid
    {
        set
        {
            if (value)
            {
                DataGridView.GridColor = SystemColors.ControlDark;
            }
            else
            {
                DataGridView.GridColor = SystemColors.ActiveCaptionText;
            }
        }
    }

    /// <summary>
    /// Resolved once at construction and passed as the owner whenever this control shows a dialog.
    /// </summary>
    private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
    public ColumnSizeTypeEnum ColumnSizeType { get; set; }

    public bool HasPropertiesBtn
    {
        get => _propItem.Visible;
        set => _propItem.Visible = value;
    }

    public bool ColumnHeadersVisible
    {
        get => DataGridView.ColumnHeadersVisible;
        set => DataGridView.ColumnHeadersVisible = value;
    }

    public Color BackgroundColor
    {
        get => DataGridView.BackgroundColor;
        set => DataGridView.BackgroundColor = value;
    }


    /// <summary>
    /// The handlers are kept in fields so that UnSubscribe and DeleteRow detach exactly the
    /// delegate instances that Subscribe attached.
    /// </summary>
    private readonly EventHandler _dataGridViewSelectionChanged;
    public AddItemFunc AddItem;
    /// <summary>
    /// When this is set the control does not remove the item from DataList itself.
    /// </summary>
    public RemoveItemFunc OnRemoveItem;
    public ConfirmRemoveItemFunc OnConfirmRemove;

    private readonly DataGridViewCellEventHandler _dataGridViewCellContentClicked;
    private readonly DataGridViewCellEventHandler _dataGridViewCellDoubleClick;
    private readonly DataGridViewCellEventHandler _dataGridViewCellEndEdit;
    private readonly DataGridViewDataErrorEventHandler _dataGridViewDataError;
    private readonly DataGridViewEditingControlShowingEventHandler _dataGridViewEditingControlShowing;
    private readonly KeyEventHandler _dataGridViewKeyUp;

    /// <summary>
    /// While true, the CellEndEdit handler returns at once, so rows filled or moved by code are not
    /// written back into objects.
    /// </summary>
    private bool _isDataGridModifying = false;
    /// <summary>
    /// While true, the SelectionChanged handler neither updates the toolbar nor raises
    /// SelectionChanged.
    /// </summary>
    private bool _isNotModifySelected = false;

    /// <summary>
    /// Replaces the default property dialog for both the properties button and a double-click.
    /// </summary>
    public ShowPropertyFunc ShowProperty;

    /// <summary>
    /// Stays zero until SetData measures the screen DPI, so Millimeter columns built before that
    /// get width 0.
    /// </summary>
    private double pixelInMillimeter;

    private ContextMenuStrip _rowMenuControl;

    /// <summary>
    /// Every button but Add starts disabled; UpdateToolStripBtns enables them once a cell becomes
    /// current.
    /// </summary>
    public DataGridObjects()
    {
        InitializeComponent();

        RemoveItemButton.Enabled = false;
        UpItemButton.Enabled = false;
        DownItemButton.Enabled = false;
        _propItem.Enabled = false;

        // The delegates must exist before Subscribe attaches them.
        _dataGridViewSelectionChanged = _dataGridView_SelectionChanged;
        _dataGridViewCellContentClicked = _dataGridView_CellContentClick;
        _dataGridViewCellDoubleClick = ShowPropertyOfSelectedObject;
        _dataGridViewCellEndEdit = _dataGridView_CellEndEdit;
        _dataGridViewDataError = _dataGridView_DataError;
        _dataGridViewEditingControlShowing = _dataGridView_EditingControlShowing;
        _dataGridViewKeyUp = _dataGridView_KeyUp;

        Subscribe();
    }

    public DataGridViewColumnSortMode SortMode { get; set; }

    public event EventHandler CollectionChanged;

    public event EventHandler SelectionChanged;

    public event EventHandler CellEdited;

    /// <summary>
    /// Called by the constructor and again at the end of UpdateColumns.
    /// </summary>
    private void Subscribe()
    {
        DataGridView.SelectionChanged += _dataGridViewSelectionChanged;
        DataGridView.CellContentClick += _dataGridViewCellContentClicked;
        DataGridView.CellDoubleClick += _dataGridViewCellDoubleClick;
        DataGridView.CellEndEdit += _dataGridViewCellEndEdit;
        DataGridView.DataError += _dataGridViewDataError;
        DataGridView.EditingControlShowing += _dataGridViewEditingControlShowing;
        DataGridView.KeyUp += _dataGridViewKeyUp;
    }

    /// <summary>
    /// Takes the grid as a parameter, though the only caller passes DataGridView.
    /// </summary>
    private void UnSubscribe([NotNull] DataGridViewer dataGridView)
    {
        dataGridView.SelectionChanged -= _dataGridViewSelectionChanged;
        dataGridView.CellContentClick -= _dataGridViewCellContentClicked;
        dataGridView.CellDoubleClick -= _dataGridViewCellDoubleClick;
        dataGridView.CellEndEdit -= _dataGridViewCellEndEdit;
        dataGridView.DataError -= _dataGridViewDataError;
        dataGridView.EditingControlShowing -= _dataGridViewEditingControlShowing;
        dataGridView.KeyUp -= _dataGridViewKeyUp;
    }

    /// <summary>
    /// Swaps the current object with the one above and keeps the same column current; with the
    /// cursor on row 3, SwapItems(2, 3) runs, rows 2 and 3 are redrawn from the list and the
    /// current cell moves to row 2. The selection flag is cleared just before the moved row is
    /// selected, so that final selection alone updates the toolbar and raises SelectionChanged.
    /// </summary>
    private void UpButtonClick(object sender, EventArgs arg)
    {
        _isDataGridModifying = true;
        _isNotModifySelected = true;
        if (DataGridView.CurrentCell.Value == null)
        {
            RemoveItemButton.Enabled = false;
        }

        var index = DataGridView.CurrentCell.RowIndex;
        var columnIndex = DataGridView.CurrentCell.ColumnIndex;

        // Row 0 has nothing above it, so nothing moves.
        if (index == 0)
        {
            _isNotModifySelected = false;
            return;
        }

        ResetAllSelectedCells();

        ReportData.SwapItems(index - 1, index);
        UpdateString(index - 1);
        UpdateString(index);
        DataGridView.CurrentCell = DataGridView[columnIndex, index - 1];
        _isNotModifySelected = false;
        DataGridView.Rows[index - 1].Selected = true;
        _isDataGridModifying = false;
    }

    /// <summary>
    /// Swaps the current object with the one below; it does not check for the last row and relies
    /// on UpdateToolStripBtns disabling the Down button from the last data row onward.
    /// </summary>
    private void DownButtonClick(object sender, EventArgs arg)
    {
        _isDataGridModifying = true;
        _isNotModifySelected = true;
        if (DataGridView.CurrentCell.Value == null)
        {
            RemoveItemButton.Enabled = false;
        }

        var index = DataGridView.CurrentCell.RowIndex;
        var columnIndex = DataGridView.CurrentCell.ColumnIndex;
        ResetAllSelectedCells();

        ReportData.SwapItems(index + 1, index);
        UpdateString(index);
        UpdateString(index + 1);
        DataGridView.CurrentCell = DataGridView[columnIndex, index + 1];
        _isNotModifySelected = false;
        DataGridView.Rows[index + 1].Selected = true;
        _isDataGridModifying = false;
    }


    /// <summary>
    /// The built-in context menu is shown only while it is attached to the grid; false detaches it.
    /// </summary>
    public bool ShowPopupMenu
    {
        get => DataGridView.ContextMenuStrip != null;
        set => DataGridView.ContextMenuStrip = value ? _contextMenuStrip : null;
    }

    public ContextMenuStrip ContextMenuControl => _contextMenuStrip;

    /// <summary>
    /// Applies the menu to every existing row; rows added later through AddObject pick it up there.
    /// </summary>
    public ContextMenuStrip RowMenuControl
    {
        get => _rowMenuControl;
        set
        {
            if (ReferenceEquals(_rowMenuControl, value))
            {
                return;
            }

            _rowMenuControl = value;
            foreach (var row in DataGridView.Rows.Cast<DataGridViewRow>())
            {
                row.ContextMenuStrip = _rowMenuControl;
            }
        }
    }

    public bool MultiSelect
    {
        get => DataGridView.MultiSelect;
        set => DataGridView.MultiSelect = value;
    }

    public DataGridViewSelectionMode SelectionMode
    {
        get => DataGridView.SelectionMode;
        set => DataGridView.SelectionMode = value;
    }

    /// <summary>
    /// Opens the property page for the current row's object, then redraws that row and refreshes
    /// every IRefreshable object, since editing one object may change others. Only objects whose
    /// exact type equals the item type qualify, so instances of subclasses are skipped here, unlike
    /// on double-click.
    /// </summary>
    private void PropButtonClick(object sender, EventArgs args)
    {
        if (DataGridView.CurrentCell?.Value == null)
        {
            return;
        }

        var index = DataGridView.CurrentCell.RowIndex;

        if (index < 0)
        {
            return;
        }

        // A row at or past the list's end, such as the grid's new row, has no object.
        if (ReportData.DataList.Count < index + 1)
        {
            return;
        }

        if (ReportData.DataList[index] == null)
        {
            return;
        }

        if (ReportData.DataList[index].GetType() != ReportData.TypeOfItems)
        {
            return;
        }

        if (ShowProperty == null)
        {

            UppForm form = new();

            form.SelectObject(ReportData.DataList[index]);
            form.ShowDialogOnOwner(_dialogStack);
        }
        else
        {
            ShowProperty(ReportData.DataList[index]);
        }

        UpdateString(index);

        UpdateRefreshableObjects();
    }

    /// <summary>
    /// Appends the new object to the report's list and draws a grid row for it through AddObject,
    /// then updates the toolbar and raises CollectionChanged; a null object ends the call with no
    /// event.
    /// </summary>
    private void AddRow(object sender, EventArgs args)
    {
        _isDataGridModifying = true;
        object obj = null;
        if (AddItem == null)
        {
            obj = Activator.CreateInstance(ReportData.TypeOfItems);
        }
        else
        {
            obj = AddItem();
        }

        if (obj == null)
        {
            _isDataGridModifying = false;
            return;
        }

        ReportData.AddObject(obj);
        AddObject(obj);
        UpdateToolStripBtns();
        _isDataGridModifying = false;
        CollectionChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Returns each row that holds a selected cell once, highest index first; cells in rows 2, 5
    /// and 2 give [5, 2]. Deleting in this order keeps the indexes still to be handled valid,
    /// because removing row 5 does not shift row 2.
    /// </summary>
    private int[] GetSelectedRowsReversed()
    {
        var rowsSortedList = new SortedList<int, int>();

        foreach (DataGridViewCell dataGridViewCell in DataGridView.SelectedCells)
        {
            int position = dataGridViewCell.RowIndex;
            if (!rowsSortedList.ContainsKey(position))
            {
                rowsSortedList.Add(position, 0);
            }
        }

        int[] reversedArr = new int[rowsSortedList.Count];
        int count = rowsSortedList.Count - 1;

        foreach (var key in rowsSortedList.Keys)
        {
            reversedArr[count--] = key;
        }

        return reversedArr;
    }

    /// <summary>
    /// Deletes every row with a selected cell, bottom first, removing the object and the grid row
    /// at the same index, then raises CollectionChanged once.
    /// </summary>
    private void DeleteRow(object sender, EventArgs args)
    {
        if (OnConfirmRemove != null)
        {
            if (!OnConfirmRemove())
            {
                return;
            }
        }

        var arr = GetSelectedRowsReversed();

        _isDataGridModifying = true;
        {
            if (DataGridView.SelectedCells.Count == 0)
            {
                _isDataGridModifying = false;
                return;
            }

            // Detached while rows are removed so that each removal does not rerun the toolbar
            // update or raise SelectionChanged; it is attached again after the loop.
            DataGridView.SelectionChanged -= _dataGridViewSelectionChanged;
            for (var i = 0; i < arr.Length; i++)
            {
                var index = arr[i];
                // An index past the list is the grid's new row, which has no object and is not
                // removed.
                if (index >= ReportData.DataList.Count)
                {
                    continue;
                }

                if (OnRemoveItem != null)
                {
                    OnRemoveItem(ReportData.DataList[index]);
                }
                else
                {
                    ReportData.DataList.RemoveAt(index);
                }

                DataGridView.Rows.RemoveAt(index);
            }

            UpdateToolStripBtns();
        }
        _isDataGridModifying = false;
        DataGridView.SelectionChanged += _dataGridViewSelectionChanged;

        CollectionChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Inserts a new object before the row of the first entry in SelectedCells, or at position 0
    /// when the grid is empty or nothing is selected, and fills the inserted grid row from the
    /// object.
    /// </summary>
    private void InsertRow(object sender, EventArgs args)
    {

        _isDataGridModifying = true;
        object obj;
        if (AddItem == null)
        {
            obj = Activator.CreateInstance(ReportData.TypeOfItems);
        }
        else
        {
            obj = AddItem();
        }
        if (obj == null)
        {
            _isDataGridModifying = false;
            return;
        }

        int index;

        if (DataGridView.Rows.Count == 0 || DataGridView.SelectedCells.Count == 0)
        {
            index = 0;
        }
        else
        {
            index = DataGridView.SelectedCells[0].RowIndex;
        }


        ReportData.DataList.Insert(index, obj);


        DataGridViewRow row = new();

        DataGridView.Rows.Insert(index, row);
        UpdateString(index, obj);
        _isDataGridModifying = false;
        CollectionChanged?.Invoke(this, EventArgs.Empty);
    }


    /// <summary>
    /// Clears columns and report, measures the horizontal DPI, initializes the report with the type
    /// and list, builds the report columns from the config and then the grid columns, fills the
    /// rows and refreshes IRefreshable objects. The DPI must be measured before columns are built
    /// because Millimeter widths use it.
    /// </summary>
    public void SetData(Type typeOfItems, IList list)
    {
        ClearControl();
        var graphics = CreateGraphics();
        pixelInMillimeter = graphics.DpiX / 25.4;

        ReportData ??= new Report();


        ReportData.Initialize(typeOfItems, list);

        CreateConfigs();

        foreach (var column in ReportData.ColumnList)
        {
            CreateColumn(column);
        }

        FillGrid();
        UpdateRefreshableObjects();
    }

    /// <summary>
    /// Without a config path the settings menu item is hidden. Report columns are rebuilt from the
    /// ReportConfigColumn children of the current config, so the config's order sets the column
    /// order the grid follows.
    /// </summary>
    private void CreateConfigs()
    {
        if (string.IsNullOrEmpty(ConfigPath))
        {
            toolStripMenuItemShowConfig.Visible = false;
        }

        List<ReportColumn> list = new();
        foreach (var conf in ReportData.CurrentConfig.Children.OfType<ReportConfigColumn>())
        {
            list.Add(Report.CreateColumn(conf.ColumnInfo));
        }

        ReportData.ColumnList = list;
    }

    /// <summary>
    /// Rebuilds grid columns and rows from the current ColumnList with the handlers detached, so
    /// clearing and refilling the grid does not write cell values back into objects.
    /// </summary>
    public void UpdateColumns()
    {
        UnSubscribe(DataGridView);

        DataGridView.Rows.Clear();
        DataGridView.Columns.Clear();
        foreach (var column in ReportData.ColumnList)
        {
            CreateColumn(column);
        }

        FillGrid();
        UpdateRefreshableObjects();

        Subscribe();
    }

    public void ClearSelection()
    {
        DataGridView.ClearSelection();
    }

    /// <summary>
    /// Picks the column type from the property type: enums and bool get a combo box, CwColor a flat
    /// button that opens a color picker, double a DoubleColumn and everything else a text box, with
    /// int text columns typed as int so sorting compares them as numbers. The header is the
    /// localized Text, or the Name when that is empty. Report columns without column info get a
    /// plain text column.
    /// </summary>
    private void CreateColumn(ReportColumn column)
    {
        DataGridViewColumn columnView = null;

        if (column.ColumnInfo != null)
        {
            var type = column.ColumnInfo.ColumnType;
            if (type.IsEnum)
            {
                columnView = CreateComboBoxEnum(type);
            }
            else if (type == typeof(bool))
            {
                columnView = CreateComboBoxBool();
            }
            else if (type == typeof(CwColor))
            {
                columnView = CreateButtonColor(type);
            }

            if (columnView == null)
            {
                columnView = new DataGridViewTextBoxColumn();

            }

            // A double column replaces the text box column chosen above; enum, bool and color
            // columns never reach this case.
            if (column.ColumnInfo.ColumnType == typeof(double))
            {
                columnView = new DoubleColumn();
            }
            else if (column.ColumnInfo.ColumnType == typeof(int))
            {
                columnView.ValueType = type;
            }

            string headerText = string.Empty;
            if (column.ColumnInfo.Text != null)
            {
                headerText = LocalizationManager.Localize(column.ColumnInfo.Text);
            }

            string headerName = string.Empty;
            if (column.ColumnInfo.Name != null)
            {
                headerName = column.ColumnInfo.Name;
            }


            if (string.IsNullOrEmpty(headerText))
            {
                columnView.HeaderText = headerName;
            }
            else
            {
                columnView.HeaderText = headerText;
            }

            if (ColumnSizeType == ColumnSizeTypeEnum.AutoSize)
            {
                columnView.FillWeight = column.ColumnInfo.Width;
                columnView.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            else if (ColumnSizeType == ColumnSizeTypeEnum.Pixel)
            {
                columnView.Width = column.ColumnInfo.Width;
            }
            else if (ColumnSizeType == ColumnSizeTypeEnum.Millimeter)
            {
                columnView.Width = (int)(pixelInMillimeter * column.ColumnInfo.Width);
            }

            columnView.SortMode = SortMode;
            columnView.ReadOnly = column.ColumnInfo.ReadOnly;

            // One word-wrapped column switches the whole grid to sizing rows by all their cells.
            if (column.ColumnInfo.WordWrap)
            {
                columnView.DefaultCellStyle.WrapMode =
                    DataGridViewTriState.True;
                DataGridView.AutoSizeRowsMode =
                    DataGridViewAutoSizeRowsMode.AllCells;
            }
        }
        else
        {
            columnView = new DataGridViewTextBoxColumn();
        }

        // The column is hidden only when the current application is not allowed and the platform
        // does match; in every other case it stays visible.
        if (column.ColumnInfo != null)
        {
            if (!IsCorrectApplication(column.ColumnInfo))
            {
                if (IsCorrectPlatform(column.ColumnInfo))
                {
                    columnView.Visible = false;
                }
            }
        }

        DataGridView.Columns.Add(columnView);
    }

    /// <summary>
    /// True when all bits of the current platform value are also set in the column's platform
    /// flags; a column with bits 011 matches a current value of 010 but not 100.
    /// </summary>
    private bool IsCorrectPlatform(ColumnInfo columnInfo)
    {
        return (columnInfo.CadPlatform & CwPlatform.CadPlatform) == CwPlatform.CadPlatform;
    }

    /// <summary>
    /// A null Application list allows every application, otherwise the current one must be listed;
    /// a listing in ExceptApplication rejects it in either case.
    /// </summary>
    private bool IsCorrectApplication(ColumnInfo info)
    {
        if (info.Application != null)
        {
            bool res = false;

            foreach (var type in info.Application)
            {
                if (type == ApplicationInformation.ApplicationType)
                {
                    res = true;
                    break;
                }
            }

            if (!res)
            {
                return false;
            }
        }

        if (info.ExceptApplication != null)
        {
            foreach (var type in info.ExceptApplication)
            {
                if (type == ApplicationInformation.ApplicationType)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// The button column only marks the column; CellContentClick opens a color picker for any
    /// button column.
    /// </summary>
    private DataGridViewColumn CreateButtonColor(Type type)
    {
        DataGridViewButtonColumn col = new DataGridViewButtonColumn
        {
            FlatStyle = FlatStyle.Flat
        };
        return col;
    }

    /// <summary>
    /// A click on a button cell opens a color dialog seeded with the cell's back color. On OK the
    /// new color is written into the cell and passed through the end-edit handler to the object,
    /// and the current cell is cleared.
    /// </summary>
    private void _dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        if (DataGridView.Columns[e.ColumnIndex] is not DataGridViewButtonColumn)
        {
            return;
        }

        // A negative row index is the header row.
        if (e.RowIndex < 0)
        {
            return;
        }

        ColorDialog dialog = new ColorDialog();
        dialog.Color = DataGridView
            .Rows[e.RowIndex]
            .Cells[e.ColumnIndex]
            .Style.BackColor;
        if (dialog.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
        {
            SetCellColor(DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex], new CwColor(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B));
            _dataGridView_CellEndEdit(sender, e);
            DataGridView.CurrentCell = null;
        }
    }

    /// <summary>
    /// Back and fore color are set to the same color, so the cell shows a solid swatch; the cell
    /// value holds the color as text, which the end-edit handler hands to SetValueToObject.
    /// </summary>
    private void SetCellColor(DataGridViewCell cell, CwColor color)
    {
        DataGridViewCellStyle style = new DataGridViewCellStyle(cell.Style)
        {
            BackColor = Color.FromArgb(color.A, color.R, color.G, color.B),
            ForeColor = Color.FromArgb(color.A, color.R, color.G, color.B),
        };

        cell.Style = style;
        cell.Value = Converter.ToString(color);
    }

    /// <summary>
    /// Rows come from DataList in order, keeping grid row i on DataList[i].
    /// </summary>
    private void FillGrid()
    {
        DataGridView.Rows.Clear();

        foreach (var obj in ReportData.DataList)
        {
            AddObject(obj);
        }
    }

    /// <summary>
    /// Adds a grid row only, not an object to the report; for a null object the row stays empty. An
    /// object implementing IRecordColor sets the text color of the whole row. Color columns read
    /// the raw property and leave the cell blank when it is null; other cells take the report's row
    /// data.
    /// </summary>
    public void AddObject(object obj)
    {
        var row = DataGridView.Rows[DataGridView.Rows.Add()];
        row.ContextMenuStrip = RowMenuControl;

        if (obj == null)
        {
            return;
        }

        var data = ReportData.GetObjectData(obj);

        if (obj is IRecordColor ic)
        {
            row.DefaultCellStyle.ForeColor = Color.FromArgb(ic.RecordColor.A, ic.RecordColor.R, ic.RecordColor.G, ic.RecordColor.B);
        }

        for (var i = 0; i < data.Length; i++)
        {
            var cell = row.Cells[i];
            var reportColumn = ReportData.ColumnList[i];
            if (reportColumn.IsColor)
            {
                var objectPropertyValue = ReportData.GetObjectPropertyValue(i, obj);
                if (objectPropertyValue != null)
                {
                    var color = (CwColor)objectPropertyValue;
                    SetCellColor(cell, color);
                }
            }
            else
            {
                cell.Value = data[i];
            }
        }
    }

    /// <summary>
    /// The double-click handler. EndEdit commits a pending cell edit before the dialog opens, so
    /// the dialog sees the latest value; afterwards the row and all IRefreshable objects are
    /// redrawn.
    /// </summary>
    private void ShowPropertyOfSelectedObject(object sender, EventArgs e)
    {
        if (!ShowPropertyPage)
        {
            ChangeValueOfBool();
            return;
        }

        if (DataGridView.CurrentCell == null)
        {
            return;
        }

        DataGridView.EndEdit();
        var index = DataGridView.CurrentCell.RowIndex;

        if (index < 0)
        {
            return;
        }

        if (ReportData.DataList.Count < index + 1)
        {
            return;
        }

        if (ReportData.DataList[index] == null)
        {
            return;
        }

        if (ShowProperty == null)
        {

            UppForm form = new();
            form.SelectObject(ReportData.DataList[index]);
            form.ShowDialogOnOwner(_dialogStack);
        }
        else
        {
            ShowProperty(ReportData.DataList[index]);
        }

        UpdateString(index);
        UpdateRefreshableObjects();
    }


    /// <summary>
    /// Flips a bool property in place of the property page: the current value is read as bool,
    /// negated and written back as the localized Yes or No text, the same strings the bool combo
    /// box offers. Non-bool columns and rows without an object are ignored.
    /// </summary>
    private void ChangeValueOfBool()
    {
        if (DataGridView.CurrentCell == null)
        {
            return;
        }

        var columnIndex = DataGridView.CurrentCell.ColumnIndex;
        var column = ReportData.ColumnList[columnIndex];
        if (!column.IsBool)
        {
            return;
        }

        var index = DataGridView.CurrentCell.RowIndex;

        if (ReportData.DataList.Count < index + 1 || index < 0)
        {
            return;
        }

        var obj = ReportData.DataList[index];
        if (obj == null)
        {
            return;
        }

        var valueStr = (bool)ReportData.GetObjectPropertyValue(columnIndex, obj);

        valueStr = !valueStr;

        var valueStrConverted = valueStr ? Yes : No;
        ReportData.SetValueToObject(columnIndex, obj, valueStrConverted);
        UpdateString(index, obj);
    }


    /// <summary>
    /// The running index pairs each list object with its grid row so only refreshed rows are
    /// redrawn.
    /// </summary>
    private void UpdateRefreshableObjects()
    {
        if (ReportData.DataList == null)
        {
            return;
        }

        var index = 0;
        foreach (var obj in ReportData.DataList)
        {
            if (obj is IRefreshable)
            {
                (obj as IRefreshable).Refresh();
                UpdateString(index, obj);
            }

            index++;
        }
    }

    /// <summary>
    /// An object not in the list gives IndexOf -1, which the index overload ignores.
    /// </summary>
    public void UpdateString(object obj)
    {
        UpdateString(ReportData.DataList.IndexOf(obj));
    }

    /// <summary>
    /// Shows the object's current property values in its row; an object not in the grid is ignored.
    /// </summary>
    public void UpdateRowRepresentation(object obj)
    {
        UpdateString(obj);
    }

    /// <summary>
    /// Refreshes the rows of the given objects; objects not in the grid are ignored.
    /// </summary>
    public void UpdateRowsRepresentation(IEnumerable<object> objs)
    {
        foreach (var obj in objs)
        {
            UpdateString(obj);
        }
    }

    /// <summary>
    /// The objects of every row that has a selected cell, in row order, each once; the new row past
    /// the data has no object and is left out.
    /// </summary>
    public List<object> GetSelectedObjects()
    {
        // The sorted set drops the duplicate rows of several selected cells in one row and keeps
        // them in ascending order.
        var rowIndexes = new SortedSet<int>();
        foreach (DataGridViewCell cell in DataGridView.SelectedCells)
        {
            rowIndexes.Add(cell.RowIndex);
        }

        var result = new List<object>();
        foreach (var index in rowIndexes)
        {
            if (index >= 0 && index < ReportData.DataList.Count)
            {
                result.Add(ReportData.DataList[index]);
            }
        }

        return result;
    }

    /// <summary>
    /// Ignores indexes outside the list, such as -1 or the grid's new row.
    /// </summary>
    private void UpdateString(int index)
    {
        if (index < 0 || index >= ReportData.DataList.Count)
        {
            return;
        }

        UpdateString(index, ReportData.DataList[index]);
    }

    /// <summary>
    /// Does no bounds check, so callers must pass a row that exists in the grid. A null color is
    /// drawn as CwColor.None; other cells take the report's property value for the column at the
    /// same position.
    /// </summary>
    private void UpdateString(int index, object obj)
    {
        var row = DataGridView.Rows[index];

        for (var i = 0; i < row.Cells.Count; ++i)
        {
            if (ReportData.ColumnList[i].IsColor)
            {
                var objectV = ReportData.GetObjectPropertyValue(i, obj) ?? CwColor.None;

                var cwColor = (CwColor)objectV;
                SetCellColor(row.Cells[i], cwColor);
            }
            else
            {
                var column = DataGridView.Columns[i];
                var columnIndex = column.Index;

                var data = ReportData.GetObjectProperty(columnIndex, obj);
                row.Cells[i].Value = data;
            }
        }
    }

    /// <summary>
    /// Clearing the columns also empties the grid's rows.
    /// </summary>
    public void ClearControl()
    {
        DataGridView.Columns.Clear();
        ReportData?.Clear();
    }


    private void _dataGridView_SelectionChanged(object sender, EventArgs e)
    {
        if (_isNotModifySelected)
        {
            return;
        }

        UpdateToolStripBtns();
        SelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets each toolbar button from the current cell. With 5 objects and the cursor on row 4, Up
    /// stays enabled and Down is disabled; on row 5, the new row, both are. An empty cell disables
    /// Remove and Properties, and a selection spanning more than one row disables Properties, Up
    /// and Down but leaves Remove on.
    /// </summary>
    private void UpdateToolStripBtns()
    {
        if (DataGridView.CurrentCell == null)
        {
            RemoveItemButton.Enabled = false;
            UpItemButton.Enabled = false;
            DownItemButton.Enabled = false;
            _propItem.Enabled = false;
            return;
        }

        RemoveItemButton.Enabled = true;
        UpItemButton.Enabled = true;
        DownItemButton.Enabled = true;
        _propItem.Enabled = true;

        if (DataGridView.CurrentCell.Value == null)
        {
            RemoveItemButton.Enabled = false;
            _propItem.Enabled = false;
        }

        var index = DataGridView.CurrentCell.RowIndex;
        if (index == 0)
        {
            UpItemButton.Enabled = false;
        }

        if (index >= ReportData.DataList.Count - 1)
        {
            DownItemButton.Enabled = false;
        }

        if (index >= ReportData.DataList.Count)
        {
            UpItemButton.Enabled = false;
        }

        var count = GetSelectedRowsReversed().Length;
        if (count > 1)
        {
            _propItem.Enabled = false;
            UpItemButton.Enabled = false;
            DownItemButton.Enabled = false;
        }
    }

    /// <summary>
    /// The getter returns the current row's object, or null for no current cell or the new row. The
    /// setter marks the first cell of the object's row as selected without moving the current cell
    /// or clearing other selections, and ignores null or objects not in the list.
    /// </summary>
    public object SelectedObject
    {
        get
        {
            if (DataGridView.CurrentCell == null)
            {
                return null;
            }

            var index = DataGridView.CurrentCell.RowIndex;
            if (index >= ReportData.DataList.Count)
            {
                return null;
            }

            return ReportData.DataList[index];
        }

        set
        {
            if (value == null)
            {
                return;
            }

            var index = ReportData.DataList.IndexOf(value);
            if (index < 0)
            {
                return;
            }

            if (index > ReportData.DataList.Count - 1)
            {
                return;
            }

            var cell = DataGridView[0, index];
            cell.Selected = true;
        }
    }
    public DataGridViewCellStyle DefaultCellStyle { 
        get => DataGridView.DefaultCellStyle;
        set => DataGridView.DefaultCellStyle = value;
    }

    /// <summary>
    /// Writes an edited cell back to its object. An edit in the new row past the list creates and
    /// appends a new object, unless the cell was left empty. A null value is passed as an empty
    /// string, and exceptions from SetValueToObject are swallowed; the row is then redrawn from the
    /// object, so a rejected value is replaced by what the object actually holds.
    /// </summary>
    private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
        if (_isDataGridModifying)
        {
            return;
        }

        object obj;

        var row = e.RowIndex;
        var col = e.ColumnIndex;

        if (row > ReportData.DataList.Count - 1)
        {
            if (DataGridView.Rows[row].Cells[col].Value == null)
            {
                return;
            }

            obj = Activator.CreateInstance(ReportData.TypeOfItems);
            ReportData.DataList.Add(obj);
        }
        else
        {
            obj = ReportData.DataList[e.RowIndex];
        }

        var cell = DataGridView.Rows[row].Cells[col];
        var value = cell.Value;
        try
        {
            if (value == null)
            {
                value = string.Empty;
            }

            ReportData.SetValueToObject(col, obj, value);
        }
        catch (Exception)
        {
        }

        UpdateString(e.RowIndex, obj);
        CollectionChanged?.Invoke(this, EventArgs.Empty);

        CellEdited?.Invoke(this, EventArgs.Empty);

    }

    /// <summary>
    /// Keeps the grid from throwing on a value it cannot parse or format. Enum and bool columns
    /// fail silently; any other column shows a localized message and cancels the edit, restoring
    /// the old value.
    /// </summary>
    private void _dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        e.ThrowException = false;
        if (ReportData.ColumnList[e.ColumnIndex].ColumnInfo.ColumnType.IsEnum)
        {
            return;
        }

        if (ReportData.ColumnList[e.ColumnIndex].ColumnInfo.ColumnType == typeof(bool))
        {
            return;
        }


        CwPlatform.ResolveNotNull<IMessageBox>().Show(StudioKitLocalizationDictionary.ЯчейкаНеМожетПринятьДанноеЗначение.GetLocalizedString());
        ((DataGridView)sender).CancelEdit();
    }

    /// <summary>
    /// Registers a converter for the enum type and fills the list with the titles of its values, so
    /// the cells hold titles rather than raw enum values.
    /// </summary>
    private DataGridViewComboBoxColumn CreateComboBoxEnum(Type comboBoxType)
    {
        var comboBoxColumn = new DataGridViewComboBoxColumn();
        if (!comboBoxType.IsEnum)
        {
            throw new ArgumentException();
        }

        EnumTypeConverter.AddConverterToType(comboBoxType);

        foreach (var item in EnumManager.GetEnumManager(comboBoxType).Values)
        {
            comboBoxColumn.Items.Add(item.Title);
        }

        return comboBoxColumn;
    }

    private DataGridViewComboBoxColumn CreateComboBoxBool()
    {
        var comboBoxColumn = new DataGridViewComboBoxColumn();
        comboBoxColumn.Items.Add(Yes);
        comboBoxColumn.Items.Add(No);

        return comboBoxColumn;
    }

    /// <summary>
    /// The grid reuses its combo box editing control, so the handler is removed before it is added
    /// again to keep exactly one subscription.
    /// </summary>
    private void _dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        if (e.Control is ComboBox cb)
        {
            cb.SelectedIndexChanged -= new EventHandler(cb_SelectedIndexChanged);
            cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
        }
    }

    /// <summary>
    /// Writes a combo box choice to the object as soon as it is picked rather than waiting for the
    /// edit to end; the target cell is the first entry in SelectedCells. A pick in the new row
    /// creates and appends an object, as the end-edit handler does.
    /// </summary>
    private void cb_SelectedIndexChanged(object sender, EventArgs e)
    {
        var cb = sender as ComboBox;
        var val = cb?.SelectedItem;
        if (val == null)
        {
            return;
        }

        var row = DataGridView.SelectedCells[0].RowIndex;
        var col = DataGridView.SelectedCells[0].ColumnIndex;

        object obj = null;
        if (row > ReportData.DataList.Count - 1)
        {
            obj = Activator.CreateInstance(ReportData.TypeOfItems);
            ReportData.DataList.Add(obj);
        }
        else
        {
            obj = ReportData.DataList[row];
        }

        ReportData.SetValueToObject(col, obj, val);
        UpdateString(row, obj);

        var value = val;
        DataGridView.Rows[row].Cells[col].Value = value;
        CollectionChanged?.Invoke(this, EventArgs.Empty);
    }


    private void _pasteFromClipBoardToolStripMenuItem_Click(object sender, EventArgs e)
    {
        PasteFromClipboard();
    }

    /// <summary>
    /// Splitting on both characters with empty entries removed turns "\r\n" into one break and
    /// drops blank lines.
    /// </summary>
    private static readonly char[] _rows = { '\r', '\n' };
    private static readonly char[] _columns = { '\t' };

    /// <summary>
    /// Pastes tab-separated text starting at the first selected cell. Each line fills one row,
    /// adding an object and a grid row past the list's end, and values past the last column are
    /// dropped. With two columns, "1\t2\r\n3\t4" pasted at row 0, column 1 sets row 0 column 1 to
    /// "1" and row 1 column 1 to "3". Without Unicode text GetData returns null and Split throws;
    /// this and other failures are written to the trace, and CollectionChanged is raised in every
    /// case.
    /// </summary>
    private void PasteFromClipboard()
    {
        try
        {
            var dataObj = Clipboard.GetDataObject();
            if (dataObj != null)
            {
                var strFromClipboard = (string)dataObj.GetData(System.Windows.Forms.DataFormats.UnicodeText);

                var rows = strFromClipboard.Split(_rows, StringSplitOptions.RemoveEmptyEntries);

                var rowIndex = 0;
                var columnIndex = 0;

                if (DataGridView.SelectedCells.Count > 0)
                {
                    rowIndex = DataGridView.SelectedCells[0].RowIndex;
                    columnIndex = DataGridView.SelectedCells[0].ColumnIndex;
                }

                for (var i = 0; i < rows.Length; i++, rowIndex++)
                {
                    var columns = rows[i].Split(_columns);

                    _isDataGridModifying = true;

                    if (rowIndex >= ReportData.DataList.Count)
                    {
                        var obj = Activator.CreateInstance(ReportData.TypeOfItems);
                        ReportData.DataList.Insert(rowIndex, obj);


                        DataGridViewRow row = new DataGridViewRow();
                        DataGridView.Rows.Add(row);
                    }

                    for (var j = 0; j < columns.Length; j++)

                    {
                        var currentColumnIndex = columnIndex + j;
                        if (currentColumnIndex >= ReportData.ColumnList.Count)
                        {
                            break;
                        }

                        ReportData.SetValueToObject(currentColumnIndex, ReportData.DataList[rowIndex], columns[j]);
                    }

                    UpdateString(rowIndex);
                    _isDataGridModifying = false;
                }
            }
        }
        catch (Exception ex)
        {
            _isDataGridModifying = false;
            Trace.WriteLine(ex.ToString());
        }

        CollectionChanged?.Invoke(this, EventArgs.Empty);
    }

    private void _copyToClipBoardToolStripMenuItem_Click(object sender, EventArgs e)
    {
        CopyToClipboard();
    }

    /// <summary>
    /// Takes the grid's own clipboard content for the selected cells and puts its Unicode text on
    /// the clipboard.
    /// </summary>
    private void CopyToClipboard()
    {
        try
        {
            var dataObj = DataGridView.GetClipboardContent();
            if (dataObj != null)
            {
                var str = (string)dataObj.GetData(System.Windows.Forms.DataFormats.UnicodeText);
                Clipboard.SetText(str);
            }
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex.ToString());
        }
    }

    private void ResetAllSelectedCells()
    {
        foreach (DataGridViewCell cell in DataGridView.SelectedCells)
        {
            cell.Selected = false;
        }
    }

    /// <summary>
    /// Localized on every read; the bool combo box and ChangeValueOfBool use these same strings.
    /// </summary>
    private string Yes => LocalizationManager.Localize(PlatformLocalizationDictionary.Да);

    private string No => LocalizationManager.Localize(PlatformLocalizationDictionary.Нет);

    /// <summary>
    /// Created in InitializeComponent; the public pass-through properties above read and write it.
    /// </summary>
    public DataGridViewer DataGridView { get; private set; }

    /// <summary>
    /// Shift+Insert and Ctrl+V paste, Ctrl+Insert and Ctrl+C copy; a comparison with Modifiers
    /// needs exactly that one modifier held.
    /// </summary>
    private void _dataGridView_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.Modifiers == Keys.Shift)
        {
            if (e.KeyCode == Keys.Insert)
            {
                PasteFromClipboard();
            }
        }
        else if (e.Modifiers == Keys.Control)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:
                case Keys.C:
                    CopyToClipboard();
                    break;
                case Keys.V:
                    PasteFromClipboard();
                    break;
            }
        }
    }

    /// <summary>
    /// Appends a command as an image button whose click exceptions are logged rather than thrown,
    /// or a separator; other command types add nothing. Items go after the five built-in buttons.
    /// </summary>
    public void AddButton([NotNull] ContextMenuCommandItem item)
    {
        switch (item.CommandType)
        {
            case ContextMenuCommandItemType.Command:
            {
                var button = new ToolStripButton
                {
                    ToolTipText = item.ToolTip,
                    Image = CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(item.Image).BitmapSourceToBitmap(),
                    AccessibleName = item.AutomationId
                };


                button.Click += delegate
                {
                    try
                    {
                        item.ClickDelegate(MenuItemClickEventArgs.Empty);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex);
                    }
                };
                _toolStrip.Items.Add(button);

                break;
            }
            case ContextMenuCommandItemType.Separator:
                _toolStrip.Items.Add(new ToolStripSeparator());
                break;
        }
    }

    public void AddButton(ToolStripItem item)
    {
        _toolStrip.Items.Add(item);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ToolStrip ToolStrip => _toolStrip;



    /// <summary>
    /// Opens the column settings dialog. On OK the new config replaces the current one, the report
    /// columns are rebuilt from it as in CreateConfigs, the grid is rebuilt and the configs are
    /// saved to ConfigPath. ConfigChanged is raised even when the dialog is cancelled.
    /// </summary>
    private void toolStripMenuItemShowConfig_Click(object sender, EventArgs e)
    {
        using (var f = new DataGridConfigForm())
        {
            f.Initialize(this);
            if (f.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
            {
                ReportData.CurrentConfig = f.currentConfig;
                List<ReportColumn> list = new();
                foreach (var conf in ReportData.CurrentConfig.Children.OfType<ReportConfigColumn>())
                {
                    list.Add(Report.CreateColumn(conf.ColumnInfo));
                }

                ReportData.ColumnList = list;
                UpdateColumns();
                ReportData.SerializeConfigs(ConfigPath);
            }
        }
        OnConfigChanged();
    }

    /// <summary>
    /// Read when SetData builds the configs; empty or null hides the settings menu item.
    /// </summary>
    public string ConfigPath { private get; set; }

    public event EventHandler ConfigChanged;

    private void OnConfigChanged()
    {
        ConfigChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Columns typed int or double are compared as parsed numbers, so "9" sorts before "10"; when
    /// either value fails to parse, the comparison falls back to ordinal text, where "10" sorts
    /// before "9". Handled is set so the grid skips its own comparison.
    /// </summary>
    private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
    {
        if (e.Column.ValueType == typeof(int) || e.Column.ValueType == typeof(double))
        {
            try
            {
                var v1 = DoubleParser.Parse(e.CellValue1.ToString());
                var v2 = DoubleParser.Parse(e.CellValue2.ToString());

                e.SortResult = v1.CompareTo(v2);
            }
            catch
            {
                e.SortResult = string.CompareOrdinal(e.CellValue1?.ToString(), e.CellValue2?.ToString());
            }
        }
        else
        {
            e.SortResult = string.CompareOrdinal(e.CellValue1?.ToString(), e.CellValue2?.ToString());
        }
        e.Handled = true;
    }

    /// <summary>
    /// Owns the context menu, so disposing the control disposes the menu too.
    /// </summary>
    private IContainer components;
    private ToolStrip _toolStrip;
    private ToolStripButton _propItem;
    private ContextMenuStrip _contextMenuStrip;
    private ToolStripMenuItem _addToolStripMenuItem;
    private ToolStripMenuItem _deleteToolStripMenuItem;
    private ToolStripMenuItem _insertToolStripMenuItem;
    private ToolStripMenuItem _pastFromClipBoardToolStripMenuItem;
    private ToolStripMenuItem _copyToClipBoardToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem toolStripMenuItemShowConfig;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar, the context menu and the grid. The Add and Delete menu items share
    /// handlers with the toolbar buttons, Insert exists only in the menu, and the grid starts with
    /// the context menu attached and user row deletion off.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(DataGridObjects));
        var headerCellStyle = new DataGridViewCellStyle();
        var cellStyle = new DataGridViewCellStyle();
        _toolStrip = new ToolStrip();
        AddItemButton = new ToolStripButton();
        RemoveItemButton = new ToolStripButton();
        UpItemButton = new ToolStripButton();
        DownItemButton = new ToolStripButton();
        _propItem = new ToolStripButton();
        _contextMenuStrip = new ContextMenuStrip(components);
        _addToolStripMenuItem = new ToolStripMenuItem();
        _deleteToolStripMenuItem = new ToolStripMenuItem();
        _insertToolStripMenuItem = new ToolStripMenuItem();
        _copyToClipBoardToolStripMenuItem = new ToolStripMenuItem();
        _pastFromClipBoardToolStripMenuItem = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        toolStripMenuItemShowConfig = new ToolStripMenuItem();
        DataGridView = new DataGridViewer();
        _toolStrip.SuspendLayout();
        _contextMenuStrip.SuspendLayout();
        ((ISupportInitialize)DataGridView).BeginInit();
        SuspendLayout();

        _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        _toolStrip.Items.AddRange(new ToolStripItem[] { AddItemButton, RemoveItemButton, UpItemButton, DownItemButton, _propItem });
        _toolStrip.Location = new Point(0, 0);
        _toolStrip.Name = "_toolStrip";
        _toolStrip.Size = new Size(200, 25);
        _toolStrip.TabIndex = 0;
        _toolStrip.Text = "toolStrip1";

        AddItemButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        AddItemButton.Image = Resources.Add;
        AddItemButton.Name = "_addItem";
        AddItemButton.Size = new Size(23, 22);
        AddItemButton.Text = KitLocalizationDictionary.Добавить.GetLocalizedString();
        AddItemButton.Click += AddRow;

        RemoveItemButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        RemoveItemButton.Image = Resources.Delete;
        RemoveItemButton.Name = "_remItem";
        RemoveItemButton.Size = new Size(23, 22);
        RemoveItemButton.Text = ControlsUILocalizationDictionary.Удалить.GetLocalizedString();
        RemoveItemButton.Click += DeleteRow;

        UpItemButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        UpItemButton.Image = Resources.Up;
        UpItemButton.Name = "_upItem";
        UpItemButton.Size = new Size(23, 22);
        UpItemButton.Text = ControlsUILocalizationDictionary.Вверх.GetLocalizedString();
        UpItemButton.Click += UpButtonClick;

        DownItemButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        DownItemButton.Image = Resources.Down;
        DownItemButton.Name = "_downItem";
        DownItemButton.Size = new Size(23, 22);
        DownItemButton.Text = ControlsUILocalizationDictionary.Вниз.GetLocalizedString();
        DownItemButton.Click += DownButtonClick;

        _propItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _propItem.Image = Resources.Properties;
        _propItem.Name = "_propItem";
        _propItem.Size = new Size(23, 22);
        _propItem.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Свойства);
        _propItem.Click += PropButtonClick;

        _contextMenuStrip.Items.AddRange(new ToolStripItem[] { _addToolStripMenuItem, _deleteToolStripMenuItem, _insertToolStripMenuItem, _copyToClipBoardToolStripMenuItem, _pastFromClipBoardToolStripMenuItem, toolStripSeparator1, toolStripMenuItemShowConfig });
        _contextMenuStrip.Name = "contextMenuStrip1";
        _contextMenuStrip.Size = new Size(191, 142);

        _addToolStripMenuItem.Image = Resources.Add;
        _addToolStripMenuItem.Name = "_addToolStripMenuItem";
        _addToolStripMenuItem.Size = new Size(190, 22);
        _addToolStripMenuItem.Text = KitLocalizationDictionary.Добавить.GetLocalizedString();
        _addToolStripMenuItem.Click += AddRow;

        _deleteToolStripMenuItem.Image = Resources.Delete;
        _deleteToolStripMenuItem.Name = "_deleteToolStripMenuItem";
        _deleteToolStripMenuItem.Size = new Size(190, 22);
        _deleteToolStripMenuItem.Text = ControlsUILocalizationDictionary.Удалить.GetLocalizedString();
        _deleteToolStripMenuItem.Click += DeleteRow;

        _insertToolStripMenuItem.Name = "_insertToolStripMenuItem";
        _insertToolStripMenuItem.Size = new Size(190, 22);
        _insertToolStripMenuItem.Text = ControlsUILocalizationDictionary.Вставить.GetLocalizedString();
        _insertToolStripMenuItem.Click += InsertRow;

        _copyToClipBoardToolStripMenuItem.Image = (Image)resources.GetObject("_copyToClipBoardToolStripMenuItem.Image");
        _copyToClipBoardToolStripMenuItem.Name = "_copyToClipBoardToolStripMenuItem";
        _copyToClipBoardToolStripMenuItem.Size = new Size(190, 22);
        _copyToClipBoardToolStripMenuItem.Text = ControlsUILocalizationDictionary.Копировать.GetLocalizedString();
        _copyToClipBoardToolStripMenuItem.Click += _copyToClipBoardToolStripMenuItem_Click;

        _pastFromClipBoardToolStripMenuItem.Image = Resources.Paste;
        _pastFromClipBoardToolStripMenuItem.Name = "_pastFromClipBoardToolStripMenuItem";
        _pastFromClipBoardToolStripMenuItem.Size = new Size(190, 22);
        _pastFromClipBoardToolStripMenuItem.Text = ControlsUILocalizationDictionary.ВставитьИзБуфера.GetLocalizedString();
        _pastFromClipBoardToolStripMenuItem.Click += _pasteFromClipBoardToolStripMenuItem_Click;

        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(187, 6);

        toolStripMenuItemShowConfig.Name = "toolStripMenuItemShowConfig";
        toolStripMenuItemShowConfig.Size = new Size(190, 22);
        toolStripMenuItemShowConfig.Text = StudioKitLocalizationDictionary.Настройки.GetLocalizedString();
        toolStripMenuItemShowConfig.ToolTipText = StudioKitLocalizationDictionary.Настройки.GetLocalizedString();
        toolStripMenuItemShowConfig.Click += toolStripMenuItemShowConfig_Click;

        DataGridView.AllowUserToDeleteRows = false;
        DataGridView.AllowUserToResizeColumns = false;
        DataGridView.AllowUserToResizeRows = false;
        DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        headerCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
        headerCellStyle.BackColor = SystemColors.Control;
        headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        headerCellStyle.ForeColor = SystemColors.WindowText;
        headerCellStyle.SelectionBackColor = SystemColors.Highlight;
        headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
        headerCellStyle.WrapMode = DataGridViewTriState.True;
        DataGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
        DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        DataGridView.ContextMenuStrip = _contextMenuStrip;
        cellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
        cellStyle.BackColor = SystemColors.Window;
        cellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        cellStyle.ForeColor = SystemColors.ControlText;
        cellStyle.SelectionBackColor = SystemColors.Highlight;
        cellStyle.SelectionForeColor = SystemColors.HighlightText;
        cellStyle.WrapMode = DataGridViewTriState.False;
        DataGridView.DefaultCellStyle = cellStyle;
        DataGridView.Dock = DockStyle.Fill;
        DataGridView.Location = new Point(0, 25);
        DataGridView.Name = "_dataGridView";
        DataGridView.Size = new Size(200, 175);
        DataGridView.TabIndex = 1;
        DataGridView.SortCompare += dataGridView1_SortCompare;

        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(DataGridView);
        Controls.Add(_toolStrip);
        DoubleBuffered = true;
        Name = "DataGridObjects";
        Size = new Size(200, 200);
        _toolStrip.ResumeLayout(false);
        _toolStrip.PerformLayout();
        _contextMenuStrip.ResumeLayout(false);
        ((ISupportInitialize)DataGridView).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Its cell template is a DoubleCell; the template setter throws unless the new template's type
    /// is DoubleCell or one of its base types.
    /// </summary>
    private class DoubleColumn : DataGridViewColumn
    {
        public DoubleColumn()
            : base(new DoubleCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get => base.CellTemplate;
            set
            {
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(DoubleCell)))
                {
                    throw new InvalidCastException("Must be a DoubleCell");
                }

                base.CellTemplate = value;
            }
        }
    }

    /// <summary>
    /// A text cell whose input is parsed as a double; a failed parse reaches the grid's DataError
    /// handler, which shows the message and cancels the edit.
    /// </summary>
    private class DoubleCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex,
            object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex,
                initialFormattedValue,
                dataGridViewCellStyle);
            // The editing control named by EditType derives from TextBox, so the cast finds it.
            var editor = DataGridView.EditingControl as TextBox;

            if (Value == null)
            {
                // An empty cell starts editing at 0, the default new-row value.
                editor.Text = DefaultNewRowValue.ToString();
            }
            else
            {
                editor.Text = Value.ToString();
            }
        }

        public override object ParseFormattedValue(
            object formattedValue,
            DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter,
            TypeConverter valueTypeConverter)
        {
            return DoubleParser.Parse(formattedValue.ToString());
        }

        public override Type EditType => typeof(DataGridViewTextBoxEditingControl);
        public override Type ValueType => typeof(string);

        public override object DefaultNewRowValue => 0.0;
    }
}
