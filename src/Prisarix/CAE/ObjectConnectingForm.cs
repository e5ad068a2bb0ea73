/*
 * Lets the user pick an object in a tree and manage the slave connections of a selected port. The
 * tree control on the left raises a selection change, which sets SelectedItem. UpdateView then
 * fills the right-hand list and count from _masterDeviceConnecting and enables the buttons.
 * SetRoot also sets SelectedItem and calls UpdateView. Add, Remove, Close and the tree's select
 * button only store a Results value in DlgResult and close, so the owner reads DlgResult
 * afterwards and acts on it. Remove-all is the one action done inside the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.AttacherComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
  /// <summary>
  /// Форма отображения структуры подключений
  /// </summary>
  public sealed class ObjectConnectingForm : Form
  {
    /// <summary>
    /// Конструктор для инициализации формы
    /// </summary>
    [Obsolete( "Только для AutoTestWindowHasMinSize", true )]
    public ObjectConnectingForm() 
    {
      // The Obsolete error blocks any use outside that test. The injected fields stay null here.
      InitializeComponent();
    }

    public ObjectConnectingForm( IMasterDeviceConnecting masterDeviceConnecting, IAcadNet acadNet ) 
    {
      // Both services are checked before InitializeComponent, so a null argument throws before any
      // control is created.
      Guard.ThrowIf.Argument.IsNull( acadNet, nameof( acadNet ) );
      Guard.ThrowIf.Argument.IsNull( masterDeviceConnecting, nameof( masterDeviceConnecting ) );
      _masterDeviceConnecting = masterDeviceConnecting;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // These localized captions replace the designer's fixed texts, such as "Закрыть" and
      // "Объекты", so they must follow InitializeComponent.
      _addBtn.Text = CaeProjectLocalizationDictionary.Подключить.GetLocalizedString();
      _removeBtn.Text = CaeProjectLocalizationDictionary.Отключить.GetLocalizedString();
      _removeAllBtn.Text = CaeProjectLocalizationDictionary.ОтключитьВсё.GetLocalizedString();
      groupBox2.Text = CadToolwareLocalizationDictionary.SelectedItems.GetLocalizedString();
      closeBtn.Text = PlatformLocalizationDictionary.Закрыть.Localize();
      groupBox3.Text = PlatformLocalizationDictionary.Объекты.Localize();
      Text = CaeProjectLocalizationDictionary.МастерПодключенияОборудования.GetLocalizedString();
      _acadNet = acadNet;
      // Handlers are attached after InitializeComponent because the controls are created there.
      TreeAndComboBoxControl.SelectedItemChanged += _objectTree_SelectedItemChanged;
      // The tree control gets the same connecting service that this form uses for its slave list.
      TreeAndComboBoxControl.SetWizard( masterDeviceConnecting );
      TreeAndComboBoxControl.SelectButton.Click += SelectBtn;
      // Escape closes through closeBtn, whose click handler sets DlgResult to Nothing.
      CancelButton = closeBtn;
      // This runs after InitializeComponent, so it overrides the designer's false value.
      ShowInTaskbar = true;
    }

    /// <summary>
    /// Показать контейнер в дереве объектов
    /// </summary>
    /// <param name="container"></param>
    public void SetRoot( NodeBase container )
    {
      // With no container, the tree is only expanded. The selection and view are left unchanged.
      if ( container == null )
      {
        TreeAndComboBoxControl.Tree.ExpandAll();
        return;
      }
      // The tree is loaded through _acadNet, which SetRoot needs from the checked constructor.
      TreeAndComboBoxControl.SetCurrent( container, _acadNet );
      // SelectedItem becomes null when the default item's RealObj is not a master/slave object.
      // UpdateView then disables the action buttons.
      SelectedItem = container.GetDefaultSelectedItem().RealObj as IAcadMasterSlaveObject;
      UpdateView();
    }

    /// <summary>
    /// The caller performs the connection after reading DlgResult once the form has closed.
    /// </summary>
    private void _addBtn_Click( object sender, EventArgs e )
    {
      DlgResult = Results.Add;
      Close();
    }

    private void _removeBtn_Click( object sender, EventArgs e )
    {
      DlgResult = Results.Delete;
      Close();
    }

    private void _objectTree_SelectedItemChanged( object sender, EventArgs e )
    {
      IAcadObject acadObject = TreeAndComboBoxControl.SelectedObject;
      // A null selection is ignored, so SelectedItem and the shown list keep their previous
      // values.
      if ( acadObject == null )
      {
        return;
      }
      // A non-null object that is not a master/slave object gives a null SelectedItem. UpdateView
      // then clears the list and disables the buttons, but the count keeps its old text.
      SelectedItem = acadObject as IAcadMasterSlaveObject;
      UpdateView();
    }

    public Results   DlgResult { get; set; }
    public IAcadMasterSlaveObject SelectedItem { get; private set; }

    /// <summary>
    /// Remove-all runs at once and keeps the dialog open, unlike Add and Remove, which only record
    /// a result and close. The view is refreshed afterwards so the list and count show the change.
    /// </summary>
    private void _removeAllBtn_Click( object sender, EventArgs e )
    {
      // For a non-port selection nothing is removed, but the view is still refreshed.
      if ( SelectedItem is IPort port )
      {
        _masterDeviceConnecting.RemoveAll( port );
      }
      UpdateView();
    }

    /// <summary>
    /// The list is always cleared first. The action buttons are enabled only when the selection is
    /// a port. A non-port selection shows "***" as the count. A null selection disables the buttons
    /// but leaves the count text as it was.
    /// </summary>
    public void UpdateView()
    {
      _listBox.Items.Clear();
      if ( SelectedItem != null )
      {
        var activeState = SelectedItem is IPort;
        _addBtn.Enabled = activeState;
        _removeBtn.Enabled = activeState;
        _removeAllBtn.Enabled = activeState;
        if ( activeState )
        {
          // The list text comes from the service, while the count comes from the item's own
          // SlaveList. For example, a port with three slaves shows the service's strings and "3".
          string[] listSlaveView = _masterDeviceConnecting.GetSlavesString( SelectedItem );
          _listBox.Items.AddRange( listSlaveView );
          _countReference.Text = SelectedItem.SlaveList.Count.ToString();
        }
        else
        {
          _countReference.Text = @"***";
        }
      }
      else
      {
        _addBtn.Enabled = false;
        _removeBtn.Enabled = false;
        _removeAllBtn.Enabled = false;
      }
    }

    private void closeBtn_Click( object sender, EventArgs e )
    {
      DlgResult = Results.Nothing;
      Close();
    }

    /// <summary>
    /// This handler is attached in the constructor to the tree control's own select button, not to
    /// a button of this form.
    /// </summary>
    private void SelectBtn( object sender, EventArgs e )
    {
      DlgResult = Results.SelectWo;
      Close();
    }

    /// <summary>
    /// Очистить дерево
    /// </summary>
    public void ClearData()
    {
      TreeAndComboBoxControl.ClearData();
    }

    /// <summary>
    /// Установить фильтр
    /// </summary>
    public void SetFilter( Predicate<Studio.Tree.IItem> filter )
    {
      // The predicate is handed to the tree as is. Each tree item it rejects is hidden by the
      // tree's own visibility logic.
      TreeAndComboBoxControl.Tree.VisibilityFilter = filter;
    }

    /// <summary>
    /// Values are explicit, so callers may compare or store them as numbers.
    /// </summary>
    public enum Results
    {
      /// <summary>
      /// Nothing is assigned to DlgResult before a button does it, so until then it holds Add, the
      /// value 0.
      /// </summary>
      Add = 0,
      Delete = 1,
      AddSlave = 2,
      DeleteAll = 3,
      SelectWo = 4,
      Nothing = 5
    }

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The components container holds saveFormPosition, which is created with it, so disposing
      // the form also disposes that component.
      if ( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #endregion Dispose

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      _addBtn = new Button();
      _removeBtn = new Button();
      _removeAllBtn = new Button();
      _countReference = new TextBox();
      groupBox2 = new GroupBox();
      tableLayoutPanel2 = new TableLayoutPanel();
      _listBox = new ListBox();
      tableLayoutPanel1 = new TableLayoutPanel();
      closeBtn = new Button();
      groupBox3 = new GroupBox();
      TreeAndComboBoxControl = new TreeObjStructureControl();
      saveFormPosition = new Studio.Forms.SaveFormPosition(components);
      tableLayoutPanel3 = new TableLayoutPanel();
      groupBox2.SuspendLayout();
      tableLayoutPanel2.SuspendLayout();
      tableLayoutPanel1.SuspendLayout();
      groupBox3.SuspendLayout();
      tableLayoutPanel3.SuspendLayout();
      SuspendLayout();
      // 
      // _addBtn
      // 
      _addBtn.Dock = DockStyle.Fill;
      _addBtn.Location = new System.Drawing.Point(4, 3);
      _addBtn.Margin = new Padding(4, 3, 4, 3);
      _addBtn.Name = "_addBtn";
      _addBtn.Size = new System.Drawing.Size(394, 28);
      _addBtn.TabIndex = 1;
      _addBtn.UseVisualStyleBackColor = true;
      _addBtn.Click += _addBtn_Click;
      // 
      // _removeBtn
      // 
      _removeBtn.Dock = DockStyle.Fill;
      _removeBtn.Location = new System.Drawing.Point(4, 37);
      _removeBtn.Margin = new Padding(4, 3, 4, 3);
      _removeBtn.Name = "_removeBtn";
      _removeBtn.Size = new System.Drawing.Size(394, 28);
      _removeBtn.TabIndex = 2;
      _removeBtn.UseVisualStyleBackColor = true;
      _removeBtn.Click += _removeBtn_Click;
      // 
      // _removeAllBtn
      // 
      _removeAllBtn.Dock = DockStyle.Fill;
      _removeAllBtn.Location = new System.Drawing.Point(4, 71);
      _removeAllBtn.Margin = new Padding(4, 3, 4, 3);
      _removeAllBtn.Name = "_removeAllBtn";
      _removeAllBtn.Size = new System.Drawing.Size(394, 28);
      _removeAllBtn.TabIndex = 3;
      _removeAllBtn.UseVisualStyleBackColor = true;
      _removeAllBtn.Click += _removeAllBtn_Click;
      // 
      // _countReference
      // 
      _countReference.Dock = DockStyle.Fill;
      _countReference.Location = new System.Drawing.Point(4, 105);
      _countReference.Margin = new Padding(4, 3, 4, 3);
      _countReference.Name = "_countReference";
      _countReference.ReadOnly = true;
      _countReference.Size = new System.Drawing.Size(394, 23);
      _countReference.TabIndex = 90;
      _countReference.TabStop = false;
      // 
      // groupBox2
      // 
      groupBox2.BackColor = System.Drawing.SystemColors.Control;
      groupBox2.Controls.Add(tableLayoutPanel2);
      groupBox2.Dock = DockStyle.Fill;
      groupBox2.Location = new System.Drawing.Point(429, 3);
      groupBox2.Margin = new Padding(4, 3, 4, 3);
      groupBox2.Name = "groupBox2";
      groupBox2.Padding = new Padding(4, 3, 4, 3);
      groupBox2.Size = new System.Drawing.Size(418, 549);
      groupBox2.TabIndex = 6;
      groupBox2.TabStop = false;
      // 
      // tableLayoutPanel2
      // 
      tableLayoutPanel2.ColumnCount = 1;
      tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel2.Controls.Add(_listBox, 0, 0);
      tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 1);
      tableLayoutPanel2.Dock = DockStyle.Fill;
      tableLayoutPanel2.Location = new System.Drawing.Point(4, 19);
      tableLayoutPanel2.Margin = new Padding(4, 3, 4, 3);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      tableLayoutPanel2.RowCount = 2;
      tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 143F));
      tableLayoutPanel2.Size = new System.Drawing.Size(410, 527);
      tableLayoutPanel2.TabIndex = 92;
      // 
      // _listBox
      // 
      _listBox.Anchor = ( (AnchorStyles) ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                                             | AnchorStyles.Left )
                                           | AnchorStyles.Right ) );
      _listBox.FormattingEnabled = true;
      _listBox.ItemHeight = 15;
      _listBox.Location = new System.Drawing.Point(4, 3);
      _listBox.Margin = new Padding(4, 3, 4, 3);
      _listBox.Name = "_listBox";
      _listBox.Size = new System.Drawing.Size(402, 364);
      _listBox.TabIndex = 0;
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.ColumnCount = 1;
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.Controls.Add(_addBtn, 0, 0);
      tableLayoutPanel1.Controls.Add(_removeBtn, 0, 1);
      tableLayoutPanel1.Controls.Add(_countReference, 0, 3);
      tableLayoutPanel1.Controls.Add(_removeAllBtn, 0, 2);
      tableLayoutPanel1.Dock = DockStyle.Fill;
      tableLayoutPanel1.Location = new System.Drawing.Point(4, 387);
      tableLayoutPanel1.Margin = new Padding(4, 3, 4, 3);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 4;
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      tableLayoutPanel1.Size = new System.Drawing.Size(402, 137);
      tableLayoutPanel1.TabIndex = 91;
      // 
      // closeBtn
      // 
      closeBtn.Anchor =  AnchorStyles.Bottom | AnchorStyles.Right;
      closeBtn.DialogResult = DialogResult.Cancel;
      closeBtn.Location = new System.Drawing.Point(728, 562);
      closeBtn.Margin = new Padding(4, 3, 4, 3);
      closeBtn.Name = "closeBtn";
      closeBtn.Size = new System.Drawing.Size(112, 27);
      closeBtn.TabIndex = 0;
      closeBtn.Text = "Закрыть";
      closeBtn.UseVisualStyleBackColor = true;
      closeBtn.Click += closeBtn_Click;
      // 
      // groupBox3
      // 
      groupBox3.BackColor = System.Drawing.SystemColors.Control;
      groupBox3.Controls.Add(TreeAndComboBoxControl);
      groupBox3.Dock = DockStyle.Fill;
      groupBox3.Location = new System.Drawing.Point(4, 3);
      groupBox3.Margin = new Padding(4, 3, 4, 3);
      groupBox3.Name = "groupBox3";
      groupBox3.Padding = new Padding(4, 3, 4, 3);
      groupBox3.Size = new System.Drawing.Size(417, 549);
      groupBox3.TabIndex = 0;
      groupBox3.TabStop = false;
      groupBox3.Text = "Объекты";
      // 
      // TreeAndComboBoxControl
      // 
      TreeAndComboBoxControl.Dock = DockStyle.Fill;
      TreeAndComboBoxControl.Location = new System.Drawing.Point(4, 19);
      TreeAndComboBoxControl.Margin = new Padding(5, 3, 5, 3);
      TreeAndComboBoxControl.Name = "TreeAndComboBoxControl";
      TreeAndComboBoxControl.SelectedObject = null;
      TreeAndComboBoxControl.Size = new System.Drawing.Size(409, 527);
      TreeAndComboBoxControl.TabIndex = 0;
      // 
      // saveFormPosition
      // 
      saveFormPosition.OwnerForm = this;
      // 
      // tableLayoutPanel3
      // 
      tableLayoutPanel3.Anchor = ( (AnchorStyles) ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                                                      | AnchorStyles.Left )
                                                    | AnchorStyles.Right ) );
      tableLayoutPanel3.BackColor = System.Drawing.SystemColors.Control;
      tableLayoutPanel3.ColumnCount = 2;
      tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      tableLayoutPanel3.Controls.Add(groupBox2, 1, 0);
      tableLayoutPanel3.Controls.Add(groupBox3, 0, 0);
      tableLayoutPanel3.Location = new System.Drawing.Point(2, 1);
      tableLayoutPanel3.Name = "tableLayoutPanel3";
      tableLayoutPanel3.RowCount = 1;
      tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      tableLayoutPanel3.Size = new System.Drawing.Size(851, 555);
      tableLayoutPanel3.TabIndex = 10;
      // 
      // ObjectConnectingForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(854, 595);
      Controls.Add(tableLayoutPanel3);
      Controls.Add(closeBtn);
      Margin = new Padding(4, 3, 4, 3);
      MinimumSize = new System.Drawing.Size(557, 434);
      Name = "ObjectConnectingForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      groupBox2.ResumeLayout(false);
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      groupBox3.ResumeLayout(false);
      tableLayoutPanel3.ResumeLayout(false);
      ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;

    private Button                          _addBtn;
    private Button                          _removeBtn;
    private Button                          _removeAllBtn;
    private TextBox                         _countReference;
    private GroupBox                        groupBox2;
    private Button                          closeBtn;
    private GroupBox                        groupBox3;
    private ListBox                         _listBox;
    /// <summary>
    /// Stacks add, remove, remove-all and the count in four 25% rows. It sits in the fixed
    /// 143-pixel row of tableLayoutPanel2, under the list, which takes the remaining height.
    /// </summary>
    private TableLayoutPanel                tableLayoutPanel1;
    private TableLayoutPanel                tableLayoutPanel2;
    private Studio.Forms.SaveFormPosition   saveFormPosition;
    /// <summary>
    /// The tree fills groupBox3, the left half of tableLayoutPanel3. The selection list is in the
    /// right half.
    /// </summary>
    private TreeObjStructureControl         TreeAndComboBoxControl;
    private TableLayoutPanel                tableLayoutPanel3;
    /// <summary>
    /// Set only by the checked constructor. SetRoot uses it to load the tree.
    /// </summary>
    private readonly IAcadNet _acadNet;
    /// <summary>
    /// UpdateView reads slave strings from it, and remove-all calls it directly.
    /// </summary>
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    #endregion Windows Form Designer generated code
  }
}
