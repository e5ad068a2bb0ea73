using System.Drawing;
using System.Windows.Forms;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Properties;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Electrica.Module.RtmBase
{
    public partial class RtmBaseForm
    {
        private System.ComponentModel.IContainer components;
        private Button _close;
        private TreeControl _treeControl;
        private SplitContainer splitContainer1;
        private PropertyGridControl _propertyGridControl;
        private Button _selectBtn;
        private CheckBox _kiCB;
        private CheckBox _cosPhiCB;
        private ToolStrip toolStrip1;
        private ToolStripButton _createFolderBtn;
        private ToolStripButton _createRecordBtn;
        private ToolStripButton _saveBtn;
        private ToolStripButton _removeBtn;
        private SaveFormPosition _saveFormPosition;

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
            _close = new Button();
            _treeControl = new TreeControl();
            splitContainer1 = new SplitContainer();
            toolStrip1 = new ToolStrip();
            _createRecordBtn = new ToolStripButton();
            _createFolderBtn = new ToolStripButton();
            _saveBtn = new ToolStripButton();
            _removeBtn = new ToolStripButton();
            _propertyGridControl = new PropertyGridControl();
            _selectBtn = new Button();
            _kiCB = new CheckBox();
            _cosPhiCB = new CheckBox();
            _saveFormPosition = new SaveFormPosition(components);
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // _close
            // 
            _close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _close.Location = new Point(568, 398);
            _close.Name = "_close";
            _close.Size = new Size(75, 23);
            _close.TabIndex = 1;
            _close.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Закрыть);
            _close.UseVisualStyleBackColor = true;
            _close.Click += _close_Click;
            // 
            // _treeControl
            // 
            _treeControl.Dock = DockStyle.Fill;
            _treeControl.EditTextOnF2 = false;
            _treeControl.Location = new Point(0, 25);
            _treeControl.Name = "_treeControl";
            _treeControl.PropertyGrid = null;
            _treeControl.SelectionMode = SelectionModeEnum.Single;
            _treeControl.ShowColapseChildrenButton = false;
            _treeControl.ShowImages = true;
            _treeControl.ShowItemImage = false;
            _treeControl.ShowNodeToolTips = true;
            _treeControl.Size = new Size(419, 366);
            _treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _treeControl.SortTable = null;
            _treeControl.TabIndex = 2;
            _treeControl.MouseDoubleClick += _treeControl_TreeView_MouseDoubleClick;
            _treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.Location = new Point(2, 1);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(_treeControl);
            splitContainer1.Panel1.Controls.Add(toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(_propertyGridControl);
            splitContainer1.Size = new Size(641, 391);
            splitContainer1.SplitterDistance = 419;
            splitContainer1.TabIndex = 3;
            // 
            // _saveFormPosition
            // 
            _saveFormPosition.OwnerForm = this;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { _createRecordBtn, _createFolderBtn, _saveBtn, _removeBtn });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(419, 25);
            toolStrip1.TabIndex = 3;
            toolStrip1.Text = "toolStrip1";
            // 
            // _createRecordBtn
            // 
            _createRecordBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _createRecordBtn.Image = Resources.NewDocumentHS;
            _createRecordBtn.Name = "_createRecordBtn";
            _createRecordBtn.Size = new Size(23, 22);
            _createRecordBtn.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.ДобавитьКи);
            _createRecordBtn.Click += _createRecordBtn_Click;
            // 
            // _createFolderBtn
            // 
            _createFolderBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _createFolderBtn.Image = Resources.NewFolder;
            _createFolderBtn.Name = "_createFolderBtn";
            _createFolderBtn.Size = new Size(23, 22);
            _createFolderBtn.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.ДобавитьКатегорию);
            _createFolderBtn.Click += _createFolderBtn_Click;
            // 
            // _saveBtn
            // 
            _saveBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _saveBtn.ForeColor = SystemColors.Control;
            _saveBtn.Image = Resources.save;
            _saveBtn.Name = "_saveBtn";
            _saveBtn.Size = new Size(23, 22);
            _saveBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Сохранить);
            _saveBtn.ToolTipText = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Сохранить);
            _saveBtn.Click += _saveBtn_Click;
            // 
            // _removeBtn
            // 
            _removeBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _removeBtn.Image = Resources.Delete;
            _removeBtn.Name = "_removeBtn";
            _removeBtn.Size = new Size(23, 22);
            _removeBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Удалить);
            _removeBtn.Click += _removeBtn_Click;
            // 
            // _propertyGridControl
            // 
            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.HelpVisible = true;
            _propertyGridControl.IsReadOnly = false;
            _propertyGridControl.Location = new Point(0, 0);
            _propertyGridControl.Name = "_propertyGridControl";
            _propertyGridControl.SelectedObject = null;
            _propertyGridControl.SelectedObjects = new object[0];
            _propertyGridControl.ShowToolStrip = true;
            _propertyGridControl.Size = new Size(218, 391);
            _propertyGridControl.TabIndex = 0;
            // 
            // _selectBtn
            // 
            _selectBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _selectBtn.Enabled = false;
            _selectBtn.Location = new Point(487, 398);
            _selectBtn.Name = "_selectBtn";
            _selectBtn.Size = new Size(75, 23);
            _selectBtn.TabIndex = 4;
            _selectBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Выбрать);
            _selectBtn.UseVisualStyleBackColor = true;
            _selectBtn.Click += _selectBtn_Click;
            // 
            // _kiCB
            // 
            _kiCB.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _kiCB.AutoSize = true;
            _kiCB.Checked = true;
            _kiCB.CheckState = CheckState.Checked;
            _kiCB.Location = new Point(13, 399);
            _kiCB.Name = "_kiCB";
            _kiCB.Size = new Size(41, 17);
            _kiCB.TabIndex = 5;
            _kiCB.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.КИ);
            _kiCB.UseVisualStyleBackColor = true;
            // 
            // _cosPhiCB
            // 
            _cosPhiCB.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _cosPhiCB.AutoSize = true;
            _cosPhiCB.Checked = true;
            _cosPhiCB.CheckState = CheckState.Checked;
            _cosPhiCB.Location = new Point(83, 399);
            _cosPhiCB.Name = "_cosPhiCB";
            _cosPhiCB.Size = new Size(62, 17);
            _cosPhiCB.TabIndex = 6;
            _cosPhiCB.Text = "Cos Phi";
            _cosPhiCB.UseVisualStyleBackColor = true;
            // 
            // RtmBaseForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(645, 423);
            Controls.Add(_cosPhiCB);
            Controls.Add(_kiCB);
            Controls.Add(_selectBtn);
            Controls.Add(splitContainer1);
            Controls.Add(_close);
            MinimizeBox = false;
            MinimumSize = new Size(455, 352);
            Name = "RtmBaseForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.БазаКи_ДляРасчетаПоРТМ36_18_32_4_92_);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
