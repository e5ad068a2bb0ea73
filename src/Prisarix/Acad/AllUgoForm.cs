/*
 * Shows every UGO entry in an editable grid and writes edits back to the drawing blocks. LoadUgo
 * reloads the base and adds one row per WoUgoData, keeping that object in the row's Tag. When a
 * category, line-flag or description cell changes, the handler updates that same object. It then
 * looks up the block id by file and UGO name and pushes the whole object through IWoUgoManager.
 * _loaded keeps the handler from reacting to the values set while rows are being filled.
 */
using System;
using System.Windows.Forms;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.UgoBase;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Acad
{
	public sealed class AllUgoForm : Form
	{
		private readonly IUgoDataBankComponent _ugoDataBankComponent;
		private readonly IUgoBaseComponent _ugoBaseComponent;
		private readonly IWoUgoManager _woUgoManager;
		/// <summary>
		/// Stays false until LoadUgo has added all rows, so the CellValueChanged events raised by
		/// filling cells are ignored.
		/// </summary>
		private bool _loaded;

		private System.ComponentModel.IContainer components;
		private DataGridView dataGridView;
		private DataGridViewTextBoxColumn typeNameColumn;
		private DataGridViewTextBoxColumn blockNameColumn;
		private DataGridViewTextBoxColumn CategoryColumn;
		private DataGridViewTextBoxColumn DescColumn;
		private DataGridViewCheckBoxColumn isLineColumn;
		private DataGridViewImageColumn imageColumn;

		public AllUgoForm()
		{
			_ugoDataBankComponent = CwPlatform.ResolveNotNull<IUgoDataBankComponent>();
			_ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
			_woUgoManager = CwPlatform.ResolveNotNull<IWoUgoManager>();
			// Must run before LoadUgo, which needs dataGridView and the column indices that are
			// created here.
			InitializeComponent();
			LoadUgo();
		}

		private void LoadUgo()
		{
			// Reloading first means UgoList reflects the current state of the base rather than an
			// earlier snapshot.
			_ugoBaseComponent.ReloadUgoBase();
			WoUgoData[] ugoBaseContent = _ugoBaseComponent.UgoList;
			foreach (WoUgoData ugoData in ugoBaseContent)
			{
				// Rows.Add() with no arguments appends an empty row and returns its index, which
				// is then used to fetch the row itself.
				var newRow = dataGridView.Rows[dataGridView.Rows.Add()];
				newRow.Cells[typeNameColumn.Index].Value = _ugoDataBankComponent.GetUgoText(ugoData.UgoElemTypeId);
				newRow.Cells[blockNameColumn.Index].Value = ugoData.UgoName;
				newRow.Cells[CategoryColumn.Index].Value = ugoData.UgoCatalogPath;
				newRow.Cells[isLineColumn.Index].Value = ugoData.UgoModifier;
				newRow.Cells[DescColumn.Index].Value = ugoData.UgoElemDesc;
				newRow.Cells[imageColumn.Index].Value = ugoData.PreviewImageView();

				// The Tag holds the same WoUgoData instance, so later edits change this object
				// directly.
				newRow.Tag = ugoData;
			}
			_loaded = true;
		}

		private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// A negative row index comes from the header row, which has no Tag to cast.
			if (!_loaded || e.RowIndex < 0) return;

			var column = dataGridView.Columns[e.ColumnIndex];
			var row = dataGridView.Rows[e.RowIndex];
			var ugoData = (WoUgoData)row.Tag;

			// Type and block-name edits change nothing in ugoData, yet the block data is still
			// written after the branches.
			if (column == typeNameColumn)
			{
			}
			else if (column == blockNameColumn)
			{
			}
			else if (column == CategoryColumn)
			{
				ugoData.UgoCatalogPath = Convert.ToString(row.Cells[column.Index].Value);
			}
			else if (column == isLineColumn)
			{
				ugoData.UgoModifier = (bool)row.Cells[column.Index].Value;
			}
			else if (column == DescColumn)
			{
				// The trimmed text is stored, so leading and trailing spaces typed into the cell
				// do not reach the block data.
				ugoData.UgoElemDesc = row.Cells[column.Index].Value.ToString().Trim();
			}
			Acad.ObjectId ugoId = default;
			// The block is found by the file name and the UGO name, and the whole ugoData is then
			// written to it rather than just the edited field.
			_woUgoManager.GetUgoId(out ugoId, ugoData.FileName, ugoData.UgoName);
			_woUgoManager.SetBlockUgoData(ugoId, ugoData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.dataGridView = new DataGridView();
			this.typeNameColumn = new DataGridViewTextBoxColumn();
			this.blockNameColumn = new DataGridViewTextBoxColumn();
			this.CategoryColumn = new DataGridViewTextBoxColumn();
			this.DescColumn = new DataGridViewTextBoxColumn();
			this.isLineColumn = new DataGridViewCheckBoxColumn();
			this.imageColumn = new DataGridViewImageColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AllowUserToOrderColumns = true;
			this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
				this.typeNameColumn,
				this.blockNameColumn,
				this.CategoryColumn,
				this.DescColumn,
				this.isLineColumn,
				this.imageColumn});
			this.dataGridView.Dock = DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(0, 0);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.Size = new System.Drawing.Size(788, 422);
			this.dataGridView.TabIndex = 0;
			this.dataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
			// 
			// typeNameColumn
			// 
			this.typeNameColumn.HeaderText = LocalizationManager.Localize(PlatformLocalizationDictionary.Тип);
			this.typeNameColumn.Name = "typeNameColumn";
			// 
			// blockNameColumn
			// 
			this.blockNameColumn.HeaderText = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Блок);
			this.blockNameColumn.Name = "blockNameColumn";
			// 
			// CategoryColumn
			// 
			this.CategoryColumn.HeaderText = LocalizationManager.Localize(PlatformLocalizationDictionary.Категория);
			this.CategoryColumn.Name = "CategoryColumn";
			// 
			// DescColumn
			// 
			this.DescColumn.HeaderText = LocalizationManager.Localize(PlatformLocalizationDictionary.Описание);
			this.DescColumn.Name = "DescColumn";
			// 
			// isLineColumn
			// 
			this.isLineColumn.HeaderText = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Линия);
			this.isLineColumn.Name = "isLineColumn";
			// 
			// imageColumn
			// 
			this.imageColumn.HeaderText = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Вид);
			this.imageColumn.Name = "imageColumn";
			// 
			// AllUgoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(788, 422);
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Controls.Add(this.dataGridView);
			this.Name = "AllUgoForm";
			this.Text = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Условно_графическиеОбозначения);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
