using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Electrica.GUI
{
  partial class CalcResultViewForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      _closeButton = new System.Windows.Forms.Button();
      _excelGenButton = new System.Windows.Forms.Button();
      _acadGenButton = new System.Windows.Forms.Button();
      _wordGenButton = new System.Windows.Forms.Button();
      _rtmList = new DataGridObjects();
      saveFormPosition = new SaveFormPosition(components);
      tableLayoutPanel1.SuspendLayout();
      tableLayoutPanel2.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.ColumnCount = 1;
      tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 1);
      tableLayoutPanel1.Controls.Add(_rtmList, 0, 0);
      tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 2;
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      tableLayoutPanel1.Size = new System.Drawing.Size(714, 415);
      tableLayoutPanel1.TabIndex = 0;
      // 
      // tableLayoutPanel2
      // 
      tableLayoutPanel2.ColumnCount = 4;
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 161F));
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 166F));
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 166F));
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 215F));
      tableLayoutPanel2.Controls.Add(_closeButton, 3, 0);
      tableLayoutPanel2.Controls.Add(_excelGenButton, 0, 0);
      tableLayoutPanel2.Controls.Add(_acadGenButton, 2, 0);
      tableLayoutPanel2.Controls.Add(_wordGenButton, 1, 0);
      tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      tableLayoutPanel2.Location = new System.Drawing.Point(3, 378);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      tableLayoutPanel2.RowCount = 1;
      tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel2.Size = new System.Drawing.Size(708, 34);
      tableLayoutPanel2.TabIndex = 1;
      // 
      // _closeButton
      // 
      _closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      _closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      _closeButton.Location = new System.Drawing.Point(579, 8);
      _closeButton.Name = "_closeButton";
      _closeButton.Size = new System.Drawing.Size(126, 23);
      _closeButton.TabIndex = 0;
      _closeButton.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Закрыть);
      _closeButton.UseVisualStyleBackColor = true;
      // 
      // _excelGenButton
      // 
      _excelGenButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      _excelGenButton.Location = new System.Drawing.Point(3, 8);
      _excelGenButton.Name = "_excelGenButton";
      _excelGenButton.Size = new System.Drawing.Size(155, 23);
      _excelGenButton.TabIndex = 2;
      _excelGenButton.Text = ElectricaCoreLocalizationDictionary.ЭкспортироватьВXLSX.GetLocalizedString();
      _excelGenButton.UseVisualStyleBackColor = true;
      _excelGenButton.Click += _excelGenButton_Click;
      // 
      // _acadGenButton
      // 
      _acadGenButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      _acadGenButton.Location = new System.Drawing.Point(330, 8);
      _acadGenButton.Name = "_acadGenButton";
      _acadGenButton.Size = new System.Drawing.Size(159, 23);
      _acadGenButton.TabIndex = 1;
      _acadGenButton.Text = ElectricaCoreLocalizationDictionary.ОтчетВDWG.GetLocalizedString();
      _acadGenButton.UseVisualStyleBackColor = true;
      _acadGenButton.Visible = false;
      _acadGenButton.Click += _acadGenButton_Click;
      // 
      // _wordGenButton
      // 
      _wordGenButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      _wordGenButton.Location = new System.Drawing.Point(164, 8);
      _wordGenButton.Name = "_wordGenButton";
      _wordGenButton.Size = new System.Drawing.Size(159, 23);
      _wordGenButton.TabIndex = 5;
      _wordGenButton.Text = ElectricaCoreLocalizationDictionary.ЭкспортироватьВDOCX.GetLocalizedString();
      _wordGenButton.UseVisualStyleBackColor = true;
      _wordGenButton.Visible = false;
      _wordGenButton.Click += _wordGenButton_Click;
      // 
      // _rtmList
      // 
      _rtmList.AllowUserToAddRows = false;
      _rtmList.AllowUserToResizeColumns = true;
      _rtmList.AllowUserToResizeRows = false;
      _rtmList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
      _rtmList.ColumnHeadersVisible = true;
      _rtmList.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.AllCells;
      _rtmList.ConfigPath = null;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      _rtmList.DefaultCellStyle = dataGridViewCellStyle1;
      _rtmList.Dock = System.Windows.Forms.DockStyle.Fill;
      _rtmList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
      _rtmList.HasPropertiesBtn = false;
      _rtmList.Location = new System.Drawing.Point(3, 3);
      _rtmList.MultiSelect = true;
      _rtmList.Name = "_rtmList";
      _rtmList.RowHeadersVisible = true;
      _rtmList.RowHeadersWidth = 41;
      _rtmList.SelectedObject = null;
      _rtmList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
      _rtmList.ShowHeaders = true;
      _rtmList.ShowPopupMenu = false;
      _rtmList.ShowPropertyPage = false;
      _rtmList.ShowToolStrip = false;
      _rtmList.Size = new System.Drawing.Size(708, 369);
      _rtmList.TabIndex = 2;
      _rtmList.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      _rtmList.ToolStrip.Location = new System.Drawing.Point(0, 0);
      _rtmList.ToolStrip.Name = "_toolStrip";
      _rtmList.ToolStrip.Size = new System.Drawing.Size(200, 25);
      _rtmList.ToolStrip.TabIndex = 0;
      _rtmList.ToolStrip.Text = "toolStrip1";
      _rtmList.ToolStrip.Visible = false;
      // 
      // saveFormPosition
      // 
      saveFormPosition.OwnerForm = this;
      // 
      // CalcResultViewForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(714, 415);
      MinimumSize = new System.Drawing.Size(300, 200);
      Controls.Add(tableLayoutPanel1);
      Name = "CalcResultViewForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = ElectricaCoreLocalizationDictionary.Отчет_ФормаФ636_92_.GetLocalizedString();
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel2.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button _closeButton;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Button _acadGenButton;
    private DataGridObjects _rtmList;
    private System.Windows.Forms.Button _excelGenButton;
    private System.Windows.Forms.Button _wordGenButton;
    private SaveFormPosition saveFormPosition;
  }
}
