/*
 * Wraps the WPF fixture UGO settings control in an ElementHost so it can sit on a Windows Forms
 * form; SetData is passed straight to the hosted control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Piping.Common.Module;


namespace Prisarix.Piping.Common.Forms
{
    public class FixtureUgoSettingsControlForWpf : UserControl
    {
        #region Designer

        private IContainer components;
        private System.Windows.Forms.Integration.ElementHost _fixturesUgoSetttingsControlHost;
        private FixtureUgoSettingsControl _fixturesUgoSetttingsControl;

        public FixtureUgoSettingsControlForWpf()
        {
            InitializeComponent();
        }

        public void SetData(List<FixtureUgoSetting> settings)
        {
            _fixturesUgoSetttingsControl.SetData(settings);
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
            this._fixturesUgoSetttingsControlHost = new System.Windows.Forms.Integration.ElementHost();
            this._fixturesUgoSetttingsControl = new FixtureUgoSettingsControl();
            this.SuspendLayout();

            this._fixturesUgoSetttingsControlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fixturesUgoSetttingsControlHost.Location = new System.Drawing.Point(0, 0);
            this._fixturesUgoSetttingsControlHost.Name = "_fixturesUgoSetttingsControl";
            this._fixturesUgoSetttingsControlHost.Size = new System.Drawing.Size(150, 150);
            this._fixturesUgoSetttingsControlHost.TabIndex = 0;
            this._fixturesUgoSetttingsControlHost.Text = "elementHost1";
            this._fixturesUgoSetttingsControlHost.Child = this._fixturesUgoSetttingsControl;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._fixturesUgoSetttingsControlHost);
            this.Name = "HtFixtureUgoSettingsControlForWpf";
            this.ResumeLayout(false);
        }

        #endregion

    }

}
