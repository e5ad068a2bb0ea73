using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using TreeControl = Studio.Kit.FormsToWpf.FormsToWpfTreeControl;

namespace Prisarix.CAE.Report.UgoList
{
    internal sealed partial class UgoListSettingsForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Prisarix.Studio.Forms.TreeControl _treeControl;
        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton _downBtn;
        private System.Windows.Forms.ToolStripButton _upBtn;
        private Prisarix.Studio.Forms.SaveFormPosition _saveFormPosition;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this._closeBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._downBtn = new System.Windows.Forms.ToolStripButton();
            this._upBtn = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._closeBtn, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(289, 241);
            // 
            // saveFormPosition
            // 
            _saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition();
            this._saveFormPosition.OwnerForm = this;
            // 
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _closeBtn
            // 
            this._closeBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this._closeBtn.Location = new System.Drawing.Point(211, 214);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 24);
            this._closeBtn.TabIndex = 2;
            this._closeBtn.Text = Prisarix.Platform.Localization.LocalizationManager
                .Localize(PlatformLocalizationDictionary.Закрыть);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._treeControl);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(283, 205);
            this.panel1.TabIndex = 3;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(0, 25);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.SingleSelect;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = false;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(283, 180);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.Unsorted;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 1;
            this._treeControl.CheckBoxes = true;
            this._treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._downBtn,
            this._upBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(283, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _downBtn
            // 
            this._downBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._downBtn.Enabled = false;
            this._downBtn.Image = global::Prisarix.CAE.Properties.Resources.Down;
            this._downBtn.Name = "_downBtn";
            this._downBtn.Size = new System.Drawing.Size(23, 22);
            this._downBtn.Text = CaeProjectLocalizationDictionary
                .ОпуститьЭлемент.GetLocalizedString();
            this._downBtn.Click += new System.EventHandler(this._downBtn_Click);
            // 
            // _upBtn
            // 
            this._upBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._upBtn.Enabled = false;
            this._upBtn.Image = global::Prisarix.CAE.Properties.Resources.Up;
            this._upBtn.Name = "_upBtn";
            this._upBtn.Size = new System.Drawing.Size(23, 22);
            this._upBtn.Text = CaeProjectLocalizationDictionary
                .ПоднятьЭлемент.GetLocalizedString();
            this._upBtn.Click += new System.EventHandler(this._upBtn_Click);
            // 
            // UgoListSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 241);
            this.MinimumSize = new System.Drawing.Size(280, 200);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UgoListSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = CaeProjectLocalizationDictionary
                .НастройкаДокумента.GetLocalizedString();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
