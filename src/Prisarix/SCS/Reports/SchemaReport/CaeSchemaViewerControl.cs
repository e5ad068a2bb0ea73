/*
 * Edits the configurations of a schema report settings object, with a tree of its root on the left
 * and a property grid on the right. SetData attaches the settings object and shows its root. The
 * add button asks the settings object for a new configuration and selects it. The delete button
 * asks for confirmation and removes the selected configuration from the root's children. Changing
 * the tree selection updates SelectedConfig, the grid, the delete button and the Select button of
 * a parent SchemaDimensionsSelectForm.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Properties;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS.Reports.SchemaReport
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class CaeSchemaViewerControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private TreeControl _treeControl;
        private ToolStrip _toolStrip;
        private ToolStripButton _addToolStripButton;
        private ToolStripButton _delToolStripButton;
        private PropertyGridControl _propertyGridControl;

        public CaeSchemaViewerControl()
        {
            InitializeComponent();
            _addToolStripButton.Image = Resources.Add;
            _delToolStripButton.Image = Resources.Erase;
        }
        CaeSchemaRootItem _root;
        /// <summary>
        /// Changes only when the tree selection changes, and is null while the root or nothing is
        /// selected.
        /// </summary>
        public SchemaConfigItem SelectedConfig { get; private set; }
        
        ISchemaReportSettings _wizard;

        /// <summary>
        /// Must run before either toolbar button is used, because both click handlers go through
        /// _wizard and _root.
        /// </summary>
        public void SetData(ISchemaReportSettings wizard, string lastSelected)        
        {
            _root = wizard.RootItem;
            _wizard = wizard;
            _treeControl.ClearTree();
            _treeControl.AddRoot(_root);
            _treeControl.ExpandAll();
        }

        void _addToolStripButton_Click(object sender, System.EventArgs e)
        {
            SchemaConfigItem newConfiguration = _wizard.CreateNewConfiguration();
            
            if (newConfiguration == null) return;
            // Selects the newly added configuration so it can be edited right away.
            _treeControl.SelectedItem = newConfiguration;

        }

        private void _delToolStripButton_Click(object sender, System.EventArgs e)
        {
            if (SelectedConfig == null) return;
            
            string format = string.Format(WireCommonLocalizationDictionary.QuestRemove.GetLocalizedString(),SelectedConfig.ConfName);
            
            var dlgRes = CwPlatform.ResolveNotNull<IMessageBox>().Show(
                format,
                WireCommonLocalizationDictionary.CaseRemoving.GetLocalizedString(), 
                MessageBoxButton.OKCancel, 
                MessageBoxImage.Question);
            
            if (dlgRes == Prisarix.Platform.PlatformIfaces.DialogResult.Cancel) return;
            
            // Only the in-memory root is changed here; the settings object writes the file after
            // the dialog closes.
            _root.Children.Remove(SelectedConfig);
        }

        private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            // Both buttons are switched off first and turned back on only when the new selection
            // is a configuration, so selecting the root leaves them disabled.
            _delToolStripButton.Enabled = false;
            var parentForm = ParentForm as SchemaDimensionsSelectForm;
            if (parentForm != null) parentForm.SelectBtn = false;
            
            SelectedConfig = _treeControl.SelectedItem as SchemaConfigItem;
            if (SelectedConfig != null)
            {
                _propertyGridControl.SelectObject (SelectedConfig);
                var selectForm = ParentForm as SchemaDimensionsSelectForm;
                if (selectForm != null) selectForm.SelectBtn = true;
                _delToolStripButton.Enabled = true;
            }
            else 
                _propertyGridControl.SelectObject (null);

        }

        /// <summary>
        /// Appends the caller's buttons after add and delete, keeping the order of the list.
        /// </summary>
        internal void AddExtraButtons(List<ToolStripButton> extraButtons)
        {
            foreach (var button in extraButtons)
            {
                _toolStrip.Items.Add(button);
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

        /// <summary>
        /// Puts the toolbar and tree in the left panel and the property grid in the right; delete
        /// starts disabled until a configuration is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new SplitContainer();
            this._treeControl = new TreeControl();
            this._toolStrip = new ToolStrip();
            this._addToolStripButton = new ToolStripButton();
            this._delToolStripButton = new ToolStripButton();
            this._propertyGridControl = new PropertyGridControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this._treeControl);
            this.splitContainer1.Panel1.Controls.Add(this._toolStrip);
            this.splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
            this.splitContainer1.Size = new System.Drawing.Size(522, 314);
            this.splitContainer1.SplitterDistance = 168;
            this.splitContainer1.TabIndex = 1;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(0, 25);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = SelectionModeEnum.Single;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(168, 289);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // _toolStrip
            // 
            this._toolStrip.Items.AddRange(new ToolStripItem[] {
            this._addToolStripButton,
            this._delToolStripButton});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(168, 25);
            this._toolStrip.TabIndex = 0;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _addToolStripButton
            // 
            this._addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._addToolStripButton.Name = "_addToolStripButton";
            this._addToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._addToolStripButton.Text = WireCommonLocalizationDictionary.CaseAddConfiguration.GetLocalizedString();
            this._addToolStripButton.Click += new System.EventHandler(this._addToolStripButton_Click);
            // 
            // _delToolStripButton
            // 
            this._delToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._delToolStripButton.Enabled = false;
            this._delToolStripButton.Name = "_delToolStripButton";
            this._delToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._delToolStripButton.Text = StudioKitLocalizationDictionary.CaseDelete.GetLocalizedString();
            this._delToolStripButton.Click += new System.EventHandler(this._delToolStripButton_Click);
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = DockStyle.Fill;
            this._propertyGridControl.HelpVisible = true;
            this._propertyGridControl.IsReadOnly = false;
            this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = true;
            this._propertyGridControl.Size = new System.Drawing.Size(350, 314);
            this._propertyGridControl.TabIndex = 0;
            // 
            // CaeSchemaViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CaeSchemaViewerControl";
            this.Size = new System.Drawing.Size(522, 314);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
