#nullable enable

namespace Prisarix.CAE.SettingsAddIns.EnumSettings
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Prisarix.Studio;
    using Prisarix.Studio.Forms;

    partial class EnumSettingsControl
    {
        #region Fields - Private

        private IContainer components;

        private PropertyGridControl _propertyGridControl;

        #endregion

        #region  Methods - Private

        protected override void Dispose(
            bool disposing)
        {
            if (disposing
                && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            SuspendLayout();
            // 
            // _propertyGridControl
            // 
            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.HelpVisible = true;
            _propertyGridControl.IsReadOnly = false;
            _propertyGridControl.Location = new System.Drawing.Point(0, 0);
            _propertyGridControl.Name = "_propertyGridControl";
            _propertyGridControl.SelectedObject = null;
            _propertyGridControl.SelectedObjects = new object[0];
            _propertyGridControl.ShowToolStrip = true;
            _propertyGridControl.Size = new System.Drawing.Size(465, 342);
            _propertyGridControl.TabIndex = 0;
            // 
            // EnumSettingsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_propertyGridControl);
            Name = "EnumSettingsControl";
            Size = new System.Drawing.Size(465, 342);
            ResumeLayout(false);
        }

        #endregion
    }
}
