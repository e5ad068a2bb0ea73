using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Kit.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.PM;

partial class KccForm
{
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private KccComponent _kccComponent;
    private System.Windows.Forms.Panel panel1;
    private Button _kccSelectBtn;
    private Button _closeBtn;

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
        components = new Container();
        tableLayoutPanel1 = new TableLayoutPanel();
        _kccComponent = new KccComponent(components);
        panel1 = new System.Windows.Forms.Panel();
        _kccSelectBtn = new Button();
        _closeBtn = new Button();
        tableLayoutPanel1.SuspendLayout();
        panel1.SuspendLayout();
        SuspendLayout();

        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(_kccComponent, 0, 0);
        tableLayoutPanel1.Controls.Add(panel1, 0, 1);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
        tableLayoutPanel1.Size = new System.Drawing.Size(484, 471);
        tableLayoutPanel1.TabIndex = 0;

        _kccComponent.Dock = DockStyle.Fill;
        _kccComponent.Location = new System.Drawing.Point(3, 3);
        _kccComponent.Name = "_kccComponent";
        _kccComponent.Size = new System.Drawing.Size(478, 436);
        _kccComponent.TabIndex = 1;

        panel1.Controls.Add(_kccSelectBtn);
        panel1.Controls.Add(_closeBtn);
        panel1.Dock = DockStyle.Right;
        panel1.Location = new System.Drawing.Point(281, 445);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(200, 23);
        panel1.TabIndex = 2;

        _kccSelectBtn.Location = new System.Drawing.Point(3, 0);
        _kccSelectBtn.Name = "_kccSelectBtn";
        _kccSelectBtn.Size = new System.Drawing.Size(116, 23);
        _kccSelectBtn.TabIndex = 2;
        _kccSelectBtn.Text = LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Кнопка___Обзор_LTTT___Обзор_ТОбзор___Обзор_);
        _kccSelectBtn.UseVisualStyleBackColor = true;
        _kccSelectBtn.Click += _kccSelectBtn_Click;

        _closeBtn.Dock = DockStyle.Right;
        _closeBtn.Location = new System.Drawing.Point(125, 0);
        _closeBtn.Name = "_closeBtn";
        _closeBtn.Size = new System.Drawing.Size(75, 23);
        _closeBtn.TabIndex = 1;
        _closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Кнопка___Закрыть_LTTT___Закрыть_ТЗакрыть___Закрыть_);
        _closeBtn.UseVisualStyleBackColor = true;
        _closeBtn.Click += _closeBtn_Click;

        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(484, 471);
        MinimumSize = new System.Drawing.Size(300, 200);
        Controls.Add(tableLayoutPanel1);
        Name = "KccForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.КСС);
        tableLayoutPanel1.ResumeLayout(false);
        panel1.ResumeLayout(false);
        ResumeLayout(false);
    }
}
