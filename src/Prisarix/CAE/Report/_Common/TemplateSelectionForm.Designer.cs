using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

#nullable disable

namespace Prisarix.CAE.Report._Common;

internal sealed partial class TemplateSelectionForm
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button _chooseBtn;
    private System.Windows.Forms.Button _cancelBtn;
    private TreeControl _treeControl;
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
        _chooseBtn = new System.Windows.Forms.Button();
        _cancelBtn = new System.Windows.Forms.Button();
        _treeControl = new TreeControl();
        _saveFormPosition = new SaveFormPosition(components);
        SuspendLayout();
        // 
        // _chooseBtn
        // 
        _chooseBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        _chooseBtn.Enabled = false;
        _chooseBtn.Location = new System.Drawing.Point(228, 221);
        _chooseBtn.Name = "_chooseBtn";
        _chooseBtn.Size = new System.Drawing.Size(75, 23);
        _chooseBtn.TabIndex = 2;
        _chooseBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Выбрать);
        _chooseBtn.UseVisualStyleBackColor = true;
        _chooseBtn.Click += _chooseBtn_Click;
        // 
        // _cancelBtn
        // 
        _cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        _cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        _cancelBtn.Location = new System.Drawing.Point(309, 221);
        _cancelBtn.Name = "_cancelBtn";
        _cancelBtn.Size = new System.Drawing.Size(75, 23);
        _cancelBtn.TabIndex = 3;
        _cancelBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Отмена);
        _cancelBtn.UseVisualStyleBackColor = true;
        _cancelBtn.Click += _cancelBtn_Click;
        // 
        // _treeControl
        // 
        _treeControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                              | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        _treeControl.EditTextOnF2 = false;
        _treeControl.Location = new System.Drawing.Point(3, 3);
        _treeControl.Name = "_treeControl";
        _treeControl.PropertyGrid = null;
        _treeControl.SelectionMode = SelectionModeEnum.Single;
        _treeControl.ShowColapseChildrenButton = false;
        _treeControl.ShowImages = true;
        _treeControl.ShowItemImage = false;
        _treeControl.ShowNodeToolTips = true;
        _treeControl.Size = new System.Drawing.Size(381, 212);
        _treeControl.Sorting = global::Prisarix.Studio.WPF.TreeControl.SortOrder.None;
        _treeControl.SortTable = null;
        _treeControl.TabIndex = 1;
        _treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
        _treeControl.DblClick += _treeControl_DblClick;
        // 
        // _saveFormPosition
        // 
        _saveFormPosition.OwnerForm = this;
        // 
        // TemplateSelectionForm
        // 
        AcceptButton = _chooseBtn;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = _cancelBtn;
        ClientSize = new System.Drawing.Size(387, 246);
        Controls.Add(_treeControl);
        Controls.Add(_cancelBtn);
        Controls.Add(_chooseBtn);
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(233, 284);
        Name = "TemplateSelectionForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = CaeProjectLocalizationDictionary.ВыборШаблонаДокумента.GetLocalizedString();
        ResumeLayout(false);
    }
}
