/*
 * A WinForms user control that shows a list of DocRecord items as an editable grid, with the
 * columns taken from the visible column items of a PatternDocumentItem. SetData loads the nested
 * Report with its column list and data list, creates one grid column per report column and adds
 * one grid row per item, and the code keeps grid row i paired with DataList[i]. The tool strip,
 * the context menu and the keyboard shortcuts add, insert, delete, move, copy and paste rows. Each
 * edit is written into its record through Report.SetValueToObject, and UpdateString then redraws
 * the row from that record. The _isDataGridModifying flag makes cell end-edit handling skip
 * programmatic changes, and _isNotModifySelected mutes selection handling while rows are swapped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Controls.UI;
using Prisarix.Controls.UI.Localization;
using Prisarix.Utils;
using System;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.Studio.DocCore
{
	public class DataGridDocumentControl : UserControl
	{
		/// <summary>
		/// Pairs the column items of one document with the caller's item list, and reads and writes
		/// record fields by column index.
		/// </summary>
		public class Report
		{
			#region Public Properties

			/// <summary>
			/// Index i here is grid column i, so every columnId passed to the methods below must be
			/// an index into this list.
			/// </summary>
			public List<ReportColumn> ColumnList { get; set; } = new List<ReportColumn>();
			public PatternDocumentItem Document { get; set; }
			/// <summary>
			/// Holds the caller's list by reference, so adding, inserting, removing and swapping
			/// items changes the caller's collection itself.
			/// </summary>
			public System.Collections.IList DataList { get; set; }

			#endregion Public Properties

			#region Methods

			/// <summary>
			/// Only the columns are dropped here. Document and DataList keep their values until
			/// Initialize replaces them.
			/// </summary>
			public void Clear( )
			{
				ColumnList.Clear( );
			}

			/// <summary>
			/// Appends to the list only; the control adds the grid row separately, in its own
			/// AddObject.
			/// </summary>
			public void AddObject( object obj )
			{
				DataList.Add( obj );
			}

			/// <summary>
			/// Clear runs first so that calling this again rebuilds the columns instead of adding
			/// them after the old ones.
			/// </summary>
			public void Initialize( PatternDocumentItem item, System.Collections.IList list )
			{
				Clear( );
				Document = item;
				DataList = list;
				CreateColumns( );
			}

			/// <summary>
			/// Columns follow the order of Document.Children. Children that are not column items,
			/// and column items that are not Visible, get no column.
			/// </summary>
			private void CreateColumns( )
			{
				foreach ( var child in Document.Children )
				{
					var documentColumnItem = child as PatternDocumentColumnItem;
					if ( !ReferenceEquals( documentColumnItem, null ) )
						if ( documentColumnItem.Visible )
						{
							var columnInfo = CreateColumn( documentColumnItem );
							ColumnList.Add( columnInfo );
						}
				}
			}

			/// <summary>
			/// A null item still yields a ReportColumn, whose ColumnInfo is null; the control's
			/// CreateColumn makes a plain text column with no header for it.
			/// </summary>
			public static ReportColumn CreateColumn( PatternDocumentColumnItem documentColumnItem )
			{
				var columnInfo = new ReportColumn();
				if ( ReferenceEquals( documentColumnItem, null ) )
					return columnInfo;
				columnInfo.ColumnInfo = documentColumnItem;
				return columnInfo;
			}

			/// <summary>
			/// Swaps only the list entries; the caller must redraw both rows with UpdateString.
			/// </summary>
			public void SwapItems( int row1, int row2 )
			{
				var rowValue = DataList[row1];
				DataList[row1] = DataList[row2];
				DataList[row2] = rowValue;
			}

			/// <summary>
			/// Returns one string per column, in ColumnList order; AddObject writes them into the
			/// cells of the same indexes.
			/// </summary>
			public string[] GetObjectData( object obj )
			{
				var objectData = new string[ColumnList.Count];
				for ( var i = 0; i < ColumnList.Count; i++ )
					objectData[i] = GetObjectProperty( i, obj );

				return objectData;
			}

			public string GetObjectProperty( int columnId, object obj )
			{
				var result = GetObjectPropertyValue( columnId, obj );
				return result != null ? result.ToString( ) : string.Empty;
			}

			/// <summary>
			/// A null item gives null, and any item that is not a DocRecord throws. The field is
			/// looked up by the column's Text, which CreateColumn also uses as the header text, so
			/// that text is the field key.
			/// </summary>
			public object GetObjectPropertyValue( int columnId, object obj )
			{
				if ( obj == null )
					return null;
				var rowValue = obj as DocRecord;
				if ( rowValue == null )
					throw new Exception( "Invalid Row Type in Document DataGridView" );
				var column = ColumnList[columnId];
				var field = rowValue[column.ColumnInfo.Text];
				return field.StringValue;
			}

			public object GetObjectPropertyValue( int columnId, int objId )
			{
				return GetObjectPropertyValue( columnId, DataList[objId] );
			}

			/// <summary>
			/// The value is stored as its ToString() text, so callers must not pass null;
			/// DataGridViewCellEndEdit turns a null cell value into string.Empty before calling
			/// this.
			/// </summary>
			public void SetValueToObject( int indexColumn, object obj, object cellValue )
			{
				var rowValue = obj as DocRecord;
				if ( rowValue == null )
					throw new Exception( "Invalid Row Type in Document DataGridView" );
				var field = rowValue[ColumnList[indexColumn].ColumnInfo.Text];
				field.StringValue = cellValue.ToString( );
			}

			#endregion Methods
		}

		/// <summary>
		/// Wraps one column item. The copy constructor shares the same item reference.
		/// </summary>
		public class ReportColumn
		{
			public ReportColumn( )
			{
			}

			public ReportColumn( ReportColumn column )
			{
				ColumnInfo = column.ColumnInfo;
			}

			public PatternDocumentColumnItem ColumnInfo { get; set; }
		}

		/// <summary>
		/// Each handler is kept in a field so that Subscribe, UnSubscribe and DeleteRow attach and
		/// detach these same delegate instances.
		/// </summary>
		private readonly EventHandler _dataGridViewSelectionChanged;
		private readonly DataGridViewCellEventHandler _dataGridViewCellContentClicked;
		private readonly DataGridViewCellEventHandler _dataGridViewCellDoubleClick;
		private readonly DataGridViewCellEventHandler _dataGridViewCellEndEdit;
		private readonly DataGridViewDataErrorEventHandler _dataGridViewDataError;
		private readonly DataGridViewEditingControlShowingEventHandler _dataGridViewEditingControlShowing;
		private readonly KeyEventHandler _dataGridViewKeyUp;

		private IContainer components;
		private ToolStrip _toolStrip;
		private ToolStripButton _addItem;
		private ToolStripButton _remItem;
		private ToolStripButton _upItem;
		private ToolStripButton _downItem;
		private ToolStripButton _propItem;
		private ContextMenuStrip _contextMenuStrip;
		private ToolStripMenuItem _addToolStripMenuItem;
		private ToolStripMenuItem _deleteToolStripMenuItem;
		private ToolStripMenuItem _insertToolStripMenuItem;
		private ToolStripMenuItem _pastFromClipBoardToolStripMenuItem;
		private ToolStripMenuItem _copyToClipBoardToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItemShowConfig;

		public DataGridViewer DataGridView { get; private set; }
		/// <summary>
		/// When this is set, its result replaces the new DocRecord that AddRow and InsertRow would
		/// otherwise create. A null result cancels the add.
		/// </summary>
		public AddItemFunc OnAddItem;
		/// <summary>
		/// When this is set, DeleteRow calls it instead of removing the item from DataList, but it
		/// still removes the grid row itself.
		/// </summary>
		public RemoveItemFunc OnRemoveItem;
		/// <summary>
		/// If this returns false, DeleteRow stops before any row is touched.
		/// </summary>
		public ConfirmRemoveItemFunc OnConfirmRemove;
		/// <summary>
		/// When this is null, the property views open an UppForm dialog on the item.
		/// </summary>
		public ShowPropertyFunc ShowProperty;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Report ReportData { get; set; }

		/// <summary>
		/// Set while code changes rows or cell values, so that DataGridViewCellEndEdit returns at
		/// once instead of writing cells back into records.
		/// </summary>
		private bool _isDataGridModifying;
		/// <summary>
		/// While true, DataGridViewSelectionChanged neither updates the buttons nor raises
		/// SelectionChanged.
		/// </summary>
		private bool _isNotModifySelected;
		/// <summary>
		/// Screen pixels per millimetre, computed in SetData as DpiX / 25.4, for example 96 / 25.4
		/// ≈ 3.78.
		/// </summary>
		private double _pixelInMillimeter;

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

		public bool ShowToolStrip
		{
			get { return _toolStrip.Visible; }
			set { _toolStrip.Visible = value; }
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

		public bool ShowHeaders
		{
			get { return DataGridView.ColumnHeadersVisible; }
			set { DataGridView.ColumnHeadersVisible = value;}
		}
		
		/// <summary>
		/// Only has a setter. True draws grid lines in ControlDark, and false switches them to the
		/// ActiveCaptionText color.
		/// </summary>
		public bool ShowLineGrid
		{
			set
			{
				if ( value )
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
		/// Read only when columns are created, so a change shows after the next SetData or
		/// UpdateColumns.
		/// </summary>
		public ColumnSizeTypeEnum ColumnSizeType { get; set; }
		public bool ShowPopupMenu
		{
			get { return DataGridView.ContextMenuStrip != null; }
			set
			{
				if ( value )
					DataGridView.ContextMenuStrip = _contextMenuStrip;
				else
					DataGridView.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Sets whether the Properties button is shown; UpdateToolStripBtns sets whether it is
		/// enabled.
		/// </summary>
		public bool HasPropertiesBtn
		{
			get { return _propItem.Visible; }
			set { _propItem.Visible = value; }
		}

		public bool ColumnHeadersVisible
		{
			get { return DataGridView.ColumnHeadersVisible; }
			set { DataGridView.ColumnHeadersVisible = value; }
		}

		public ContextMenuStrip ContextMenuControl => _contextMenuStrip;
		public Color BackgroundColor
		{
			get { return DataGridView.BackgroundColor; }
			set { DataGridView.BackgroundColor = value; }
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
		/// Only controls the cell double-click path; the Properties button ignores it.
		/// </summary>
		public bool ShowPropertyPage { get; set; } = true;

		private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
		
		
		
		/// <summary>
		/// The item buttons start disabled until a selection enables them. The handlers are bound
		/// after InitializeComponent because that is where DataGridView is created.
		/// </summary>
		public DataGridDocumentControl( )
		{
			InitializeComponent( );
			_remItem.Enabled = false;
			_upItem.Enabled = false;
			_downItem.Enabled = false;
			_propItem.Enabled = false;
			_dataGridViewSelectionChanged = DataGridViewSelectionChanged;
			_dataGridViewCellContentClicked = DataGridViewCellContentClick;
			_dataGridViewCellDoubleClick = ShowPropertyOfSelectedObject;
			_dataGridViewCellEndEdit = DataGridViewCellEndEdit;
			_dataGridViewDataError = DataGridView_DataError;
			_dataGridViewEditingControlShowing = DataGridViewEditingControlShowing;
			_dataGridViewKeyUp = DataGridViewKeyUp;
			Subscribe();
		}

		public event EventHandler CollectionChanged;
		public event EventHandler SelectionChanged;
		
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
		/// Used by UpdateColumns so that clearing and rebuilding the grid fires none of these
		/// handlers.
		/// </summary>
		private void UnSubscribe()
		{
			DataGridView.SelectionChanged -= _dataGridViewSelectionChanged;
			DataGridView.CellContentClick -= _dataGridViewCellContentClicked;
			DataGridView.CellDoubleClick -= _dataGridViewCellDoubleClick;
			DataGridView.CellEndEdit -= _dataGridViewCellEndEdit;
			DataGridView.DataError -= _dataGridViewDataError;
			DataGridView.EditingControlShowing -= _dataGridViewEditingControlShowing;
			DataGridView.KeyUp -= _dataGridViewKeyUp;
		}

		/// <summary>
		/// Swaps the current row with the row above it in the list, redraws both rows and moves the
		/// current cell up in the same column. For example, a current cell at column 1, row 3 swaps
		/// items 2 and 3 and becomes cell [1, 2].
		/// </summary>
		private void UpButtonClick( object sender, EventArgs arg )
		{
			_isDataGridModifying = true;
			_isNotModifySelected = true;
			if ( DataGridView.CurrentCell.Value == null )
				_remItem.Enabled = false;
			var selectedRow = DataGridView.CurrentCell.RowIndex;
			var selectedColomn = DataGridView.CurrentCell.ColumnIndex;

			// The first row cannot move up.
			if ( selectedRow == 0 )
			{
				_isNotModifySelected = false;
				return;
			}
			ResetAllSelectedCells();
			ReportData.SwapItems( selectedRow - 1 , selectedRow );
			UpdateString( selectedRow - 1 );
			UpdateString( selectedRow );
			DataGridView.CurrentCell = DataGridView[selectedColomn, selectedRow - 1];
			// The flag is cleared before the row is selected, so that this last selection change
			// does run the handler and refresh the buttons.
			_isNotModifySelected = false;
			DataGridView.Rows[selectedRow - 1].Selected = true;
			_isDataGridModifying = false;
		}

		/// <summary>
		/// Mirror of UpButtonClick, moving the row down. UpdateToolStripBtns enables the Down
		/// button only when the current row is before the last list item.
		/// </summary>
		private void DownButtonClick( object sender, EventArgs arg )
		{
			_isDataGridModifying = true;
			_isNotModifySelected = true;
			if ( DataGridView.CurrentCell.Value == null )
				_remItem.Enabled = false;
			var selectedRow = DataGridView.CurrentCell.RowIndex;
			var selectedColomn = DataGridView.CurrentCell.ColumnIndex;
			
			ResetAllSelectedCells();
			ReportData.SwapItems( selectedRow + 1 , selectedRow );
			UpdateString( selectedRow );
			UpdateString( selectedRow + 1 );
			DataGridView.CurrentCell = DataGridView[selectedColomn, selectedRow + 1];
			_isNotModifySelected = false;
			DataGridView.Rows[selectedRow + 1].Selected = true;
			_isDataGridModifying = false;
		}

		/// <summary>
		/// Shows properties only for a current cell with a value whose row holds a non-null list
		/// item. Afterwards it redraws that row and refreshes every IRefreshable item.
		/// </summary>
		private void PropButtonClick( object sender , EventArgs args )
		{
			if ( DataGridView.CurrentCell?.Value == null )
				return;
			var selectedRow = DataGridView.CurrentCell.RowIndex;
			if (selectedRow < 0)
				return;

			if ( ReportData.DataList.Count < selectedRow + 1 )
				return;

			if ( ReportData.DataList[selectedRow] == null )
				return;

			if ( ShowProperty == null )
			{
				var form = new UppForm();
				form.SelectObject( ReportData.DataList[selectedRow] );
				form.ShowDialogOnOwner( _dialogStack );
			}
			else
				ShowProperty(ReportData.DataList[selectedRow]);
			UpdateString( selectedRow );
			UpdateRefreshableObjects( );
		}

		/// <summary>
		/// Does nothing while the grid has no columns. Otherwise it appends the new item to the
		/// list and adds its grid row at the same index, then updates the buttons.
		/// </summary>
		private void AddRow( object sender, EventArgs args )
		{
			if ( DataGridView.ColumnCount == 0 )
				return;
			_isDataGridModifying = true;
			var data = ( OnAddItem != null ) ? OnAddItem() : new DocRecord(ReportData.Document);
			if ( data == null )
			{
				_isDataGridModifying = false;
				return;
			}
			ReportData.AddObject(data);
			AddObject(data);
			UpdateToolStripBtns();
			_isDataGridModifying = false;
			if (CollectionChanged != null)
				CollectionChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// Removes each selected row, handling row indexes from highest to lowest. For example,
		/// rows 1 and 4 come back as [4, 1], and removing 4 first keeps index 1 pointing at the
		/// same row.
		/// </summary>
		private void DeleteRow( object sender, EventArgs args )
		{
			if (OnConfirmRemove != null && !OnConfirmRemove())
				return;
			var rowsToDelete = GetSelectedRowsReversed();
			_isDataGridModifying = true;
			if ( DataGridView.SelectedCells.Count == 0 )
			{
				_isDataGridModifying = false;
				return;
			}
			// SelectionChanged is detached during the loop so that each RemoveAt does not refresh
			// the buttons or notify listeners in the middle of the deletion.
			DataGridView.SelectionChanged -= _dataGridViewSelectionChanged;
			for ( var i = 0; i < rowsToDelete.Length; i++ )
			{
				var rowId = rowsToDelete[i];
				// A row with no list item, such as the grid's new-row line, is skipped.
				if ( rowId < ReportData.DataList.Count )
				{					
					if (OnRemoveItem != null)
						OnRemoveItem(ReportData.DataList[rowId]);
					else
						ReportData.DataList.RemoveAt( rowId );
					DataGridView.Rows.RemoveAt( rowId );
				}
			}
			_isDataGridModifying = false;
			DataGridView.SelectionChanged += _dataGridViewSelectionChanged;
			if (CollectionChanged != null)
				CollectionChanged( this, EventArgs.Empty );
		}

		private void InsertRow( object sender, EventArgs args )
		{
			if ( DataGridView.ColumnCount == 0 )
				return;
			_isDataGridModifying = true;
			var data = ( OnAddItem != null ) ? OnAddItem() : new DocRecord(ReportData.Document);
			if ( data == null )
			{
				_isDataGridModifying = false;
				return;
			}

			// The new record goes above the row of the first selected cell, or at 0 on an empty
			// grid or when no cell is selected. The same index is used in the list and the grid to keep them aligned.
			var selectedRowIndex = ( DataGridView.Rows.Count == 0 || DataGridView.SelectedCells.Count == 0 ) ? 0 : DataGridView.SelectedCells[0].RowIndex;
			ReportData.DataList.Insert( selectedRowIndex, data );
			// An empty row is inserted first, and UpdateString then fills its cells from the new
			// item.
			var docRow = new DataGridViewRow();
			DataGridView.Rows.Insert( selectedRowIndex , docRow );
			UpdateString( selectedRowIndex , data );
			_isDataGridModifying = false;
			if (CollectionChanged != null)
				CollectionChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// Replaces the columns and rows with those built from docItem and list. The Report is
		/// created once and reused by later calls.
		/// </summary>
		public void SetData( PatternDocumentItem docItem , System.Collections.IList list )
		{
			ClearControl();
			var gr = CreateGraphics();
			// For example, at 120 DPI this gives about 4.72 pixels per millimetre, so a 20 mm
			// column becomes Ceiling(94.5) = 95 pixels wide.
			_pixelInMillimeter = gr.DpiX/25.4;
			if ( ReportData == null )
				ReportData = new Report();
			ReportData.Initialize(docItem, list);
			// A document with no visible column items leaves the grid with no columns and no rows.
			if ( ReportData.ColumnList.Count > 0 )
			{
				foreach ( var column in ReportData.ColumnList )
					CreateColumn( column );
				FillGrid();
				UpdateRefreshableObjects();
			}
		}

		/// <summary>
		/// Rebuilds the grid from the current ReportData.ColumnList without reading the document
		/// again, for example after ColumnSizeType changes, with all handlers detached.
		/// </summary>
		public void UpdateColumns()
		{
			UnSubscribe(); 
			DataGridView.Rows.Clear();
			DataGridView.Columns.Clear();
			foreach(var column in ReportData.ColumnList)
				CreateColumn(column);
			FillGrid();
			UpdateRefreshableObjects();
			Subscribe(); ;
		}

		public void ClearSelection()
		{
			DataGridView.ClearSelection();
		}

		/// <summary>
		/// What the column item's Width means depends on ColumnSizeType. With AutoSize it is a fill
		/// weight, so widths 1 and 3 split the space 25% to 75%. With Pixel it is pixels, and with
		/// Millimeter it is millimetres converted through _pixelInMillimeter.
		/// </summary>
		private void CreateColumn( ReportColumn column )
		{
			DataGridViewColumn grdColumn;
			if ( column.ColumnInfo != null )
			{
				grdColumn = new DataGridViewTextBoxColumn
				{
					HeaderText = column.ColumnInfo.Text
				};
				switch ( ColumnSizeType )
				{
					case ColumnSizeTypeEnum.AutoSize:
						grdColumn.FillWeight = column.ColumnInfo.Width;
						grdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
						break;
					case ColumnSizeTypeEnum.Pixel:
						grdColumn.Width = column.ColumnInfo.Width;
						break;
					case ColumnSizeTypeEnum.Millimeter:
						grdColumn.Width = (int)Math.Ceiling(_pixelInMillimeter * column.ColumnInfo.Width);
						break;
					case ColumnSizeTypeEnum.SizeToAllCellsExceptHeader:
						grdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
						break;
				}
				grdColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				grdColumn.ReadOnly = false;
				grdColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
				// Rows grow to fit their wrapped text.
				DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			}
			else
			{
				grdColumn = new DataGridViewTextBoxColumn();
			}

			DataGridView.Columns.Add(grdColumn);
		}

		/// <summary>
		/// Reacts only to clicks on data rows of button columns. It opens a color dialog seeded
		/// with the cell's back color, and on OK stores the color and runs the end-edit path so
		/// that the record receives it.
		/// </summary>
		private void DataGridViewCellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			if ( !( DataGridView.Columns[e.ColumnIndex] is DataGridViewButtonColumn ) )
				return;
			if ( e.RowIndex < 0)
				return;
			var colorDialog = new ColorDialog()
			{
				Color = DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor
			};
			if ( colorDialog.ShowDialogOnOwner(_dialogStack) != DialogResult.OK )
				return;
			SetCellColor( DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex], colorDialog.Color );
			DataGridViewCellEndEdit( sender, e );
			DataGridView.CurrentCell = null;
		}

		/// <summary>
		/// The fore color is set equal to the back color, which hides the text value. The cell
		/// value is then set to the Converter text of the color.
		/// </summary>
		private void SetCellColor(DataGridViewCell cell, Color color)
		{
			var cellStyle = new DataGridViewCellStyle( cell.Style ) {BackColor = color};
			cellStyle.ForeColor = color;

			cell.Style = cellStyle;
			cell.Value = Converter.ToString( color );
		}
		private void FillGrid()
		{
			DataGridView.Rows.Clear();
			foreach (var obj in ReportData.DataList )
				AddObject( obj );
		}

		/// <summary>
		/// The grid row is added before the null check, so a null item still gets an empty row and
		/// the indexes stay aligned.
		/// </summary>
		private void AddObject(object obj)
		{
			var docRow = DataGridView.Rows[DataGridView.Rows.Add()];
			if (obj == null) return;
			var strInfo = ReportData.GetObjectData( obj );
			var recordColor = obj as IRecordColor;
			// An item that implements IRecordColor sets the text color of its whole row.
			if (recordColor != null)
				docRow.DefaultCellStyle.ForeColor = Color.FromArgb(recordColor.RecordColor.A , recordColor.RecordColor.R , recordColor.RecordColor.G , recordColor.RecordColor.B);
			for ( int iColumn = 0; iColumn < strInfo.Length; iColumn++ )
			{
				var cell = docRow.Cells[iColumn];
				cell.Value = strInfo[iColumn];
			}
		}

		/// <summary>
		/// Runs on a cell double-click and opens properties in the same way as PropButtonClick,
		/// unless ShowPropertyPage is false.
		/// </summary>
		private void ShowPropertyOfSelectedObject( object sender , EventArgs e )
		{
			if (!ShowPropertyPage)
				return;
			if ( DataGridView.CurrentCell == null )
				return;
			// Commits any edit in progress, so the record holds the typed value before the
			// property view opens.
			DataGridView.EndEdit();
			var selectedRow = DataGridView.CurrentCell.RowIndex;
			if ( selectedRow < 0 )
				return;

			if ( ReportData.DataList.Count < selectedRow + 1 )
				return;

			if ( ReportData.DataList[selectedRow] == null )
				return;

			if ( ShowProperty == null )
			{
				var form = new UppForm();
				form.SelectObject( ReportData.DataList[selectedRow] );
				form.ShowDialogOnOwner(_dialogStack);
			}
			else
				ShowProperty(ReportData.DataList[selectedRow]);

			UpdateString( selectedRow );
			UpdateRefreshableObjects();
		}

		/// <summary>
		/// Refreshes each IRefreshable item and redraws its row; index follows list positions so
		/// that item i updates grid row i.
		/// </summary>
		private void UpdateRefreshableObjects( )
		{
			if ( ReportData.DataList == null )
				return;
			var index = 0;
			foreach ( var obj in ReportData.DataList )
			{
				var refreshable = obj as IRefreshable;

				if ( refreshable != null )
				{
					refreshable.Refresh();
					UpdateString( index , refreshable );
				}
				index++;
			}
		}

		/// <summary>
		/// An item that is not in the list gets index -1, which the index overload ignores.
		/// </summary>
		public void UpdateString( object obj )
		{
			UpdateString(ReportData.DataList.IndexOf(obj));
		}

		private void UpdateString(int index)
		{
			if ( index < 0 || index >= ReportData.DataList.Count )
				return;
			UpdateString( index , ReportData.DataList[index] );
		}

		/// <summary>
		/// Fills every cell of grid row index from obj, so index must be an existing grid row.
		/// </summary>
		private void UpdateString( int index, object obj )
		{
			var docRow = DataGridView.Rows[index];
			for ( var jColumn = 0; jColumn < docRow.Cells.Count; jColumn++ )
			{
				var itemValue = ReportData.GetObjectProperty( jColumn, obj );
				docRow.Cells[jColumn].Value = itemValue;
			}
		}

		public void ClearControl()
		{
			DataGridView.Columns.Clear();
			ReportData?.Clear();
		}

		/// <summary>
		/// Refreshes the button states and raises SelectionChanged, unless a row swap is in
		/// progress.
		/// </summary>
		private void DataGridViewSelectionChanged( object sender, EventArgs e )
		{
			if ( _isNotModifySelected )
				return;
			UpdateToolStripBtns();
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Enables the buttons from the current cell. With 3 items, row 2 keeps Up and turns Down
		/// off, and row 3, which has no item, turns both off. With several rows selected, only
		/// Remove can stay on.
		/// </summary>
		private void UpdateToolStripBtns()
		{
			if ( DataGridView.CurrentCell == null )
			{
				_remItem.Enabled = false;
				_upItem.Enabled = false;
				_downItem.Enabled = false;
				_propItem.Enabled = false;
				return;
			}

			_remItem.Enabled = true;
			_upItem.Enabled = true;
			_downItem.Enabled = true;
			_propItem.Enabled = true;

			if ( DataGridView.CurrentCell.Value == null )
			{
				_remItem.Enabled = false;
				_propItem.Enabled = false;
			}
			var selectedRow = DataGridView.CurrentCell.RowIndex;
			if ( selectedRow == 0 )
				_upItem.Enabled = false;
			if ( selectedRow >= ReportData.DataList.Count-1 )
				_downItem.Enabled = false;
			if ( selectedRow >= ReportData.DataList.Count )
				_upItem.Enabled = false;

			var count = GetSelectedRowsReversed().Length;
			if ( count > 1 )
			{
				_propItem.Enabled = false;
				_upItem.Enabled = false;
				_downItem.Enabled = false;
			}
		}

		/// <summary>
		/// The getter gives null when there is no current cell or the row has no list item. The
		/// setter selects the first cell of the item's row, and ignores null and items not in the
		/// list.
		/// </summary>
		public object SelectedObject
		{
			get
			{
				if ( DataGridView.CurrentCell == null )
					return null;
				int selectedRow = DataGridView.CurrentCell.RowIndex;
				if ( selectedRow >= ReportData.DataList.Count )
					return null;
				return ReportData.DataList[selectedRow];
			}
			set
			{
				if ( ( value == null ))
					return;
				int rowIndex = ReportData.DataList.IndexOf( value );
				if ( rowIndex < 0 )
					return;
				if ( rowIndex > ReportData.DataList.Count-1 )
					return;
				var cell = DataGridView[0, rowIndex];
				cell.Selected = true;
			}
		}

		public DataGridViewCellStyle DefaultCellStyle
		{
			set { DataGridView.DefaultCellStyle = value; }
			get { return DataGridView.DefaultCellStyle; }
		}

		/// <summary>
		/// Writes a finished cell edit into its record. An edit in a row past the end of the list
		/// appends a new DocRecord for it, unless the value is null.
		/// </summary>
		private void DataGridViewCellEndEdit( object sender, DataGridViewCellEventArgs e)
		{
			if ( _isDataGridModifying )
				return;
			object item;
			var rowIndex = e.RowIndex;
			var columnIndex = e.ColumnIndex;
			if ( rowIndex > ReportData.DataList.Count - 1 )
			{
				if ( DataGridView.Rows[rowIndex].Cells[columnIndex].Value == null )
					return;
				item = new DocRecord(ReportData.Document);
				ReportData.DataList.Add( item );				
			}
			else
				item = ReportData.DataList[e.RowIndex];
			var cell = DataGridView.Rows[rowIndex].Cells[columnIndex];
			var cellValue = cell.Value;
			// A failed write is ignored. The row is then redrawn from the record, so the cell
			// shows the value the record actually holds.
			try
			{
				if ( cellValue == null )
					cellValue = string.Empty;
				ReportData.SetValueToObject( columnIndex, item, cellValue );
			}
			catch ( Exception ) { }
			UpdateString( e.RowIndex, item );
			CollectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows a localized message box for a value that the cell cannot accept.
		/// </summary>
		private void DataGridView_DataError( object sender, DataGridViewDataErrorEventArgs e )
		{
			CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.ЯчейкаНеМожетПринятьДанноеЗначение));
		}

		/// <summary>
		/// The handler is removed before it is added, so a combo box editing control that is shown
		/// again keeps at most one subscription.
		/// </summary>
		private void DataGridViewEditingControlShowing( object sender , DataGridViewEditingControlShowingEventArgs e )
		{
			var comboBox = e.Control as ComboBox;
			if (comboBox == null) return;
			comboBox.SelectedIndexChanged -= CbSelectedIndexChanged;
			comboBox.SelectedIndexChanged += CbSelectedIndexChanged;
		}

		/// <summary>
		/// Stores a combo box choice as soon as it is made, at the position of the first selected
		/// cell, and creates a record when that row has no list item yet.
		/// </summary>
		private void CbSelectedIndexChanged(object sender , EventArgs e )
		{
			var comboBox = (ComboBox)sender;

			var item = comboBox?.SelectedItem;
			if ( item == null )
				return;
			var indexRow = DataGridView.SelectedCells[0].RowIndex;
			var indexColumn = DataGridView.SelectedCells[0].ColumnIndex;
			object docRow;
			if ( indexRow > ReportData.DataList.Count - 1 )
			{
				docRow = new DocRecord(ReportData.Document);
				ReportData.DataList.Add( docRow );
			}
			else
				docRow = ReportData.DataList[indexRow];
			ReportData.SetValueToObject(indexColumn, docRow, item);
			UpdateString(indexRow, docRow);
			DataGridView.Rows[indexRow].Cells[indexColumn].Value = item;
			CollectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The SortedList drops duplicate rows and sorts them ascending, and the array is filled
		/// from the back. For example, cells in rows 2, 0, 2 and 5 give [5, 2, 0].
		/// </summary>
		private int[] GetSelectedRowsReversed()
		{
			var selectedRows = new SortedList<int, int>();
			foreach ( DataGridViewCell cell in DataGridView.SelectedCells )
			{
				var row = cell.RowIndex;

				if ( !selectedRows.ContainsKey( row ) )
					selectedRows.Add( row, 0 );
			}
			var result = new int[selectedRows.Count];
			var id = selectedRows.Count - 1;
			foreach ( var i in selectedRows.Keys )
				result[id--] = i;
			return result;
		}

		private void PasteFromClipBoardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PasteFromClipboard();
		}

		/// <summary>
		/// Splits the clipboard text into lines and the lines into tab-separated cells, starting at
		/// the first selected cell. Blank lines are dropped, rows past the list are appended, and
		/// cells past the last column are cut off. For example, "a\tb\r\nc" pasted at row 1, column
		/// 0 writes a and b into row 1 and c into row 2.
		/// </summary>
		private void PasteFromClipboard()
		{
			try
			{
			var dataObj = Clipboard.GetDataObject();
			if ( dataObj == null )
				return;
			var breakRow = new[] { '\r', '\n' };
			var breakCell = new[] { '\t' };

			// Clipboard content that is not text gives null here. Split then throws, and the catch
			// below handles it.
			var str = (string)( dataObj.GetData( DataFormats.UnicodeText ) );
			var rows = str.Split( breakRow, StringSplitOptions.RemoveEmptyEntries );

			var tekRow = 0;
			var tekColumn = 0;
			if ( DataGridView.SelectedCells.Count > 0 )
			{
				tekRow = DataGridView.SelectedCells[0].RowIndex;
				tekColumn = DataGridView.SelectedCells[0].ColumnIndex;
			}

			for ( var iRow = 0; iRow < rows.Length; iRow++, tekRow++ )
			{
				var cells = rows[iRow].Split( breakCell );
				// Set for each row so that cell end-edit handling ignores the values written by
				// this paste.
				_isDataGridModifying = true;
					if ( tekRow >= ReportData.DataList.Count )
					{
						object item = new DocRecord(ReportData.Document);
						ReportData.DataList.Insert( tekRow, item );
						var docRow = new DataGridViewRow();
						DataGridView.Rows.Add( docRow );
					}
				for ( var jColumn = 0; jColumn < cells.Length; jColumn++ )
				{
					var currentColumn = tekColumn + jColumn;
					if ( currentColumn >= ReportData.ColumnList.Count )
						break;

					ReportData.SetValueToObject( currentColumn, ReportData.DataList[tekRow], cells[jColumn] );
				}
				UpdateString( tekRow );
				_isDataGridModifying = false;
			}
			}
			catch ( Exception ex )
			{
				_isDataGridModifying = false;
				Trace.WriteLine( ex.ToString() );
			}
			// Raised even when the paste failed partway, since earlier rows may already have
			// changed.
			CollectionChanged?.Invoke(this, EventArgs.Empty);
		}

		private void CopyToClipBoardToolStripMenuItem_Click( object sender , EventArgs e )
		{
			CopyToClipboard();
		}

		/// <summary>
		/// Copies the selected cells as the grid formats them for the clipboard, in Unicode text.
		/// Any error, such as having no selection, is only traced.
		/// </summary>
		private void CopyToClipboard()
		{
			try
			{
				var dataObj = DataGridView.GetClipboardContent();
				var str = (string)dataObj.GetData( DataFormats.UnicodeText );
				Clipboard.SetText( str );
			}
			catch ( Exception ex )
			{
				Trace.WriteLine( ex.ToString() );
			}
		}

		private void ResetAllSelectedCells()
		{
			foreach (DataGridViewCell cell in DataGridView.SelectedCells)
				cell.Selected = false;
		}

		/// <summary>
		/// Shift+Insert pastes, Ctrl+Insert or Ctrl+C copies, and Ctrl+V pastes. The modifiers must
		/// match exactly, so Ctrl+Shift+V does nothing.
		/// </summary>
		private void DataGridViewKeyUp( object sender , KeyEventArgs e )
		{
			if ( e.Modifiers == Keys.Shift )
			{
				if ( e.KeyCode == Keys.Insert )
					PasteFromClipboard();
			}
			else if ( e.Modifiers == Keys.Control )
			{
				if ( e.KeyCode == Keys.Insert || e.KeyCode == Keys.C )
					CopyToClipboard();
				else if ( e.KeyCode == Keys.V )
					PasteFromClipboard();
			}

		}

		public delegate object AddItemFunc();

		public delegate void RemoveItemFunc(object obj);

		public delegate bool ConfirmRemoveItemFunc();

		public delegate void ShowPropertyFunc(object obj);

		/// <summary>
		/// The new item appears after the built-in buttons.
		/// </summary>
		public void AddButton(ToolStripItem item)
		{
			_toolStrip.Items.Add(item);
		}

		/// <summary>
		/// Content serialization lets the designer save the items added to this tool strip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolStrip ToolStrip => _toolStrip;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
				components.Dispose();
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the tool strip, the context menu and the grid, and wires the button and menu
		/// clicks to the row commands above. The grid fills the control, and its default cell style
		/// is set here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridDocumentControl));
			var cellStyle = new DataGridViewCellStyle();
			var defaultCellStyle = new DataGridViewCellStyle();
			_toolStrip = new ToolStrip();
			_addItem = new ToolStripButton();
			_remItem = new ToolStripButton();
			_upItem = new ToolStripButton();
			_downItem = new ToolStripButton();
			_propItem = new ToolStripButton();
			_contextMenuStrip = new ContextMenuStrip(components);
			_addToolStripMenuItem = new ToolStripMenuItem();
			_deleteToolStripMenuItem = new ToolStripMenuItem();
			_insertToolStripMenuItem = new ToolStripMenuItem();
			_copyToClipBoardToolStripMenuItem = new ToolStripMenuItem();
			_pastFromClipBoardToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripMenuItemShowConfig = new ToolStripMenuItem();
			DataGridView = new global::Prisarix.Studio.Forms.DataGridViewer();
			_toolStrip.SuspendLayout();
			_contextMenuStrip.SuspendLayout();
			((ISupportInitialize)( DataGridView )).BeginInit();
			SuspendLayout();
			// 
			// _toolStrip
			// 
			_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			_toolStrip.Items.AddRange(new ToolStripItem[] { _addItem,
            _remItem,
            _upItem,
            _downItem,
            _propItem});
			_toolStrip.Location = new System.Drawing.Point(0, 0);
			_toolStrip.Name = "_toolStrip";
			_toolStrip.Size = new System.Drawing.Size(367, 25);
			_toolStrip.TabIndex = 0;
			_toolStrip.Text = "toolStrip1";
			// 
			// _addItem
			// 
			_addItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_addItem.Image = global::Prisarix.Studio.Properties.Resources.Add;
			_addItem.Name = "_addItem";
			_addItem.Size = new System.Drawing.Size(23, 22);
			_addItem.Text = LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Добавить);
			_addItem.ToolTipText = LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Добавить);
			_addItem.Click += AddRow;
			// 
			// _remItem
			// 
			_remItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_remItem.Image = global::Prisarix.Studio.Properties.Resources.Delete;
			_remItem.Name = "_remItem";
			_remItem.Size = new System.Drawing.Size(23, 22);
			_remItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.Удалить);
			_remItem.Click += DeleteRow;
			// 
			// _upItem
			// 
			_upItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_upItem.Image = global::Prisarix.Studio.Properties.Resources.Up;
			_upItem.Name = "_upItem";
			_upItem.Size = new System.Drawing.Size(23, 22);
			_upItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.ВверхПоСписку);
			_upItem.Click += UpButtonClick;
			// 
			// _downItem
			// 
			_downItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_downItem.Image = global::Prisarix.Studio.Properties.Resources.Down;
			_downItem.Name = "_downItem";
			_downItem.Size = new System.Drawing.Size(23, 22);
			_downItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.ВнизПоСписку);
			_downItem.Click += DownButtonClick;
			// 
			// _propItem
			// 
			_propItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_propItem.Image = global::Prisarix.Studio.Properties.Resources.Properties;
			_propItem.Name = "_propItem";
			_propItem.Size = new System.Drawing.Size(23, 22);
			_propItem.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Параметры);
			_propItem.Click += PropButtonClick;
			// 
			// _contextMenuStrip
			// 
			_contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            _addToolStripMenuItem,
            _deleteToolStripMenuItem,
            _insertToolStripMenuItem,
            _copyToClipBoardToolStripMenuItem,
            _pastFromClipBoardToolStripMenuItem,
            toolStripSeparator1,
            toolStripMenuItemShowConfig});
			_contextMenuStrip.Name = "contextMenuStrip1";
			_contextMenuStrip.Size = new System.Drawing.Size(187, 142);
			// 
			// _addToolStripMenuItem
			// 
			_addToolStripMenuItem.Image = global::Prisarix.Studio.Properties.Resources.Add;
			_addToolStripMenuItem.Name = "_addToolStripMenuItem";
			_addToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
			_addToolStripMenuItem.Text = LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Добавить);
			_addToolStripMenuItem.Click += AddRow;
			// 
			// _deleteToolStripMenuItem
			// 
			_deleteToolStripMenuItem.Image = global::Prisarix.Studio.Properties.Resources.Delete;
			_deleteToolStripMenuItem.Name = "_deleteToolStripMenuItem";
			_deleteToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
			_deleteToolStripMenuItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.Удалить);
			_deleteToolStripMenuItem.Click += DeleteRow;
			// 
			// _insertToolStripMenuItem
			// 
			_insertToolStripMenuItem.Name = "_insertToolStripMenuItem";
			_insertToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
			_insertToolStripMenuItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.Вставить);
			_insertToolStripMenuItem.Click += InsertRow;
			// 
			// _copyToClipBoardToolStripMenuItem
			// 
			_copyToClipBoardToolStripMenuItem.Image = (global::System.Drawing.Image)resources.GetObject("_copyToClipBoardToolStripMenuItem.Image");
			_copyToClipBoardToolStripMenuItem.Name = "_copyToClipBoardToolStripMenuItem";
			_copyToClipBoardToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
			_copyToClipBoardToolStripMenuItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.КопироватьВБуферОбмена);
			_copyToClipBoardToolStripMenuItem.Click += CopyToClipBoardToolStripMenuItem_Click;
			// 
			// _pastFromClipBoardToolStripMenuItem
			// 
			_pastFromClipBoardToolStripMenuItem.Image = global::Prisarix.Studio.Properties.Resources.Paste;
			_pastFromClipBoardToolStripMenuItem.Name = "_pastFromClipBoardToolStripMenuItem";
			_pastFromClipBoardToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
			_pastFromClipBoardToolStripMenuItem.Text = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.ВставитьИзБуфераОбмена);
			_pastFromClipBoardToolStripMenuItem.Click += PasteFromClipBoardToolStripMenuItem_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
			// 
			// _dataGridView
			// 
			DataGridView.AllowUserToDeleteRows = false;
			DataGridView.AllowUserToResizeColumns = false;
			DataGridView.AllowUserToResizeRows = false;
			cellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
			cellStyle.BackColor = SystemColors.Control;
			cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 204 )));
			cellStyle.ForeColor = SystemColors.WindowText;
			cellStyle.SelectionBackColor = SystemColors.Highlight;
			cellStyle.SelectionForeColor = SystemColors.HighlightText;
			cellStyle.WrapMode = DataGridViewTriState.True;
			DataGridView.ColumnHeadersDefaultCellStyle = cellStyle;
			DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			DataGridView.ContextMenuStrip = _contextMenuStrip;
			defaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
			defaultCellStyle.BackColor = SystemColors.Window;
			defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 204 )));
			defaultCellStyle.ForeColor = SystemColors.ControlText;
			defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
			defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
			defaultCellStyle.WrapMode = DataGridViewTriState.False;
			DataGridView.DefaultCellStyle = defaultCellStyle;
			DataGridView.Dock = DockStyle.Fill;
			DataGridView.Location = new System.Drawing.Point(0, 25);
			DataGridView.Name = "_dataGridView";
			DataGridView.Size = new System.Drawing.Size(367, 275);
			DataGridView.TabIndex = 1;
			// 
			// DataGridDocumentControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(DataGridView);
			Controls.Add(_toolStrip);
			DoubleBuffered = true;
			Name = "DataGridDocumentControl";
			Size = new System.Drawing.Size(367, 300);
			_toolStrip.ResumeLayout(false);
			_toolStrip.PerformLayout();
			_contextMenuStrip.ResumeLayout(false);
			((ISupportInitialize)( DataGridView )).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Sets how CreateColumn reads a column item's Width. The last three names reuse the values
		/// of earlier members.
		/// </summary>
		public enum ColumnSizeTypeEnum
		{
			/// <summary>
			/// Width is a fill weight shared with the other columns.
			/// </summary>
			AutoSize,
			/// <summary>
			/// Width is a fixed width in pixels.
			/// </summary>
			Pixel,
			/// <summary>
			/// Width is in millimetres, converted to pixels using the screen DPI.
			/// </summary>
			Millimeter,

			/// <summary>
			/// Each column is as wide as its widest cell, the header left out.
			/// </summary>
			SizeToAllCellsExceptHeader,

			/// <summary>
			/// The reports' name of <see cref="AutoSize"/>.
			/// </summary>
			Auto = AutoSize,

			/// <summary>
			/// Fixed widths: the column info's width in pixels, the same sizing as <see cref="Pixel"/>.
			/// </summary>
			Fixed = Pixel,

			/// <summary>
			/// Sized by the cells' content: the same sizing as <see cref="SizeToAllCellsExceptHeader"/>.
			/// </summary>
			ByContent = SizeToAllCellsExceptHeader
		}
	}
}
