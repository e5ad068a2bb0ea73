using System.Windows.Forms;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.SCS.CableGrooming
{
    partial class ScsGroomingForm
    {
        private System.ComponentModel.IContainer components;
        private TabControl _tabControl;
        private TabPage _settingsTab;
        private TabPage _groomingTab;
        private Button _closeButton;
        private Prisarix.Studio.Forms.PropertyGridControl _propertyGridControl;
        private SplitContainer _splitContainer1;
        private Prisarix.Studio.Forms.TreeControl _segmentsTreeControl;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Prisarix.Studio.Forms.TreeControl _cableTreeControl;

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
            components = new System.ComponentModel.Container();
            _tabControl = new TabControl();
            _settingsTab = new TabPage();
            _propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            _groomingTab = new TabPage();
            _splitContainer1 = new SplitContainer();
            groupBox1 = new GroupBox();
            _segmentsTreeControl = new Prisarix.Studio.Forms.TreeControl();
            groupBox2 = new GroupBox();
            _cableTreeControl = new Prisarix.Studio.Forms.TreeControl();
            _closeButton = new Button();
            _tabControl.SuspendLayout();
            _settingsTab.SuspendLayout();
            _groomingTab.SuspendLayout();
            _splitContainer1.Panel1.SuspendLayout();
            _splitContainer1.Panel2.SuspendLayout();
            _splitContainer1.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // _tabControl
            // 
            _tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                                 | AnchorStyles.Left | AnchorStyles.Right;
            _tabControl.Controls.Add(_settingsTab);
            _tabControl.Controls.Add(_groomingTab);
            _tabControl.Location = new System.Drawing.Point(-1, 1);
            _tabControl.Name = "_tabControl";
            _tabControl.SelectedIndex = 0;
            _tabControl.Size = new System.Drawing.Size(643, 443);
            _tabControl.TabIndex = 0;
            // 
            // _settingsTab
            // 
            _settingsTab.Controls.Add(_propertyGridControl);
            _settingsTab.Location = new System.Drawing.Point(4, 22);
            _settingsTab.Name = "_settingsTab";
            _settingsTab.Padding = new Padding(3);
            _settingsTab.Size = new System.Drawing.Size(635, 417);
            _settingsTab.TabIndex = 0;
            _settingsTab.Text = StudioKitLocalizationDictionary.Settings.GetLocalizedString();
            _settingsTab.UseVisualStyleBackColor = true;
            // 
            // _propertyGridControl
            // 
            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.HelpVisible = true;
            _propertyGridControl.IsReadOnly = false;
            _propertyGridControl.Location = new System.Drawing.Point(3, 3);
            _propertyGridControl.Name = "_propertyGridControl";
            _propertyGridControl.SelectedObject = null;
            _propertyGridControl.SelectedObjects = new object[0];
            _propertyGridControl.ShowToolStrip = false;
            _propertyGridControl.Size = new System.Drawing.Size(629, 411);
            _propertyGridControl.TabIndex = 0;
            // 
            // _groomingTab
            // 
            _groomingTab.Controls.Add(_splitContainer1);
            _groomingTab.Location = new System.Drawing.Point(4, 22);
            _groomingTab.Name = "_groomingTab";
            _groomingTab.Padding = new Padding(3);
            _groomingTab.Size = new System.Drawing.Size(635, 417);
            _groomingTab.TabIndex = 1;
            _groomingTab.Text = WireCommonLocalizationDictionary.Grooming.GetLocalizedString();
            _groomingTab.UseVisualStyleBackColor = true;
            // 
            // _splitContainer1
            // 
            _splitContainer1.Dock = DockStyle.Fill;
            _splitContainer1.Location = new System.Drawing.Point(3, 3);
            _splitContainer1.Name = "_splitContainer1";
            _splitContainer1.Panel1.Controls.Add(groupBox1);
            _splitContainer1.Panel2.Controls.Add(groupBox2);
            _splitContainer1.Size = new System.Drawing.Size(629, 411);
            _splitContainer1.SplitterDistance = 209;
            _splitContainer1.TabIndex = 0;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_segmentsTreeControl);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(209, 411);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = WireCommonLocalizationDictionary.Segments.GetLocalizedString();
            // 
            // _segmentsTreeControl
            // 
            _segmentsTreeControl.Dock = DockStyle.Fill;
            _segmentsTreeControl.EditTextOnF2 = false;
            _segmentsTreeControl.Location = new System.Drawing.Point(3, 41);
            _segmentsTreeControl.Name = "_segmentsTreeControl";
            _segmentsTreeControl.PropertyGrid = null;
            _segmentsTreeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            _segmentsTreeControl.ShowColapseChildrenButton = false;
            _segmentsTreeControl.ShowImages = true;
            _segmentsTreeControl.ShowItemImage = true;
            _segmentsTreeControl.ShowNodeToolTips = true;
            _segmentsTreeControl.Size = new System.Drawing.Size(203, 367);
            _segmentsTreeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _segmentsTreeControl.SortTable = null;
            _segmentsTreeControl.TabIndex = 0;
            _segmentsTreeControl.SelectedItemChanged += _segmentsTreeControl_SelectedItemChanged;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(_cableTreeControl);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(416, 411);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = WireCommonLocalizationDictionary.Cables.GetLocalizedString();
            // 
            // _cableTreeControl
            // 
            _cableTreeControl.Dock = DockStyle.Fill;
            _cableTreeControl.EditTextOnF2 = false;
            _cableTreeControl.Location = new System.Drawing.Point(3, 16);
            _cableTreeControl.Name = "_cableTreeControl";
            _cableTreeControl.PropertyGrid = null;
            _cableTreeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            _cableTreeControl.ShowColapseChildrenButton = false;
            _cableTreeControl.ShowImages = true;
            _cableTreeControl.ShowItemImage = false;
            _cableTreeControl.ShowNodeToolTips = true;
            _cableTreeControl.Size = new System.Drawing.Size(410, 392);
            _cableTreeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _cableTreeControl.SortTable = null;
            _cableTreeControl.TabIndex = 0;
            // 
            // _closeButton
            // 
            _closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _closeButton.Location = new System.Drawing.Point(563, 446);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new System.Drawing.Size(75, 23);
            _closeButton.TabIndex = 0;
            _closeButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Close);
            _closeButton.UseVisualStyleBackColor = true;
            _closeButton.Click += _closeButton_Click;
            // 
            // ScsGroomingForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(641, 470);
            MinimumSize = new System.Drawing.Size(300, 200);
            Controls.Add(_closeButton);
            Controls.Add(_tabControl);
            MinimizeBox = false;
            Name = "ScsGroomingForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = WireCommonLocalizationDictionary.CableGrooming.GetLocalizedString();
            _tabControl.ResumeLayout(false);
            _settingsTab.ResumeLayout(false);
            _groomingTab.ResumeLayout(false);
            _splitContainer1.Panel1.ResumeLayout(false);
            _splitContainer1.Panel2.ResumeLayout(false);
            _splitContainer1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
