/*
 * Embeddable control that takes its tables from the wizard's TableList and binds the selected
 * table's records and description into a grid. The Restore defaults button asks the wizard to
 * reload the selected table's defaults and then rebinds the grid. That button starts disabled and
 * is enabled once any table is selected. There is no save button here, so persisting edits is left
 * to the code hosting the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.CAE.Model.TableService
{
	public class TableEditorControl : UserControl
	{
		private readonly ITableServiceWizard _wizard;

		private IContainer components;
		private DataGridObjects _dataGridObjects;
		private GroupBox groupBox1;
		private Button _restoreDefaultBtn;
		private Label _description;
		private ComboBox _tablesComboBox;

		public TableEditorControl(ITableServiceWizard wizard) : this(wizard, true)
		{
		}

		public TableEditorControl(ITableServiceWizard wizard, bool showPropertyPage)
		{
			InitializeComponent();
			// Set after InitializeComponent, which sets ShowPropertyPage to true, so the
			// constructor argument is the value that holds.
			_dataGridObjects.ShowPropertyPage = showPropertyPage;
			_wizard = wizard;
			_tablesComboBox.Items.AddRange(_wizard.TableList.ToArray());

			// Selecting index 0 fires the handler, which binds the first table and enables Restore
			// defaults; with no tables the button stays disabled.
			if (_wizard.TableList.Count != 0)
				_tablesComboBox.SelectedIndex = 0;
		}

		private void _restoreDefaultBtn_Click(object sender, EventArgs e)
		{
			var info = _tablesComboBox.SelectedItem as ICaeColumnInfoTable;
			if (info == null)
				return;
			_wizard.LoadDefaultTable(info);
			// SetData is called again so the grid shows the records as they stand after the
			// wizard's reload.
			_dataGridObjects.SetData(info.TypeOfRecord, info.RecordList);
		}

		private void _tablesComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_tablesComboBox.SelectedItem is ICaeColumnInfoTable info)
			{
				_dataGridObjects.AllowUserToAddItems = info is not ICaeDisallowAddRowsTable;
				_dataGridObjects.SetData(info.TypeOfRecord, info.RecordList);
				_description.Text = info.Description;
				_restoreDefaultBtn.Enabled = true;
			}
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
			groupBox1 = new GroupBox();
			_tablesComboBox = new ComboBox();
			_description = new Label();
			_restoreDefaultBtn = new Button();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// _dataGridObjects
			// 
			_dataGridObjects.AllowUserToAddRows = true;
			_dataGridObjects.AllowUserToResizeColumns = false;
			_dataGridObjects.AllowUserToResizeRows = false;
			_dataGridObjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_dataGridObjects.BackgroundColor = SystemColors.ControlLightLight;
			_dataGridObjects.ColumnHeadersVisible = true;
			_dataGridObjects.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.None;
			_dataGridObjects.ConfigPath = null;
			cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cellStyle.BackColor = SystemColors.Window;
			cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			cellStyle.ForeColor = SystemColors.ControlText;
			cellStyle.SelectionBackColor = SystemColors.Highlight;
			cellStyle.SelectionForeColor = SystemColors.HighlightText;
			cellStyle.WrapMode = DataGridViewTriState.False;
			_dataGridObjects.DefaultCellStyle = cellStyle;
			_dataGridObjects.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			_dataGridObjects.HasPropertiesBtn = false;
			_dataGridObjects.Location = new Point(6, 64);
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
			_dataGridObjects.Size = new Size(424, 159);
			_dataGridObjects.TabIndex = 1;
			// 
			// groupBox1
			// 
			groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			groupBox1.Controls.Add(_tablesComboBox);
			groupBox1.Controls.Add(_dataGridObjects);
			groupBox1.Controls.Add(_description);
			groupBox1.Location = new Point(3, 3);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(436, 229);
			groupBox1.TabIndex = 2;
			groupBox1.TabStop = false;
			groupBox1.Text = CaeModelLocalizationDictionary.Tables.GetLocalizedString();
			// 
			// _tablesComboBox
			// 
			_tablesComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_tablesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_tablesComboBox.FormattingEnabled = true;
			_tablesComboBox.Location = new Point(6, 19);
			_tablesComboBox.Name = "_tablesComboBox";
			_tablesComboBox.Size = new Size(424, 21);
			_tablesComboBox.TabIndex = 2;
			_tablesComboBox.SelectedIndexChanged += new EventHandler(_tablesComboBox_SelectedIndexChanged);
			// 
			// _description
			// 
			_description.AutoSize = true;
			_description.Location = new Point(7, 47);
			_description.Name = "_description";
			_description.Size = new Size(57, 13);
			_description.TabIndex = 3;
			_description.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Description);
			// 
			// _restoreDefaultBtn
			// 
			_restoreDefaultBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_restoreDefaultBtn.Enabled = false;
			_restoreDefaultBtn.Location = new Point(286, 238);
			_restoreDefaultBtn.Name = "_restoreDefaultBtn";
			_restoreDefaultBtn.Size = new Size(152, 23);
			_restoreDefaultBtn.TabIndex = 4;
			_restoreDefaultBtn.Text = CaeModelLocalizationDictionary.RestoreDefaults.GetLocalizedString();
			_restoreDefaultBtn.UseVisualStyleBackColor = true;
			_restoreDefaultBtn.Click += new EventHandler(_restoreDefaultBtn_Click);
			// 
			// TableEditorControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_restoreDefaultBtn);
			Controls.Add(groupBox1);
			Name = "TableEditorControl";
			Size = new Size(442, 264);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
