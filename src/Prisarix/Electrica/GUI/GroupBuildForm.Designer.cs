#nullable disable annotations

namespace Prisarix.Electrica.GUI
{
  partial class GroupBuildForm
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
      if (disposing && (components is not null))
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
      this._selectDev = new System.Windows.Forms.Button();
      this._closeBtn = new System.Windows.Forms.Button();
      this._buildTrace = new System.Windows.Forms.Button();
      this._deviceList = new System.Windows.Forms.ComboBox();
      this._deleteGroupCB = new System.Windows.Forms.CheckBox();
      this._deleteAll = new System.Windows.Forms.Button();
      this._autoBuildBtn = new System.Windows.Forms.Button();
      this._deleteTrace = new System.Windows.Forms.Button();
      this._treeControl = new Prisarix.Studio.Forms.TreeControl();
      this.saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(this.components);
      this._banTrace = new System.Windows.Forms.Button();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _selectDev
      // 
      this._selectDev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._selectDev.Location = new System.Drawing.Point(558, 7);
      this._selectDev.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._selectDev.Name = "_selectDev";
      this._selectDev.Size = new System.Drawing.Size(111, 24);
      this._selectDev.TabIndex = 1;
      this._selectDev.Text = "...";
      this._selectDev.UseVisualStyleBackColor = true;
      this._selectDev.Click += new System.EventHandler(this.selectDev_Click);
      // 
      // _closeBtn
      // 
      this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._closeBtn.Location = new System.Drawing.Point(556, 41);
      this._closeBtn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._closeBtn.Name = "_closeBtn";
      this._closeBtn.Size = new System.Drawing.Size(115, 25);
      this._closeBtn.TabIndex = 10;
      this._closeBtn.Text = "Закрыть";
      this._closeBtn.UseVisualStyleBackColor = true;
      this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
      // 
      // _buildTrace
      // 
      this._buildTrace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._buildTrace.Enabled = false;
      this._buildTrace.Location = new System.Drawing.Point(193, 8);
      this._buildTrace.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._buildTrace.Name = "_buildTrace";
      this._buildTrace.Size = new System.Drawing.Size(113, 27);
      this._buildTrace.TabIndex = 6;
      this._buildTrace.UseVisualStyleBackColor = true;
      this._buildTrace.Click += new System.EventHandler(this._buildTrace_Click);
      // 
      // _deviceList
      // 
      this._deviceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._deviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._deviceList.Location = new System.Drawing.Point(4, 7);
      this._deviceList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._deviceList.Name = "_deviceList";
      this._deviceList.Size = new System.Drawing.Size(547, 23);
      this._deviceList.TabIndex = 0;
      this._deviceList.SelectedIndexChanged += new System.EventHandler(this._deviceList_SelectedIndexChanged);
      // 
      // _deleteGroupCB
      // 
      this._deleteGroupCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._deleteGroupCB.AutoSize = true;
      this._deleteGroupCB.Location = new System.Drawing.Point(4, 398);
      this._deleteGroupCB.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._deleteGroupCB.Name = "_deleteGroupCB";
      this._deleteGroupCB.Size = new System.Drawing.Size(15, 14);
      this._deleteGroupCB.TabIndex = 4;
      this._deleteGroupCB.UseVisualStyleBackColor = true;
      this._deleteGroupCB.Checked = true;
      // 
      // _deleteAll
      // 
      this._deleteAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._deleteAll.Location = new System.Drawing.Point(556, 8);
      this._deleteAll.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._deleteAll.Name = "_deleteAll";
      this._deleteAll.Size = new System.Drawing.Size(115, 27);
      this._deleteAll.TabIndex = 9;
      this._deleteAll.UseVisualStyleBackColor = true;
      this._deleteAll.Click += new System.EventHandler(this._deleteAll_Click);
      // 
      // _autoBuildBtn
      // 
      this._autoBuildBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._autoBuildBtn.Location = new System.Drawing.Point(4, 8);
      this._autoBuildBtn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._autoBuildBtn.Name = "_autoBuildBtn";
      this._autoBuildBtn.Size = new System.Drawing.Size(181, 27);
      this._autoBuildBtn.TabIndex = 5;
      this._autoBuildBtn.UseVisualStyleBackColor = true;
      this._autoBuildBtn.Click += new System.EventHandler(this._autoBuildBtn_Click);
      // 
      // _deleteTrace
      // 
      this._deleteTrace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._deleteTrace.Location = new System.Drawing.Point(314, 8);
      this._deleteTrace.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._deleteTrace.Name = "_deleteTrace";
      this._deleteTrace.Size = new System.Drawing.Size(113, 27);
      this._deleteTrace.TabIndex = 7;
      this._deleteTrace.UseVisualStyleBackColor = true;
      this._deleteTrace.Click += new System.EventHandler(this._deleteTrace_Click);
      // 
      // _treeControl
      // 
      this._treeControl.AllowDragAndDrop = false;
      this._treeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._treeControl.CheckBoxes = false;
      this._treeControl.EditTextOnF2 = false;
      this._treeControl.ExpandFilter = null;
      this._treeControl.ExpandOnDoubleClick = true;
      this._treeControl.Filter = null;
      this._treeControl.FiltredItemsOpacity = 0.5D;
      this._treeControl.IsReadOnly = false;
      this._treeControl.ItemSorter = null;
      this._treeControl.Location = new System.Drawing.Point(4, 38);
      this._treeControl.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
      this._treeControl.Name = "_treeControl";
      this._treeControl.PropertyGrid = null;
      this._treeControl.SelectedItem = null;
      this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Recursive;
      this._treeControl.ShowColapseChildrenButton = false;
      this._treeControl.ShowFiltredItems = false;
      this._treeControl.ShowImages = true;
      this._treeControl.ShowItemImage = false;
      this._treeControl.ShowNodeToolTips = true;
      this._treeControl.ShowUpDownToolBar = false;
      this._treeControl.Size = new System.Drawing.Size(665, 347);
      this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.Unsorted;
      this._treeControl.SortTable = null;
      this._treeControl.TabIndex = 3;
      this._treeControl.VisibilityFilter = null;
      this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
      // 
      // saveFormPosition
      // 
      this.saveFormPosition.OwnerForm = this;
      // 
      // _banTrace
      // 
      this._banTrace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._banTrace.Location = new System.Drawing.Point(435, 8);
      this._banTrace.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this._banTrace.Name = "_banTrace";
      this._banTrace.Size = new System.Drawing.Size(113, 27);
      this._banTrace.TabIndex = 8;
      this._banTrace.UseVisualStyleBackColor = true;
      this._banTrace.Click += new System.EventHandler(this._banTrace_Click);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel1.ColumnCount = 5;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
      this.tableLayoutPanel1.Controls.Add(this._deleteAll, 4, 0);
      this.tableLayoutPanel1.Controls.Add(this._autoBuildBtn, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this._banTrace, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this._closeBtn, 4, 1);
      this.tableLayoutPanel1.Controls.Add(this._buildTrace, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this._deleteTrace, 3, 0);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(-1, 408);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(675, 69);
      this.tableLayoutPanel1.TabIndex = 11;
      // 
      // GroupBuildForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(674, 477);
      this.Controls.Add(this._deleteGroupCB);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this._treeControl);
      this.Controls.Add(this._selectDev);
      this.Controls.Add(this._deviceList);
      this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(690, 366);
      this.Name = "GroupBuildForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.tableLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
    private System.Windows.Forms.Button _selectDev;
    private System.Windows.Forms.Button _closeBtn;
    private System.Windows.Forms.Button _buildTrace;
    private System.Windows.Forms.ComboBox _deviceList;
    private System.Windows.Forms.Button _deleteTrace;
    private System.Windows.Forms.Button _banTrace;
    private System.Windows.Forms.Button _autoBuildBtn;
    private System.Windows.Forms.Button _deleteAll;
    private System.Windows.Forms.CheckBox _deleteGroupCB;
    private Studio.Forms.TreeControl _treeControl;
    private Studio.Forms.SaveFormPosition saveFormPosition;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
  }
}
