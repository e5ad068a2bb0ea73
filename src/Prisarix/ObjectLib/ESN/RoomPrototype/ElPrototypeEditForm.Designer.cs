namespace Prisarix.ObjectLib.ESN.RoomPrototype
{
    partial class ElPrototypeEditForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElPrototypeEditForm));
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._newBtn = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this._saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._addToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            this._closeBtn = new System.Windows.Forms.Button();
            this._chooseButton = new System.Windows.Forms.Button();
            this._saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._newBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // _treeControl
            // 
            this._treeControl.AllowDragAndDrop = false;
            this._treeControl.CheckBoxes = false;
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.ExpandFilter = null;
            this._treeControl.IsReadOnly = false;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new System.Drawing.Point(0, 25);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.OneSelection;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(370, 412);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._treeControl);
            this.splitContainer1.Panel1.Controls.Add(this._newBtn);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
            this.splitContainer1.Size = new System.Drawing.Size(716, 437);
            this.splitContainer1.SplitterDistance = 370;
            this.splitContainer1.TabIndex = 1;
            // 
            // _newBtn
            // 
            this._newBtn.ImeMode = System.Windows.Forms.ImeMode.On;
            this._newBtn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this._saveToolStripButton,
            this.toolStripSeparator1,
            this._addToolStripButton,
            this._deleteToolStripButton});
            this._newBtn.Location = new System.Drawing.Point(0, 0);
            this._newBtn.Name = "_newBtn";
            this._newBtn.Size = new System.Drawing.Size(370, 25);
            this._newBtn.TabIndex = 1;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.NewDocumentHS;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.Studio.Localization.StudioKitLocalizationDictionary.CreateNew);
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.Studio.Localization.StudioKitLocalizationDictionary.OpenMenuText);
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // _saveToolStripButton
            // 
            this._saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._saveToolStripButton.Image = global::Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.save;
            this._saveToolStripButton.Name = "_saveToolStripButton";
            this._saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._saveToolStripButton.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Save);
            this._saveToolStripButton.Click += new System.EventHandler(this._saveToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _addToolStripButton
            // 
            this._addToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addToolStripButton.Image = global::Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.Add;
            this._addToolStripButton.Name = "_addToolStripButton";
            this._addToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._addToolStripButton.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Add);
            this._addToolStripButton.Click += new System.EventHandler(this._addToolStripButton_Click);
            // 
            // _deleteToolStripButton
            // 
            this._deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._deleteToolStripButton.Image = global::Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.Erase;
            this._deleteToolStripButton.Name = "_deleteToolStripButton";
            this._deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._deleteToolStripButton.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Delete);
            this._deleteToolStripButton.Click += new System.EventHandler(this._deleteToolStripButton_Click);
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
            this._propertyGridControl.ShowToolStrip = false;
            this._propertyGridControl.Size = new System.Drawing.Size(342, 437);
            this._propertyGridControl.TabIndex = 0;
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeBtn.Location = new System.Drawing.Point(644, 445);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 23);
            this._closeBtn.TabIndex = 2;
            this._closeBtn.Text = global::Prisarix.Platform.Localization.LocalizationManager.Localize(Prisarix.PlatformLocalizationDictionary.Close);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // _chooseButton
            // 
            this._chooseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._chooseButton.Enabled = false;
            this._chooseButton.Location = new System.Drawing.Point(563, 445);
            this._chooseButton.Name = "_chooseButton";
            this._chooseButton.Size = new System.Drawing.Size(75, 23);
            this._chooseButton.TabIndex = 3;
            this._chooseButton.Text = global::Prisarix.Platform.Localization.LocalizationManager.Localize(Prisarix.PlatformLocalizationDictionary.Select);
            this._chooseButton.UseVisualStyleBackColor = true;
            this._chooseButton.Visible = false;
            this._chooseButton.Click += new System.EventHandler(this._chooseButton_Click);
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // ElPrototypeEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeBtn;
            this.ClientSize = new System.Drawing.Size(721, 473);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this._chooseButton);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ElPrototypeEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PrototypLoads);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this._newBtn.ResumeLayout(false);
            this._newBtn.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Studio.Forms.TreeControl _treeControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip _newBtn;
        private System.Windows.Forms.ToolStripButton _addToolStripButton;
        private System.Windows.Forms.ToolStripButton _deleteToolStripButton;
        private Studio.Forms.PropertyGridControl _propertyGridControl;
        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton _saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button _chooseButton;
        private Studio.Forms.SaveFormPosition _saveFormPosition;
    }
}
