using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.UgoBase.UgoFileService
{
    partial class UgoFileWizardForm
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
            _treeControl = new Prisarix.Studio.Forms.TreeControl();
            groupBox1 = new System.Windows.Forms.GroupBox();
            _toolStrip = new System.Windows.Forms.ToolStrip();
            _addFile = new System.Windows.Forms.ToolStripButton();
            _remFile = new System.Windows.Forms.ToolStripButton();
            _closeBtn = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            _toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // _treeControl
            // 
            _treeControl.AllowDragAndDrop = false;
            _treeControl.CheckBoxes = false;
            _treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _treeControl.EditTextOnF2 = false;
            _treeControl.ExpandFilter = null;
            _treeControl.VisibilityFilter = null;
            _treeControl.IsReadOnly = false;
            _treeControl.ItemSorter = null;
            _treeControl.Location = new System.Drawing.Point(3, 41);
            _treeControl.Name = "_treeControl";
            _treeControl.PropertyGrid = null;
            _treeControl.SelectedItem = null;
            _treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            _treeControl.ShowColapseChildrenButton = false;
            _treeControl.ShowImages = true;
            _treeControl.ShowItemImage = false;
            _treeControl.ShowNodeToolTips = true;
            _treeControl.Size = new System.Drawing.Size(680, 193);
            _treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _treeControl.SortTable = null;
            _treeControl.TabIndex = 0;
            _treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox1.Controls.Add(_treeControl);
            groupBox1.Controls.Add(_toolStrip);
            groupBox1.Location = new System.Drawing.Point(4, 2);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(686, 237);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = CadToolwareLocalizationDictionary.СписокФайлов.GetLocalizedString();
            // 
            // _toolStrip
            // 
            _toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _addFile, _remFile });
            _toolStrip.Location = new System.Drawing.Point(3, 16);
            _toolStrip.Name = "_toolStrip";
            _toolStrip.Size = new System.Drawing.Size(680, 25);
            _toolStrip.TabIndex = 1;
            _toolStrip.Text = "toolStrip1";
            // 
            // _addFile
            // 
            _addFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _addFile.Image = Prisarix.Acad.Properties.Resources.ConnectUgoBaseFile;
            _addFile.Name = "_addFile";
            _addFile.Size = new System.Drawing.Size(23, 22);
            _addFile.Text = CadToolwareLocalizationDictionary.ПодключитьФайлБазыУГО.GetLocalizedString();
            _addFile.Click += _addFile_Click;
            // 
            // _remFile
            // 
            _remFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _remFile.Image = Prisarix.Acad.Properties.Resources.RemoveUgoBaseFile;
            _remFile.Name = "_remFile";
            _remFile.Size = new System.Drawing.Size(23, 22);
            _remFile.Text = CadToolwareLocalizationDictionary.ОтключитьФайлБазыУГО.GetLocalizedString();
            _remFile.Click += _remFile_Click;
            // 
            // _closeBtn
            // 
            _closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _closeBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            _closeBtn.Location = new System.Drawing.Point(602, 245);
            _closeBtn.Name = "_closeBtn";
            _closeBtn.Size = new System.Drawing.Size(88, 23);
            _closeBtn.TabIndex = 2;
            _closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Закрыть);
            _closeBtn.UseVisualStyleBackColor = true;
            _closeBtn.Click += _closeBtn_Click;
            // 
            // UgoFileWizardForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(694, 271);
            Controls.Add(_closeBtn);
            Controls.Add(groupBox1);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(205, 193);
            Name = "UgoFileWizardForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = CadToolwareLocalizationDictionary.УправлениеФайламиБазУГО.GetLocalizedString();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            _toolStrip.ResumeLayout(false);
            _toolStrip.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Prisarix.Studio.Forms.TreeControl _treeControl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _addFile;
        private System.Windows.Forms.ToolStripButton _remFile;
    }
}
