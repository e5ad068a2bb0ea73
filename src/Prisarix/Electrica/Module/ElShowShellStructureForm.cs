/*
 * Lets the user pick a cabinet from a drop-down, browse its filtered tree and either ask for the
 * selected node's connections or pick a height. SetData must run before the form is shown: it
 * fills both drop-downs, and selecting the first cabinet builds the tree through the selection
 * event. Each action button sets FormDialogResult and then closes the form, so the caller branches
 * on that value. Tree and height selections decide which buttons are enabled and store the chosen
 * node or height for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.CAE.GUI.TreeAcadObject;
using Prisarix.CAE.Localization;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica.Module;

/// <summary>
/// Dialog that shows a cabinet's connection tree or picks a mounting height; the caller reads
/// FormDialogResult, SelectedObject and SelectedHeight after it closes.
/// </summary>
internal sealed class ElShowShellStructureForm : Form
{
    internal IAcadObject _selectedObject;
    private IContainer components;
    private GroupBox groupBox1;
    private AcadObjectTreeControl _treeControl;
    private ComboBox _shellComboBox;
    private Button _closeBtn;
    private Button _showShellConnecting;
    private GroupBox groupBox2;
    private Button _selectByHeightBtn;
    private ComboBox _heightsCB;

    public ElShowShellStructureForm()
    {
        InitializeComponent();
        // The filter comes from the platform service and replaces the null filter that
        // InitializeComponent set on the tree.
        var structPropPageFilter = CwPlatform.ResolveNotNull<IStructPropPageFilter>();
        _treeControl.Filter = structPropPageFilter.TreeFilter;
        // Pressing Escape clicks the close button, so its handler sets the result to NONE.
        CancelButton = _closeBtn;
        // Overrides the ShowInTaskbar = false set in InitializeComponent, because this runs after
        // it.
        ShowInTaskbar = true;
    }

    private void _closeBtn_Click(object sender, EventArgs e)
    {
        FormDialogResult = FormDialogResultEnum.NONE;
        Close();
    }

    private void _showShellConnecting_Click(object sender, EventArgs e)
    {
        FormDialogResult = FormDialogResultEnum.SHOW_SHEL_STRUCTURE;
        Close();
    }

    /// <summary>
    /// Heights are appended without clearing, so calling this twice duplicates them; the tree is
    /// cleared before a new root is added.
    /// </summary>
    internal void SetData(List<IAcadObject> shellList, ICollection<double> heights)
    {
        _treeControl.ClearTree();
        _shellComboBox.Items.Clear();
        _shellComboBox.Items.AddRange(shellList.ToArray());
        if (shellList.Count != 0)
        {
            // Selecting index 0 raises SelectedIndexChanged, which fills the tree with the first
            // cabinet.
            _shellComboBox.SelectedIndex = 0;
        }

        foreach (var height in heights)
        {
            _heightsCB.Items.Add(height);
        }
    }

    private void _shellComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        _treeControl.ClearTree();
        // A new cabinet clears the tree selection, so the action is disabled until a node is
        // picked again.
        _showShellConnecting.Enabled = false;

        // A null selection leaves the tree empty and the show button disabled.
        if (!(_shellComboBox.SelectedItem is IAcadObject selectedAcadObject))
        {
            return;
        }

        _treeControl.AddRoot(selectedAcadObject);
        _treeControl.ExpandAll();
    }

    private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
    {
        var treeItemElectric = _treeControl.SelectedItem;
        if (treeItemElectric == null)
        {
            _showShellConnecting.Enabled = false;
            return;
        }

        // Only a feeder or a cabinet that is not a sub-board can be shown; sub-boards stay
        // disabled.
        var showPpEnabled = treeItemElectric is IFidersShell { IsSubBoard: false };

        // A feeder node enables the button even when the shell check above gave false.
        if (treeItemElectric is ElFider)
        {
            showPpEnabled = true;
        }

        _showShellConnecting.Enabled = showPpEnabled;

        // Stored even when the button stays disabled, so SelectedObject can hold a node that
        // cannot be shown.
        _selectedObject = treeItemElectric;
    }

    internal IAcadObject SelectedObject => _selectedObject;
    /// <summary>
    /// NONE is the enum's default value, so closing by the title bar before any button sets a
    /// result leaves NONE.
    /// </summary>
    internal FormDialogResultEnum FormDialogResult { get; set; }
    internal double SelectedHeight { get; set; }

    internal enum FormDialogResultEnum
    {
        NONE,
        SHOW_SHEL_STRUCTURE,
        SHOW_BY_HEIGHT,

        // Members the callers name beyond the ones above.
        CANCEL
    }

    /// <summary>
    /// This runs only after a height has been chosen, because the button starts disabled and only
    /// the heights handler enables it.
    /// </summary>
    private void _selectByHeightBtn_Click(object sender, EventArgs e)
    {
        FormDialogResult = FormDialogResultEnum.SHOW_BY_HEIGHT;
        Close();
    }

    private void _heightsCB_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Items are boxed doubles from SetData, so the unboxing cast matches them.
        SelectedHeight = (double)_heightsCB.SelectedItem;
        // Nothing disables the button again, so it stays enabled once any height is picked.
        _selectByHeightBtn.Enabled = true;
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
    /// Both action buttons start disabled here, and the handlers wired below are the only code that
    /// enables them.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(ElShowShellStructureForm));
        groupBox1 = new GroupBox();
        _showShellConnecting = new Button();
        _treeControl = new AcadObjectTreeControl();
        _shellComboBox = new ComboBox();
        _closeBtn = new Button();
        groupBox2 = new GroupBox();
        _selectByHeightBtn = new Button();
        _heightsCB = new ComboBox();
        groupBox1.SuspendLayout();
        groupBox2.SuspendLayout();
        SuspendLayout();
        // 
        // groupBox1
        // 
        groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        groupBox1.Controls.Add(_showShellConnecting);
        groupBox1.Controls.Add(_treeControl);
        groupBox1.Controls.Add(_shellComboBox);
        groupBox1.Location = new Point(2, 3);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(361, 263);
        groupBox1.TabIndex = 0;
        groupBox1.TabStop = false;
        groupBox1.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.Шкаф);
        // 
        // _showShellConnecting
        // 
        _showShellConnecting.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _showShellConnecting.Enabled = false;
        _showShellConnecting.Location = new Point(6, 231);
        _showShellConnecting.Name = "_showShellConnecting";
        _showShellConnecting.Size = new Size(349, 23);
        _showShellConnecting.TabIndex = 2;
        _showShellConnecting.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.ПоказатьПодключенияШкафа);
        _showShellConnecting.UseVisualStyleBackColor = true;
        _showShellConnecting.Click += _showShellConnecting_Click;
        // 
        // _treeControl
        // 
        _treeControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _treeControl.Filter = null;
        _treeControl.Location = new Point(6, 43);
        _treeControl.Name = "_treeControl";
        _treeControl.SelectedItem = null;
        _treeControl.ShowImages = true;
        _treeControl.Size = new Size(349, 182);
        _treeControl.TabIndex = 1;
        _treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
        // 
        // _shellComboBox
        // 
        _shellComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _shellComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _shellComboBox.FormattingEnabled = true;
        _shellComboBox.Location = new Point(6, 15);
        _shellComboBox.Name = "_shellComboBox";
        _shellComboBox.Size = new Size(349, 21);
        _shellComboBox.TabIndex = 0;
        _shellComboBox.SelectedIndexChanged += _shellComboBox_SelectedIndexChanged;
        // 
        // _closeBtn
        // 
        _closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _closeBtn.Location = new Point(288, 353);
        _closeBtn.Name = "_closeBtn";
        _closeBtn.Size = new Size(75, 23);
        _closeBtn.TabIndex = 1;
        _closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Закрыть);
        _closeBtn.UseVisualStyleBackColor = true;
        _closeBtn.Click += _closeBtn_Click;
        // 
        // groupBox2
        // 
        groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        groupBox2.Controls.Add(_selectByHeightBtn);
        groupBox2.Controls.Add(_heightsCB);
        groupBox2.Location = new Point(2, 272);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new Size(361, 75);
        groupBox2.TabIndex = 2;
        groupBox2.TabStop = false;
        groupBox2.Text = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Высота);
        // 
        // _selectByHeightBtn
        // 
        _selectByHeightBtn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _selectByHeightBtn.Enabled = false;
        _selectByHeightBtn.Location = new Point(6, 46);
        _selectByHeightBtn.Name = "_selectByHeightBtn";
        _selectByHeightBtn.Size = new Size(351, 23);
        _selectByHeightBtn.TabIndex = 1;
        _selectByHeightBtn.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.ПоказатьПриборыНаЗаданнойВысоте);
        _selectByHeightBtn.UseVisualStyleBackColor = true;
        _selectByHeightBtn.Click += _selectByHeightBtn_Click;
        // 
        // _heightsCB
        // 
        _heightsCB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _heightsCB.DropDownStyle = ComboBoxStyle.DropDownList;
        _heightsCB.FormattingEnabled = true;
        _heightsCB.Location = new Point(6, 19);
        _heightsCB.Name = "_heightsCB";
        _heightsCB.Size = new Size(351, 21);
        _heightsCB.TabIndex = 0;
        _heightsCB.SelectedIndexChanged += _heightsCB_SelectedIndexChanged;
        // 
        // ElShowShellStructureForm
        // 
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(365, 379);
        MinimumSize = new Size(300, 200);
        Controls.Add(groupBox2);
        Controls.Add(_closeBtn);
        Controls.Add(groupBox1);
        Icon = (Icon)resources.GetObject("$this.Icon");
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ElShowShellStructureForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary.ПросмотрПодключенияШкафа);
        groupBox1.ResumeLayout(false);
        groupBox2.ResumeLayout(false);
        ResumeLayout(false);
    }
}
