using System.ComponentModel;
using System.Windows.Forms;
namespace Prisarix.OPS
{
    public class OpsSensorInstSettings : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OpsSensorInstSettings()
        {
            InitializeComponent();
        }

        public void SetManager(IOpsAppSettingService opsAppSettingService)
        {
            _propertyGridControl.SelectObject(opsAppSettingService.SensorInstData);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            this.SuspendLayout();
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = true;
            this._propertyGridControl.Size = new System.Drawing.Size(308, 303);
            this._propertyGridControl.TabIndex = 0;
            // 
            // OpsSensorInstSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._propertyGridControl);
            this.Name = "OpsSensorInstSettings";
            this.Size = new System.Drawing.Size(308, 303);
            this.ResumeLayout(false);

        }

        #endregion

        private Prisarix.Studio.Forms.PropertyGridControl _propertyGridControl;
    }
}
