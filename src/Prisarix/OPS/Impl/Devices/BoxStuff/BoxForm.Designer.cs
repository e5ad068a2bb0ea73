namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    internal partial class BoxForm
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
            this.components = new System.ComponentModel.Container();
            this._saveFormPosition = new Studio.Forms.SaveFormPosition(this.components);
            this._closeBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._treeControl = new Prisarix.CAE.GUI.TreeAcadObject.AcadObjectTreeControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._addContactGroup = new System.Windows.Forms.ToolStripButton();
            this._addServeSocket = new System.Windows.Forms.ToolStripButton();
            this._deleteContactGroup = new System.Windows.Forms.ToolStripButton();
            this._propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            this.groupBox1.SuspendLayout();
            this._splitContainer1.Panel1.SuspendLayout();
            this._splitContainer1.Panel2.SuspendLayout();
            this._splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeBtn.Location = new System.Drawing.Point(519, 399);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 23);
            this._closeBtn.TabIndex = 0;
            this._closeBtn.Text = Prisarix.Platform.Localization.LocalizationManager.Localize<Prisarix.PlatformLocalizationDictionary>(Prisarix.PlatformLocalizationDictionary.OK);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._splitContainer1);
            this.groupBox1.Location = new System.Drawing.Point(3, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(591, 392);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Prisarix.Platform.Localization.LocalizationManager.Localize<Prisarix.PlatformLocalizationDictionary>(Prisarix.PlatformLocalizationDictionary.GroupOfBox);
            // 
            // _splitContainer1
            // 
            this._splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer1.Location = new System.Drawing.Point(3, 16);
            this._splitContainer1.Name = "_splitContainer1";
            // 
            // _splitContainer1.Panel1
            // 
            this._splitContainer1.Panel1.Controls.Add(this._treeControl);
            this._splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // _splitContainer1.Panel2
            // 
            this._splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
            this._splitContainer1.Size = new System.Drawing.Size(585, 373);
            this._splitContainer1.SplitterDistance = 254;
            this._splitContainer1.TabIndex = 0;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.Location = new System.Drawing.Point(0, 25);
            this._treeControl.Name = "_treeControl";
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = true;
            this._treeControl.Size = new System.Drawing.Size(254, 348);
            this._treeControl.TabIndex = 6;
            this._treeControl.CheckBoxes = true;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addContactGroup,
            this._addServeSocket,
            this._deleteContactGroup});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(254, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _addContactGroup
            // 
            this._addContactGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addContactGroup.Image = global::Prisarix.OPS.Impl.Properties.Resources.AddContactGroup;
            this._addContactGroup.Name = "_addContactGroup";
            this._addContactGroup.Size = new System.Drawing.Size(23, 22);
            this._addContactGroup.Text = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.GroupContactsForm_mainToolbarAddContactGroup);
            this._addContactGroup.Click += new System.EventHandler(this._addContactGroup_Click);
            // 
            // _addServeSocket
            // 
            this._addServeSocket.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addServeSocket.Image = global::Prisarix.OPS.Impl.Properties.Resources.AddOpsSlotSocket;
            this._addServeSocket.Name = "_addServeSocket";
            this._addServeSocket.Size = new System.Drawing.Size(23, 22);
            this._addServeSocket.Text = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.GroupContactsForm_mainToolbarAddServeSocket);
            this._addServeSocket.Click += new System.EventHandler(this._addServeSocket_Click);
            // 
            // _deleteContactGroup
            // 
            this._deleteContactGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._deleteContactGroup.Image = Studio.ResourceManager.GetImage(Studio.Images.Delete);
            this._deleteContactGroup.Name = "_deleteContactGroup";
            this._deleteContactGroup.Size = new System.Drawing.Size(23, 22);
            this._deleteContactGroup.Text = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.GroupContactsForm_mainToolbarDeleteContactGroup);
            this._deleteContactGroup.Click += new System.EventHandler(this._deleteContactGroup_Click);
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGridControl.HelpVisible = true;
            this._propertyGridControl.IsReadOnly = false;
            this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = true;
            this._propertyGridControl.Size = new System.Drawing.Size(327, 373);
            this._propertyGridControl.TabIndex = 1;
            // 
            // BoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 425);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._closeBtn);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(301, 274);
            this.Name = "BoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.GroupContactsForm_mainItselfName);
            this.groupBox1.ResumeLayout(false);
            this._splitContainer1.Panel1.ResumeLayout(false);
            this._splitContainer1.Panel1.PerformLayout();
            this._splitContainer1.Panel2.ResumeLayout(false);
            this._splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Studio.Forms.SaveFormPosition _saveFormPosition;

        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.SplitContainer _splitContainer1;
        private CAE.GUI.TreeAcadObject.AcadObjectTreeControl _treeControl;
        private Studio.Forms.PropertyGridControl _propertyGridControl;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton _addContactGroup;
        private System.Windows.Forms.ToolStripButton _deleteContactGroup;
        private System.Windows.Forms.ToolStripButton _addServeSocket;
  
    }
}
