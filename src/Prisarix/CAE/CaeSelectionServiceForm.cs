/*
 * A modal picker that shows a tree of items and returns the one the user chose through
 * SelectedItem. SetRoot must be called before showing to fill the tree. The choose button is
 * usable only while a CaeSelectionItem is selected. Choosing, double-clicking such an item, or
 * cancelling all close the form and leave SelectedItem set, or null on cancel.
 */
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Studio.Kit.FormsToWpf;
using System;
using System.Windows.Forms;
using Prisarix.CAE.Localization;

namespace Prisarix.CAE
{
    internal class CaeSelectionServiceForm : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Button _chooseBtn;
        private Button _closeBtn;
        private Prisarix.Studio.Forms.TreeControl _treeControl;

        public CaeSelectionServiceForm()
        {
            InitializeComponent();
            // The double-click handler is attached here rather than in InitializeComponent, while
            // the selection-change handler is attached there.
            _treeControl.DblClick += _treeControl_TreeView_MouseDoubleClick;
            // Set after InitializeComponent, which sets ShowInTaskbar to false, so this later
            // value is the one that applies.
            ShowInTaskbar = true;
        }

        public void SetRoot(ItemComposite root)
        {
            _treeControl.AddRoot(root);
            _treeControl.ExpandAll();
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            // Cancel clears any value left by an earlier double-click, so callers can treat null
            // as "nothing chosen".
            SelectedItem = null;
            Close();
        }

        private void _chooseBtn_Click(object sender, EventArgs e)
        {
            SelectedItem = _treeControl.SelectedItem as CaeSelectionItem;
            Close();
        }

        public CaeSelectionItem SelectedItem { get; set; }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Selecting a node of any other item type disables the button, so a plain grouping
            // node cannot be chosen.
            if (_treeControl.SelectedItem is CaeSelectionItem) _chooseBtn.Enabled = true; else _chooseBtn.Enabled = false;
        }

        private void _treeControl_TreeView_MouseDoubleClick(object sender, EventArgs eventArgs)
        {
            SelectedItem = _treeControl.SelectedItem as CaeSelectionItem;
            // A double-click on a node that is not a CaeSelectionItem stores null and keeps the
            // form open.
            if (SelectedItem != null) Close();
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
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this._chooseBtn = new System.Windows.Forms.Button();
            this._closeBtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._treeControl);
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 229);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.ВыборОбъектов);
            // 
            // _treeControl
            // 
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.ExpandFilter = null;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new System.Drawing.Point(3, 16);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(382, 210);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.TabIndex = 0;
            this._treeControl.SelectedItemChanged += new System.EventHandler(_treeControl_SelectedItemChanged);
            // 
            // _chooseBtn
            // 
            this._chooseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._chooseBtn.Enabled = false;
            this._chooseBtn.Location = new System.Drawing.Point(206, 237);
            this._chooseBtn.Name = "_chooseBtn";
            this._chooseBtn.Size = new System.Drawing.Size(89, 23);
            this._chooseBtn.TabIndex = 1;
            this._chooseBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ВыбратьOK);
            this._chooseBtn.UseVisualStyleBackColor = true;
            this._chooseBtn.Click += new System.EventHandler(this._chooseBtn_Click);
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeBtn.Location = new System.Drawing.Point(301, 237);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(89, 23);
            this._closeBtn.TabIndex = 2;
            this._closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ОтменаCancel);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // CaeSelectionServiceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 270);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this._chooseBtn);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CaeSelectionServiceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.ВыборОбъектов);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
