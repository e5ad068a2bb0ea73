using System.Windows;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Studio.WPF.DataGridObjects;

namespace Prisarix.Settings
{
    partial class LayersSettingsControl
    {
        #region UI components

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Prisarix.Studio.WPF.DataGridObjects.DataGridObjects _dataGridObjects;
        private System.Windows.Forms.GroupBox groupBox1;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region UI components initialization

        private void InitializeComponent()
        {
            this.elementHost1     = new System.Windows.Forms.Integration.ElementHost();
            this._dataGridObjects = new Prisarix.Studio.WPF.DataGridObjects.DataGridObjects();
            this.groupBox1        = new System.Windows.Forms.GroupBox();
            
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            
            // 
            // elementHost1
            // 
            this.elementHost1.Dock     = DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(3, 16);
            this.elementHost1.Name     = "elementHost1";
            this.elementHost1.Size     = new System.Drawing.Size(334, 256);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text     = "elementHost1";
            this.elementHost1.Child    = this._dataGridObjects;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.elementHost1);
            this.groupBox1.Dock     = DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name     = "groupBox1";
            this.groupBox1.Size     = new System.Drawing.Size(340, 275);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop  = false;
            this.groupBox1.Text     = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Слои);
            //
            // LayersSettingsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "LayersSettingsControl";
            this.Size = new System.Drawing.Size(340, 275);
            
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
