/*
 * Checks a web update service for a newer version, identifying the user by a GUID stored in an XML
 * file under the local user settings, which is created on first use. A manual check calls the
 * service synchronously and always shows a modal UpdatesForm, with an error message if any step
 * throws. An automatic check calls the service asynchronously. On completion it shows a non-modal
 * AutoUpdateWindow only for a real update notice and only while notification is enabled, and its
 * errors are swallowed. Replies have the form message%site and are split on the percent sign.
 */
using System;
using System.IO;
using System.Xml;
using Prisarix.Utils;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Platform.UI.Updater;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Wpf;

namespace Prisarix.Wpf
{
	#region UpdateChecker

	/// <summary>
	/// Реализация <see cref="IUpdateChecker"/>
	/// </summary>
	[Component]
	internal sealed class UpdateChecker : IUpdateChecker
	{
		#region Fields

		private readonly IApplicationInformation _applicationInformation;
		private readonly IDirectories _directories;
		private readonly IWebUpdateServiceCreator _webUpdateServiceCreator;

		private readonly IDialogStack _dialogStack;
		private const string SiteSplitter = "%";
		/// <summary>
		/// Static readonly, so both texts are localized once, when the type is first used; replies
		/// are compared against these exact strings.
		/// </summary>
		private static readonly string DefaultMessage = PlatformUILocalizationDictionary.ВыИспользуетеПоследнююВерсиюПрограммы.GetLocalizedString();
		private static readonly string DefaultErrorMsg = PlatformUILocalizationDictionary.ОшибкаОбновления.GetLocalizedString();

		#endregion Fields

		#region Constructors

		public UpdateChecker(
			IApplicationInformation applicationInformation, 
			IDirectories directories, 
			IWebUpdateServiceCreator webUpdateServiceCreator, 
			IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(webUpdateServiceCreator, nameof(webUpdateServiceCreator));
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
			Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));

			_applicationInformation = applicationInformation;
			_directories = directories;
			_webUpdateServiceCreator = webUpdateServiceCreator;
			_dialogStack = dialogStack;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Static, so the setting is shared by every instance and read by the static completion
		/// handler.
		/// </summary>
		private static bool IsNotifyNewVersion { get; set; } = true;

		bool IUpdateChecker.IsNotifyNewVersion
		{
			get { return IsNotifyNewVersion; }
			set { IsNotifyNewVersion = value; }
		}

		#endregion Properties

		#region Methods

		void IUpdateChecker.CheckUpdates(bool isAuto)
		{
			CheckUpdates(isAuto);
		}

		private void CheckUpdates(bool isAuto)
		{
			if (!isAuto)
				CheckUpdates();
			else
				AutoCheckUpdate();
		}

		private void CheckUpdates()
		{
			try
			{
				LoadUserSettings(out var uid);
				// For "text%site" this gives ["text", "site"]; a reply without '%' gives one
				// element and an empty site, and any parts after a second '%' are ignored.
				var info = CheckUpdatesOnServer(uid).Split(SiteSplitter.ToCharArray());
				var site = info.Length == 1 ? string.Empty : info[1];

				// The server's latest-version text is swapped for the application-specific
				// wording.
				var updateWindow = new UpdatesForm(info[0] == DefaultMessage ? NonUpdateMessage : info[0], site);
				updateWindow.ShowDialogOnOwner(_dialogStack);
			}
			catch
			{
				var updateWindow = new UpdatesForm(DefaultErrorMsg, string.Empty);
				updateWindow.ShowDialogOnOwner(_dialogStack);
			}
		}

		private static string NonUpdateMessage => PlatformUILocalizationDictionary.ВыИспользуетеПоследнююВерсиюПриложения.GetLocalizedString();

		private void AutoCheckUpdate()
		{
			try
			{
				LoadUserSettings(out var uid);
				// Returns at once; the result arrives through OnCheckUpdatesCompletedEventHandler.
				CheckUpdatesOnServerAsync(uid);
			}
			catch
			{ }
		}

		private string CheckUpdatesOnServer(Guid userIdentificator)
		{
			return _webUpdateServiceCreator.CreateWebService().CheckUpdates(_applicationInformation.ApplicationName,
				ApplicationInformation.ProductVersion, userIdentificator.ToString());
		}

		private void CheckUpdatesOnServerAsync(Guid userIdentificator)
		{
			var callback = _webUpdateServiceCreator.CreateWebService();
			callback.CheckUpdatesCompleted += OnCheckUpdatesCompletedEventHandler;
			callback.CheckUpdatesAsync(_applicationInformation.ApplicationName, ApplicationInformation.ProductVersion,
				userIdentificator.ToString());
		}

		private static void OnCheckUpdatesCompletedEventHandler(object sender, CheckUpdatesCompletedEventArgs e)
		{
			try
			{
				// Reading Result throws if the call failed; the surrounding catch then drops it
				// silently.
				var updateInfo = e.Result;
				// In automatic mode neither the up-to-date reply nor the error text leads to a
				// popup.
				if (updateInfo == DefaultMessage || updateInfo == DefaultErrorMsg) return;
				if (!IsNotifyNewVersion) return;
				var info = updateInfo.Split(SiteSplitter.ToCharArray());
				var site = info.Length == 1 ? string.Empty : info[1];
				var message = info[0] == DefaultMessage ? NonUpdateMessage : info[0];

				var autoForm = new AutoUpdateWindow();
				autoForm.InitAutoUpdateWindow(message, site);
				autoForm.Show();
			}
			catch
			{ }
		}

		private void LoadUserSettings(out Guid userIdentificator)
		{
			// A missing file is created with a fresh GUID, so the first check on a machine always
			// yields an identifier.
			if (!File.Exists(ConfigPath))
				CreateSettingFile();

			var doc = new XmlDocument();
			doc.Load(ConfigPath);

			if (doc.DocumentElement == null)
				throw new Exception(DefaultErrorMsg);
			var element = doc.DocumentElement.SelectSingleNode("userIdentificator");
			// A missing element or a malformed GUID throws here; both callers catch it.
			userIdentificator = Guid.Parse(element.InnerText.Trim());
		}
		 
		private void CreateSettingFile()
		{
			var settings = new XmlWriterSettings
			{
				Indent = true
			};

			if (!Directory.Exists(_directories.LocalUserSettings))
				Directory.CreateDirectory(_directories.LocalUserSettings);

			// Writes a root element updatessettings holding one userIdentificator element with a
			// new GUID, the shape LoadUserSettings reads back.
			using (var writer = XmlWriterWrapper.Create(ConfigPath, settings))
			{
				Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
				writer.WriteStartDocument();
				writer.WriteStartElement("updatessettings");
				writer.WriteElementString("userIdentificator", Guid.NewGuid().ToString());
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
			}
		}

		private string ConfigPath => OS.PathCombiner.Combine(_directories.LocalUserSettings, "UpdatesSettings.xml");

		#endregion Methods
	}

	#endregion UpdateChecker
}
