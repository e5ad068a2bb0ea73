/*
 * User control that shows a ScsTraceCutOptions object in an editable property grid. The grid fills
 * a group box captioned with the localized Parameters text. SetSettings selects the options object
 * into the grid, and Dispose releases the designer components container before the base disposal.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.SCS
{
    public class ScsTraceCutSettingsControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private PropertyGridControl _propertyGridControl;
        private System.Windows.Forms.GroupBox groupBox1;

        public ScsTraceCutSettingsControl()
        {
            InitializeComponent();
        }
        public void SetSettings(ScsTraceCutOptions traceCutOptions)
        {
            _propertyGridControl.SelectObject(traceCutOptions);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this._propertyGridControl = new PropertyGridControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGridControl.HelpVisible = true;
            this._propertyGridControl.IsReadOnly = false;
            this._propertyGridControl.Location = new System.Drawing.Point(3, 16);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = false;
            this._propertyGridControl.Size = new System.Drawing.Size(319, 260);
            this._propertyGridControl.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._propertyGridControl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(325, 279);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Parameters);
            // 
            // ScsTraceCutSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ScsTraceCutSettingsControl";
            this.Size = new System.Drawing.Size(325, 279);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
