using System;
using System.Collections.Generic;
using System.Windows;
using Prisarix.Settings;

namespace Prisarix.Studio.Settings
{
	public partial class SettingsWindow
	{
		/// <summary>
		/// Throws instead of returning null, so Settings and OnOk fail right away when _settings is
		/// unset.
		/// </summary>
		private SettingsControl SettingsNotNull => _settings ?? throw new NullReferenceException();

		public SettingsWindow()
		{
			InitializeComponent();
		}

		public IReadOnlyList<ISettingsControl> Settings
		{
			get => SettingsNotNull.Settings;
			set => SettingsNotNull.Settings = value;
		}

		private void OnOk(object sender, RoutedEventArgs e)
		{
			// Applies the edited values before closing, so OK commits the changes.
			SettingsNotNull.ApplySettings();
			Close();
		}
	}
}
