using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    partial class BoxContactGroupViewerForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._saveFormPosition = new SaveFormPosition(this.components);
            this._treeControl = new TreeControl();
            this._createContactGroup = new Button();
            this._cancelBtn = new Button();
            this._chooseBtn = new Button();
            this.SuspendLayout();
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // _treeControl
            // 
            this._treeControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(0, 1);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = SelectionModeEnum.Single;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = true;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(370, 282);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 7;
            this._treeControl.CheckBoxes = true;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // _createContactGroup
            // 
            this._createContactGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._createContactGroup.Location = new System.Drawing.Point(0, 289);
            this._createContactGroup.Name = "_createContactGroup";
            this._createContactGroup.Size = new System.Drawing.Size(166, 23);
            this._createContactGroup.TabIndex = 8;
            this._createContactGroup.Text = ObjectLibOpsLocalizationDictionary.CreateContactGroup.GetLocalizedString();
            this._createContactGroup.UseVisualStyleBackColor = true;
            this._createContactGroup.Click += new System.EventHandler(this._createContactGroup_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._cancelBtn.Location = new System.Drawing.Point(295, 289);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 9;
            this._cancelBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Cancel);
            this._cancelBtn.UseVisualStyleBackColor = true;
            this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
            // 
            // _chooseBtn
            // 
            this._chooseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._chooseBtn.Enabled = false;
            this._chooseBtn.Location = new System.Drawing.Point(214, 289);
            this._chooseBtn.Name = "_chooseBtn";
            this._chooseBtn.Size = new System.Drawing.Size(75, 23);
            this._chooseBtn.TabIndex = 10;
            this._chooseBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Choose);
            this._chooseBtn.UseVisualStyleBackColor = true;
            this._chooseBtn.Click += new System.EventHandler(this._chooseBtn_Click);
            // 
            // BoxContactGroupViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 315);
            this.Controls.Add(this._chooseBtn);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._createContactGroup);
            this.Controls.Add(this._treeControl);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(387, 353);
            this.Name = "BoxContactGroupViewerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ObjectLibOpsLocalizationDictionary.ContactGroupViewerTitle.GetLocalizedString();
            this.ResumeLayout(false);
        }

        #endregion

        private SaveFormPosition _saveFormPosition;
        private Button _createContactGroup;
        private TreeControl _treeControl;
        private Button _chooseBtn;
        private Button _cancelBtn;
    }
}
