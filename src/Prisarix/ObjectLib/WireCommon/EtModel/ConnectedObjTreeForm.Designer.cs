using System.Windows.Forms;
using Prisarix.Et;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

partial class ConnectedObjTreeForm
{
    private EtModelTabControl _etModelTabs;

    /// <summary>
    /// Обязательная переменная конструктора.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Освободить все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Код, автоматически созданный конструктором форм

    /// <summary>
    /// Требуемый метод для поддержки конструктора — не изменяйте 
    /// содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        _etModelTabs = new EtModelTabControl();
        _menuStrip = new System.Windows.Forms.MenuStrip();
        _toolbarPanelContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
        _toolStripContainer = new System.Windows.Forms.ToolStripContainer();
        tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        _closeButton = new System.Windows.Forms.Button();
        saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(components);
        _toolStripContainer.ContentPanel.SuspendLayout();
        _toolStripContainer.SuspendLayout();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // _etModelTabs
        // 
        _etModelTabs.AcadNet = null;
        _etModelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
        _etModelTabs.Location = new System.Drawing.Point(3, 3);
        _etModelTabs.Name = "_etModelTabs";
        _etModelTabs.ShowObjectsOnPlan = null;
        _etModelTabs.Size = new System.Drawing.Size(656, 371);
        _etModelTabs.TabIndex = 0;
        // 
        // _menuStrip
        // 
        _menuStrip.ContextMenuStrip = _toolbarPanelContextMenu;
        _menuStrip.Location = new System.Drawing.Point(0, 0);
        _menuStrip.Name = "_menuStrip";
        _menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        _menuStrip.Size = new System.Drawing.Size(662, 24);
        _menuStrip.TabIndex = 1;
        _menuStrip.Text = "menuStrip1";
        _menuStrip.Visible = false;
        // 
        // _toolbarPanelContextMenu
        // 
        _toolbarPanelContextMenu.Name = "_toolbarPanelContextMenu";
        _toolbarPanelContextMenu.Size = new System.Drawing.Size(61, 4);
        // 
        // _toolStripContainer.ContentPanel
        // 
        _toolStripContainer.BottomToolStripPanelVisible = false;
        _toolStripContainer.ContentPanel.Controls.Add(tableLayoutPanel1);
        _toolStripContainer.ContentPanel.Size = new System.Drawing.Size(662, 407);
        _toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        _toolStripContainer.LeftToolStripPanelVisible = false;
        _toolStripContainer.Location = new System.Drawing.Point(0, 0);
        _toolStripContainer.Name = "_toolStripContainer";
        _toolStripContainer.RightToolStripPanelVisible = false;
        _toolStripContainer.Size = new System.Drawing.Size(662, 432);
        _toolStripContainer.TabIndex = 2;
        _toolStripContainer.Text = "toolStripContainer1";
        // 
        // _toolStripContainer.TopToolStripPanel
        // 
        _toolStripContainer.TopToolStripPanel.ContextMenuStrip = _toolbarPanelContextMenu;
        _toolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        // 
        // tableLayoutPanel1
        //
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(_etModelTabs, 0, 0);
        tableLayoutPanel1.Controls.Add(_closeButton, 0, 1);
        tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        tableLayoutPanel1.Size = new System.Drawing.Size(662, 407);
        tableLayoutPanel1.TabIndex = 1;
        // 
        // _closeButton
        // 
        _closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        _closeButton.Location = new System.Drawing.Point(582, 381);
        _closeButton.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
        _closeButton.Name = "_closeButton";
        _closeButton.Size = new System.Drawing.Size(75, 23);
        _closeButton.TabIndex = 1;
        _closeButton.Text = PlatformLocalizationDictionary.DefaultButtonClose.GetLocalizedString();
        _closeButton.UseVisualStyleBackColor = true;
        _closeButton.Click += _closeButton_Click;
        // 
        // saveFormPosition
        // 
        saveFormPosition.OwnerForm = this;
        // 
        // ConnectedObjTreeForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(662, 432);
        Controls.Add(_toolStripContainer);
        Controls.Add(_menuStrip);
        MainMenuStrip = _menuStrip;
        MinimumSize = new System.Drawing.Size(678, 470);
        Name = "ConnectedObjTreeForm";
        ShowIcon = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = WireCommonLocalizationDictionary.JumpersAndWires.GetLocalizedString();
        KeyDown += SettingsForm_KeyDown;
        KeyPreview = true;
        _toolStripContainer.ContentPanel.ResumeLayout(false);
        _toolStripContainer.ResumeLayout(false);
        _toolStripContainer.PerformLayout();
        tableLayoutPanel1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion

    private System.Windows.Forms.MenuStrip _menuStrip;
    private System.Windows.Forms.ToolStripContainer _toolStripContainer;
    private System.Windows.Forms.ContextMenuStrip _toolbarPanelContextMenu;
    private Prisarix.Studio.Forms.SaveFormPosition saveFormPosition;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button _closeButton;
}
