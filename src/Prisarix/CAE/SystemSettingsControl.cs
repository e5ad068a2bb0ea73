/*
 * A WinForms control that places a property grid, with help shown and no toolbar, inside a group
 * box titled with the localized system settings caption. SetManager loads the manager's
 * SystemSettings into the grid.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Studio.Forms;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;

namespace Prisarix.CAE
{
    public class SystemSettingsControl : UserControl
    {
        private IContainer components;
        private PropertyGridControl _propertyGridControl;
        private System.Windows.Forms.GroupBox groupBox1;

        public SystemSettingsControl()
        {
            InitializeComponent();        
        }

        internal void SetManager(ICommonSystemSettings manager)
        {
            // Until this is called, the grid shows nothing, because the designer sets
            // SelectedObject to null.
            _propertyGridControl.SelectObject(manager.SystemSettings);
        }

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
            this._propertyGridControl = new Studio.Forms.PropertyGridControl();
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
            this._propertyGridControl.Size = new System.Drawing.Size(343, 334);
            this._propertyGridControl.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._propertyGridControl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(349, 353);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = CaeProjectLocalizationDictionary.НастройкиСистемы
                .GetLocalizedString<CaeProjectLocalizationDictionary>();
            // 
            // SystemSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "SystemSettingsControl";
            this.Size = new System.Drawing.Size(349, 353);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
