using Prisarix.Platform.Localization;

namespace Prisarix.Studio.Forms
{
    partial class DataGridObjectSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            DataGrid = new DataGridObjects();
            _groupBox = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            _okBtn = new System.Windows.Forms.Button();
            _groupBox.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // DataGrid
            // 
            DataGrid.AllowUserToAddRows = false;
            DataGrid.AllowUserToResizeColumns = false;
            DataGrid.AllowUserToResizeRows = false;
            DataGrid.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            DataGrid.ColumnHeadersVisible = true;
            DataGrid.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.AutoSize;
            DataGrid.ConfigPath = null;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            DataGrid.DefaultCellStyle = dataGridViewCellStyle1;
            DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            DataGrid.HasPropertiesBtn = false;
            DataGrid.Location = new System.Drawing.Point(3, 16);
            DataGrid.MultiSelect = false;
            DataGrid.RowHeadersVisible = false;
            DataGrid.RowHeadersWidth = 41;
            DataGrid.SelectedObject = null;
            DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            DataGrid.ShowHeaders = true;
            DataGrid.ShowPopupMenu = false;
            DataGrid.ShowPropertyPage = false;
            DataGrid.ShowToolStrip = false;
            DataGrid.Size = new System.Drawing.Size(589, 157);
            DataGrid.TabIndex = 0;
            DataGrid.DataGridView.CellDoubleClick += DataGrid_CellDoubleClick;
            // 
            // DataGrid.ToolStrip
            // 
            DataGrid.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            DataGrid.ToolStrip.Location = new System.Drawing.Point(0, 0);
            DataGrid.ToolStrip.Name = "_toolStrip";
            DataGrid.ToolStrip.Size = new System.Drawing.Size(200, 25);
            DataGrid.ToolStrip.TabIndex = 0;
            DataGrid.ToolStrip.Text = "toolStrip1";
            DataGrid.ToolStrip.Visible = false;
            // 
            // _groupBox
            // 
            _groupBox.Controls.Add(DataGrid);
            _groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _groupBox.Location = new System.Drawing.Point(3, 3);
            _groupBox.Name = "_groupBox";
            _groupBox.Size = new System.Drawing.Size(595, 176);
            _groupBox.TabIndex = 1;
            _groupBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_groupBox, 0, 0);
            tableLayoutPanel1.Controls.Add(_okBtn, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            tableLayoutPanel1.Size = new System.Drawing.Size(601, 211);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // _okBtn
            // 
            _okBtn.Dock = System.Windows.Forms.DockStyle.Right;
            _okBtn.Location = new System.Drawing.Point(523, 185);
            _okBtn.Name = "_okBtn";
            _okBtn.Size = new System.Drawing.Size(75, 23);
            _okBtn.TabIndex = 2;
            _okBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Ok);
            _okBtn.UseVisualStyleBackColor = true;
            _okBtn.Click += _okBtn_Click;
            // 
            // DataGridObjectSelectorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(601, 211);
            Controls.Add(tableLayoutPanel1);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(395, 230);
            Name = "DataGridObjectSelectorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            _groupBox.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);

            components = new System.ComponentModel.Container();
            _saveFormPosition = new SaveFormPosition(components) { OwnerForm = this };
        }

        #endregion

        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button _okBtn;
        private SaveFormPosition _saveFormPosition;
    }
}
