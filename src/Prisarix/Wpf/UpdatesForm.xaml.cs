/*
 * Modal window that shows the result of a manual update check and, when a site is given, lets the
 * user open it in the browser. Message and UpdateSite raise PropertyChanged so bound elements
 * refresh. The download button launches only absolute http or https addresses and closes the
 * window in every case.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Studio.Utils;

namespace Prisarix.Wpf
{
	/// <summary>
	/// Логика взаимодействия для UpdatesForm.xaml
	/// </summary>
	internal partial class UpdatesForm : INotifyPropertyChanged
	{

		#region Fields
		private string _message;
		private string _updateSite;
		#endregion

		#region Constructors

		/// <summary>
		/// Leaves Message and UpdateSite null; UpdateChecker uses the two-argument constructor.
		/// </summary>
		public UpdatesForm()
		{
			InitializeComponent();
		}
		public string ProductName
		{
			// Inserts the application name into the localized title format.
			get { return string.Format(PlatformUILocalizationDictionary.ПроверкаНаличияОбновлений_0_.GetLocalizedString(), Prisarix.CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName); }
		}

		public UpdatesForm(string updateMessage, string site)
		{
			InitializeComponent();
			Message = updateMessage;
			UpdateSite = site;
		}

		#endregion

		#region Properties

		private Hyperlink HyperLink => _hyperLink ?? throw new NullReferenceException();

		public string Message
		{
			get { return _message; }
			set
			{
				_message = value;
				OnPropertyChanged("Message");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public string UpdateSite
		{
			get { return _updateSite; }
			set
			{
				_updateSite = value;
				// Only disables the hyperlink; UpdateSite must be set after InitializeComponent,
				// since HyperLink throws until the element exists.
				if (string.IsNullOrEmpty(_updateSite))
					HyperLink.IsEnabled = false;

				OnPropertyChanged("UpdateSite");
			}
		}
		#endregion

		#region Methods

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void DownloadButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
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
			finally{ Close(); }
		}
		#endregion
	}
}
