using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
    partial class CaeHeightSettingsControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._dataGridObjecs = new Prisarix.Studio.Forms.DataGridObjects();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._dataGridObjecs);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Location = new System.Drawing.Point(0, 0);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(229, 227);
            this._groupBox.TabIndex = 1;
            this._groupBox.TabStop = false;
            this._groupBox.Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ВысотыПоУмолчанию.GetLocalizedString();
            // 
            // _dataGridObjecs
            // 
            this._dataGridObjecs.AllowUserToAddRows = false;
            this._dataGridObjecs.AllowUserToResizeColumns = false;
            this._dataGridObjecs.AllowUserToResizeRows = false;
            this._dataGridObjecs.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridObjecs.ColumnHeadersVisible = true;
            this._dataGridObjecs.ColumnSizeType = Prisarix.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum.Normal;
            this._dataGridObjecs.ConfigPath = null;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridObjecs.DefaultCellStyle = dataGridViewCellStyle8;
            this._dataGridObjecs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridObjecs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dataGridObjecs.HasPropertiesBtn = false;
            this._dataGridObjecs.Location = new System.Drawing.Point(3, 16);
            this._dataGridObjecs.MultiSelect = false;
            this._dataGridObjecs.Name = "_dataGridObjecs";
            this._dataGridObjecs.RowHeadersVisible = false;
            this._dataGridObjecs.RowHeadersWidth = 41;
            this._dataGridObjecs.SelectedObject = null;
            this._dataGridObjecs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dataGridObjecs.ShowHeaders = true;
            this._dataGridObjecs.ShowPopupMenu = false;
            this._dataGridObjecs.ShowPropertyPage = false;
            this._dataGridObjecs.ShowToolStrip = false;
            this._dataGridObjecs.Size = new System.Drawing.Size(223, 208);
            this._dataGridObjecs.TabIndex = 0;
            // 
            // CaeHeightSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.Name = "CaeHeightSettingsControl";
            this.Size = new System.Drawing.Size(229, 227);
            this._groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _groupBox;
        private Studio.Forms.DataGridObjects _dataGridObjecs;


    }
}
