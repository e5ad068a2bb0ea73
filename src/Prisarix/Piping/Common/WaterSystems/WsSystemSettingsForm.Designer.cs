using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Properties;
using Prisarix.Studio.Forms;

namespace Prisarix.Piping.Common.WaterSystems
{
	public partial class WsSystemSettingsForm : Form
	{
		private IContainer components = null;
		private WsSystemSettingsControl systemSettingsControl;
		private readonly IWaterSystemBaseService _manager;
        private readonly bool _readonlySystems;
		private Buttons buttons;

		public WsSystemSettingsForm(IWaterSystemBaseService manager, bool readonlySystems)
		{
            _readonlySystems = readonlySystems;
			InitializeComponent();
			Icon = PlatformResources.AppIcon;
			_manager = manager;
			systemSettingsControl.SetManager(manager);
		}

		public DialogResult ShowDialog()
		{
			if (base.ShowDialog() == DialogResult.OK)
			{
				_manager.Save();
				return DialogResult.OK;
			}
			else
				_manager.LoadFromFile();
			return DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
            this.systemSettingsControl = new Prisarix.Piping.Common.WaterSystems.WsSystemSettingsControl(_readonlySystems);
            this.buttons = new Prisarix.Studio.Forms.Buttons();
            this.SuspendLayout();
            // 
            // systemSettingsControl
            // 
            this.systemSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemSettingsControl.Location = new System.Drawing.Point(0, 0);
            this.systemSettingsControl.Name = "systemSettingsControl";
            this.systemSettingsControl.Size = new System.Drawing.Size(682, 414);
            this.systemSettingsControl.TabIndex = 0;
            // 
            // buttons
            // 
            this.buttons.AskSaveOnFormClose = false;
            this.buttons.ButtonsFlags = Prisarix.Studio.Forms.ButtonsFlags.OK | Prisarix.Studio.Forms.ButtonsFlags.Cancel;
            this.buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttons.Location = new System.Drawing.Point(0, 414);
            this.buttons.Name = "buttons";
            this.buttons.Size = new System.Drawing.Size(682, 30);
            this.buttons.TabIndex = 1;
            // 
            // WsSystemSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 444);
            this.Controls.Add(this.systemSettingsControl);
            this.Controls.Add(this.buttons);
            this.Name = "WsSystemSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.СистемыТрубопроводов);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
