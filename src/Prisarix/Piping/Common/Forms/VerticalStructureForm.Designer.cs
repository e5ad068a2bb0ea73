using System.ComponentModel;

namespace Prisarix.Piping.Common.Forms;

public partial class VerticalStructureForm
{
    private IContainer components = null;
    private Prisarix.CAE.StructureComposeControl structureComposeControl;
    private Prisarix.Studio.Forms.SaveFormPosition saveFormPosition;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button _closeButton;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components is not null)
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
        components                          = new Container();
        structureComposeControl             = new Prisarix.CAE.StructureComposeControl();
        saveFormPosition                    = new Prisarix.Studio.Forms.SaveFormPosition(components);
        tableLayoutPanel1                   = new System.Windows.Forms.TableLayoutPanel();
        _closeButton                        = new System.Windows.Forms.Button();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // structureComposeControl
        // 
        structureComposeControl.Dock             = System.Windows.Forms.DockStyle.Fill;
        structureComposeControl.IsSaveOnValueChange = false;
        structureComposeControl.Location         = new System.Drawing.Point(3, 3);
        structureComposeControl.Name             = "structureComposeControl";
        structureComposeControl.Size             = new System.Drawing.Size(824, 535);
        structureComposeControl.TabIndex         = 0;
        structureComposeControl.Load             += structureComposeControl_Load;
        // 
        // saveFormPosition
        // 
        saveFormPosition.OwnerForm               = this;
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount            = 1;
        tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(structureComposeControl, 0, 0);
        tableLayoutPanel1.Controls.Add(_closeButton, 0, 1);
        tableLayoutPanel1.Dock                   = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel1.Location               = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name                   = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount               = 2;
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        tableLayoutPanel1.Size                   = new System.Drawing.Size(830, 571);
        tableLayoutPanel1.TabIndex               = 1;
        // 
        // _closeButton
        // 
        _closeButton.Anchor                      = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        _closeButton.DialogResult                = System.Windows.Forms.DialogResult.Cancel;
        _closeButton.Location                    = new System.Drawing.Point(752, 545);
        _closeButton.Name                        = "_closeButton";
        _closeButton.Size                        = new System.Drawing.Size(75, 23);
        _closeButton.TabIndex                    = 1;
        _closeButton.Text                        = Platform.Localization.LocalizationManager.Localize(PlatformLocalizationDictionary.Закрыть);
        _closeButton.UseVisualStyleBackColor     = true;
        _closeButton.Click                       += CloseButtonClick;
        // 
        // VerticalStructureForm
        // 
        AutoScaleDimensions                      = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode                            = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton                             = _closeButton;
        ClientSize                               = new System.Drawing.Size(830, 571);
        Controls.Add(tableLayoutPanel1);
        Name                                     = "VerticalStructureForm";
        Text                                     = "VerticalStructureForm";
        tableLayoutPanel1.ResumeLayout(false);
        ResumeLayout(false);
    }
    #endregion
}
