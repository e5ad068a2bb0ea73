using Prisarix.Studio.Localization;
using Prisarix.Platform.Localization;
using System.Windows.Forms;
using Studio.Kit.FormsToWpf;

namespace Prisarix.Settings
{
    partial class SettingsForm
    {
        #region UI components

        private System.ComponentModel.IContainer      components;
        private Prisarix.Studio.Forms.TreeControl     _treeControl;
        private System.Windows.Forms.Button           _closeBtn;
        private System.Windows.Forms.Panel            _buttonPanel;
        private Prisarix.Studio.Forms.SaveFormPosition saveFormPosition;
        private System.Windows.Forms.SplitContainer   _settingsFromSplitContainer;
        private System.Windows.Forms.GroupBox         groupBox1;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region UI components initialization

        private void InitializeComponent()
        {
            this.components               = new System.ComponentModel.Container();
            this._closeBtn                = new System.Windows.Forms.Button();
            this._buttonPanel             = new System.Windows.Forms.Panel();
            this._settingsFromSplitContainer = new System.Windows.Forms.SplitContainer();
            this._treeControl             = new Prisarix.Studio.Forms.TreeControl();
            this.saveFormPosition         = new Prisarix.Studio.Forms.SaveFormPosition(this.components);
            this.groupBox1                  = new System.Windows.Forms.GroupBox();

            this._buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this._settingsFromSplitContainer)).BeginInit();
            this._settingsFromSplitContainer.Panel1.SuspendLayout();
            this._settingsFromSplitContainer.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            
            //
            // _closeBtn
            //
            this._closeBtn.Anchor    = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._closeBtn.Location = new System.Drawing.Point(886, 4);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 23);
            this._closeBtn.TabIndex = 3;
            this._closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Отмена);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this.CloseBtnClick);
            //
            // _buttonPanel
            //
            this._buttonPanel.Controls.Add(this._closeBtn);
            this._buttonPanel.Dock     = System.Windows.Forms.DockStyle.Bottom;
            this._buttonPanel.Location = new System.Drawing.Point(0, 457);
            this._buttonPanel.Name     = "_buttonPanel";
            this._buttonPanel.Size     = new System.Drawing.Size(964, 30);
            this._buttonPanel.TabIndex = 5;
            //
            // _settingsFromSplitContainer
            //
            this._settingsFromSplitContainer.Dock           = System.Windows.Forms.DockStyle.Fill;
            this._settingsFromSplitContainer.Location       = new System.Drawing.Point(0, 0);
            this._settingsFromSplitContainer.Name           = "_settingsFromSplitContainer";
            this._settingsFromSplitContainer.Panel1.Controls.Add(this.groupBox1);
            this._settingsFromSplitContainer.Size           = new System.Drawing.Size(964, 457);
            this._settingsFromSplitContainer.SplitterDistance = 321;
            this._settingsFromSplitContainer.TabIndex       = 6;
            //
            // _treeControl
            //
            this._treeControl.AllowDragAndDrop         = false;
            this._treeControl.CheckBoxes               = false;
            this._treeControl.Dock                     = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.EditTextOnF2             = false;
            this._treeControl.ExpandFilter             = null;
            this._treeControl.VisibilityFilter         = null;
            this._treeControl.IsReadOnly               = false;
            this._treeControl.ItemSorter               = null;
            this._treeControl.Location                 = new System.Drawing.Point(3, 16);
            this._treeControl.Name                     = "_treeControl";
            this._treeControl.PropertyGrid             = null;
            this._treeControl.SelectedItem             = null;
            this._treeControl.SelectionMode            = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages               = false;
            this._treeControl.ShowItemImage            = false;
            this._treeControl.ShowNodeToolTips         = true;
            this._treeControl.Size                     = new System.Drawing.Size(315, 438);
            this._treeControl.Sorting                  = Prisarix.Studio.WPF.TreeControl.SortOrder.Unsorted;
            this._treeControl.SortTable                = null;
            this._treeControl.TabIndex                  = 0;
            //
            // saveFormPosition
            //
            this.saveFormPosition.OwnerForm = this;
            //
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._treeControl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(321, 457);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Настройки);

            this._settingsFromSplitContainer.Panel2MinSize   = 500;

            //
            // SettingsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 487);
            this.Controls.Add(this._settingsFromSplitContainer);
            this.Controls.Add(this._buttonPanel);
            this.MinimumSize = new System.Drawing.Size(775, 423);
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Настройки);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SettingsForm_KeyDown);
            this._buttonPanel.ResumeLayout(false);
            this._settingsFromSplitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this._settingsFromSplitContainer)).EndInit();
            this._settingsFromSplitContainer.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
