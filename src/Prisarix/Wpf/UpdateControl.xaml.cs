/*
 * Embeddable update notice that shows a message and the application name, and raises
 * CloseButtonClicked when the user closes it or presses download. Download opens the update site
 * through the shell only when it is an absolute http or https address. The close event fires
 * afterwards whether or not the launch succeeded.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Studio.Utils;

namespace Prisarix.Wpf
{
	/// <summary>
	/// Логика взаимодействия для UpdateControl.xaml
	/// </summary>
	public partial class UpdateControl
	{
		public UpdateControl()
		{
			InitializeComponent();
			// Resolved at construction, so the application information service has to be
			// registered before the control is created.
			ProductName = Prisarix.CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName;
		}

		#region Dependency Properties
		public static readonly DependencyProperty MessageProperty =
			DependencyProperty.Register("Message", typeof(string), typeof(UpdateControl));

		public static readonly DependencyProperty ProductNameProperty =
			DependencyProperty.Register("ProductName", typeof(string), typeof(UpdateControl));
		#endregion

		#region Properties
		public string Message
		{
			// Throws through Guard when the property has never been set, rather than returning
			// null.
			get
			{
				object value = GetValue(MessageProperty);
				Guard.ThrowIf.Variable.IsNull(value, nameof(value));
				return value.ToString();
			}
			set
			{
				SetValue(MessageProperty, value);
			}
		}

		public string ProductName
		{
			get
			{
				object value = GetValue(ProductNameProperty);
				Guard.ThrowIf.Variable.IsNull(value, nameof(value));
				return value.ToString();
			}
			set
			{
				SetValue(ProductNameProperty, value);
			}
		}

		private string _updateSite;
		public string UpdateSite
		{
			get { return _updateSite; }
			set
			{
				_updateSite = value;
				// A null or empty site disables the download link.
				if (string.IsNullOrEmpty(_updateSite))
					_hyperLink.IsEnabled = false;

			}
		}
		#endregion

		#region Methods

		private void _downloadBtn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Other schemes and relative or unparseable addresses are not launched; the close
				// event still fires.
				if (Uri.TryCreate(UpdateSite, UriKind.Absolute, out var siteUri)
					&& (siteUri.Scheme == Uri.UriSchemeHttp || siteUri.Scheme == Uri.UriSchemeHttps))
				{
					Process.Start(new ProcessStartInfo
					{
						UseShellExecute = true,
						FileName = siteUri.AbsoluteUri
					});
				}

			}
			catch (Exception) { }
			finally { InvokeCloseButtonClicked(EventArgs.Empty); }
		}

		private void _closeBtn_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			InvokeCloseButtonClicked(EventArgs.Empty);
		}

		public event EventHandler CloseButtonClicked;

		public void InvokeCloseButtonClicked(EventArgs e)
		{
			CloseButtonClicked?.Invoke(this, e);
		}
		#endregion
	}
}
