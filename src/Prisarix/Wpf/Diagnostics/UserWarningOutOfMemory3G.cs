using System.Windows;
using System.Windows.Controls;
using Prisarix.Platform.Localization;

namespace Prisarix.Wpf.Diagnostics
{
	/// <summary>
	/// A warning about the memory left to the program: a message, an optional check box (shown
	/// when <see cref="CheckboxText"/> is set) and an OK button.
	/// </summary>
	public class UserWarningOutOfMemory3G : Window
	{
		private readonly TextBlock _message = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 10) };
		private readonly CheckBox _checkBox = new CheckBox { Visibility = Visibility.Collapsed, Margin = new Thickness(0, 0, 0, 10) };

		public UserWarningOutOfMemory3G()
		{
			Width = 460;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			ShowInTaskbar = false;

			var ok = new Button { Content = PlatformLocalizationDictionary.Ok.GetLocalizedString(), MinWidth = 80, IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right };
			ok.Click += (_, _) => DialogResult = true;

			var panel = new StackPanel { Margin = new Thickness(12) };
			panel.Children.Add(_message);
			panel.Children.Add(_checkBox);
			panel.Children.Add(ok);
			Content = panel;
		}

		/// <summary>
		/// The text of the warning.
		/// </summary>
		public string Message
		{
			get => _message.Text;
			set => _message.Text = value ?? string.Empty;
		}

		/// <summary>
		/// The text of the check box; the box shows only when it is set.
		/// </summary>
		public string CheckboxText
		{
			get => _checkBox.Content as string;
			set
			{
				_checkBox.Content = value;
				_checkBox.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
			}
		}

		/// <summary>
		/// Whether the check box was ticked when the window closed.
		/// </summary>
		public bool CheckBoxChecked => _checkBox.IsChecked == true;
	}
}
