/*
 * Modal form that fills a drop-down with the given tables and, when one is picked, binds its
 * records into the grid and shows its name and description. The Save button calls the wizard's
 * Save; with closeOnSave the button is relabelled OK and also closes the form. The layout is five
 * rows by two columns, with the fourth row stretching to hold the grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.CAE.Model.TableService
{
	public sealed class TableEditor : Form
	{
		private readonly ITableServiceWizard _wizard;
		private readonly bool _closeOnSave;

		private IContainer components;
		private TableLayoutPanel _tableLayoutPanel;
		private DataGridObjects _dataGridObjects;
		private ComboBox _comboBox;
		private Button _saveButton;
		private Label _tableNameLabel;
		private Label _tableDescLabel;
		private Label _tableName;
		private Label _tableDesc;

		public TableEditor(List<ICaeColumnInfoTable> list, ITableServiceWizard wizard,bool closeOnSave=false)
		{
			// Must run first: it creates the controls and wires the SelectedIndexChanged handler
			// that the selection below relies on.
			InitializeComponent();
			if (closeOnSave)
			{
				_saveButton.Text = Platform.Localization.LocalizationManager.Localize(PlatformLocalizationDictionary.BtnOk);
			}

			_wizard = wizard;
			_closeOnSave = closeOnSave;
			_comboBox.Items.AddRange(list.ToArray());
			// Setting index 0 raises SelectedIndexChanged, which binds the first table; an empty
			// list leaves the grid and labels blank.
			if (list.Count != 0)
				_comboBox.SelectedIndex = 0;
		}

		private void _comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_comboBox.SelectedItem is ICaeColumnInfoTable info)
			{
				// Tables marked with ICaeDisallowAddRowsTable get a grid that refuses new items;
				// all others allow them.
				_dataGridObjects.AllowUserToAddItems = info is not ICaeDisallowAddRowsTable;
				_dataGridObjects.SetData(info.TypeOfRecord, info.RecordList);
				_tableName.Text = info.TableName;
				_tableDesc.Text = info.Description;
			}
		}

		private void _saveButton_Click(object sender, System.EventArgs e)
		{
			_wizard.Save();
			if(_closeOnSave)
				Close();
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
			_tableLayoutPanel = new TableLayoutPanel();
			_comboBox = new ComboBox();
			_dataGridObjects = new DataGridObjects();
			_tableNameLabel = new Label();
			_tableDescLabel = new Label();
			_tableName = new Label();
			_tableDesc = new Label();
			_saveButton = new Button();
			_tableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _tableLayoutPanel
			// 
			_tableLayoutPanel.ColumnCount = 2;
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			_tableLayoutPanel.Controls.Add(_comboBox, 0, 0);
			_tableLayoutPanel.Controls.Add(_dataGridObjects, 0, 3);
			_tableLayoutPanel.Controls.Add(_tableNameLabel, 0, 1);
			_tableLayoutPanel.Controls.Add(_tableDescLabel, 0, 2);
			_tableLayoutPanel.Controls.Add(_tableName, 1, 1);
			_tableLayoutPanel.Controls.Add(_tableDesc, 1, 2);
			_tableLayoutPanel.Controls.Add(_saveButton, 1, 4);
			_tableLayoutPanel.Dock = DockStyle.Fill;
			_tableLayoutPanel.Location = new Point(0, 0);
			_tableLayoutPanel.Name = "_tableLayoutPanel";
			_tableLayoutPanel.RowCount = 5;
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.Size = new Size(765, 487);
			_tableLayoutPanel.TabIndex = 0;
			// 
			// _comboBox
			// 
			_tableLayoutPanel.SetColumnSpan(_comboBox, 2);
			_comboBox.Dock = DockStyle.Fill;
			_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_comboBox.FormattingEnabled = true;
			_comboBox.Location = new Point(3, 3);
			_comboBox.Name = "_comboBox";
			_comboBox.Size = new Size(759, 21);
			_comboBox.TabIndex = 1;
			_comboBox.SelectedIndexChanged += new System.EventHandler(_comboBox_SelectedIndexChanged);
			// 
			// _dataGridObjects
			// 
			_dataGridObjects.AllowUserToAddRows = true;
			_dataGridObjects.AllowUserToResizeColumns = false;
			_dataGridObjects.AllowUserToResizeRows = false;
			_dataGridObjects.BackgroundColor = SystemColors.AppWorkspace;
			_dataGridObjects.ColumnHeadersVisible = true;
			_dataGridObjects.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.None;
			_tableLayoutPanel.SetColumnSpan(_dataGridObjects, 2);
			_dataGridObjects.ConfigPath = null;
			cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cellStyle.BackColor = SystemColors.Window;
			cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			cellStyle.ForeColor = SystemColors.ControlText;
			cellStyle.SelectionBackColor = SystemColors.Highlight;
			cellStyle.SelectionForeColor = SystemColors.HighlightText;
			cellStyle.WrapMode = DataGridViewTriState.False;
			_dataGridObjects.DefaultCellStyle = cellStyle;
			_dataGridObjects.Dock = DockStyle.Fill;
			_dataGridObjects.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			_dataGridObjects.HasPropertiesBtn = false;
			_dataGridObjects.Location = new Point(3, 56);
			_dataGridObjects.MultiSelect = true;
			_dataGridObjects.Name = "_dataGridObjects";
			_dataGridObjects.RowHeadersVisible = false;
			_dataGridObjects.RowHeadersWidth = 41;
			_dataGridObjects.SelectedObject = null;
			_dataGridObjects.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			_dataGridObjects.ShowHeaders = true;
			_dataGridObjects.ShowPopupMenu = true;
			_dataGridObjects.ShowPropertyPage = true;
			_dataGridObjects.ShowToolStrip = false;
			_dataGridObjects.Size = new Size(759, 399);
			_dataGridObjects.TabIndex = 0;
			// 
			// _tableNameLabel
			// 
			_tableNameLabel.AutoSize = true;
			_tableNameLabel.Dock = DockStyle.Fill;
			_tableNameLabel.Location = new Point(3, 27);
			_tableNameLabel.Name = "_tableNameLabel";
			_tableNameLabel.Size = new Size(78, 13);
			_tableNameLabel.TabIndex = 3;
			_tableNameLabel.Text = CaeModelLocalizationDictionary.TableName.GetLocalizedString();
			// 
			// _tableDescLabel
			// 
			_tableDescLabel.AutoSize = true;
			_tableDescLabel.Dock = DockStyle.Fill;
			_tableDescLabel.Location = new Point(3, 40);
			_tableDescLabel.Name = "_tableDescLabel";
			_tableDescLabel.Size = new Size(78, 13);
			_tableDescLabel.TabIndex = 4;
			_tableDescLabel.Text = CaeModelLocalizationDictionary.TableDescription.GetLocalizedString();
			// 
			// _tableName
			// 
			_tableName.AutoSize = true;
			_tableName.Dock = DockStyle.Fill;
			_tableName.Location = new Point(87, 27);
			_tableName.Name = "_tableName";
			_tableName.Size = new Size(675, 13);
			_tableName.TabIndex = 5;
			// 
			// _tableDesc
			// 
			_tableDesc.AutoSize = true;
			_tableDesc.Dock = DockStyle.Fill;
			_tableDesc.Location = new Point(87, 40);
			_tableDesc.Name = "_tableDesc";
			_tableDesc.Size = new Size(675, 13);
			_tableDesc.TabIndex = 6;
			// 
			// _saveButton
			// 
			_saveButton.Dock = DockStyle.Right;
			_saveButton.Location = new Point(687, 461);
			_saveButton.Name = "_saveButton";
			_saveButton.Size = new Size(75, 23);
			_saveButton.TabIndex = 2;
			_saveButton.Text = Platform.Localization.LocalizationManager.Localize(PlatformLocalizationDictionary.BtnSave);
			_saveButton.UseVisualStyleBackColor = true;
			_saveButton.Click += new System.EventHandler(_saveButton_Click);
			// 
			// TableEditor
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(765, 487);
			MinimumSize = new Size(300, 200);
			Controls.Add(_tableLayoutPanel);
			Name = "TableEditor";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = CaeModelLocalizationDictionary.TableEditorCaption.GetLocalizedString();
			_tableLayoutPanel.ResumeLayout(false);
			_tableLayoutPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
