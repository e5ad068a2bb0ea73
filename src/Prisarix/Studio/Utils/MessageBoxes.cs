/*
 * Shows localized message boxes over a given owner window: one asks whether to overwrite a file,
 * the other reports a missing file. In both, the path is filled into the localized text.
 */
using System.IO;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Utils
{
	public class MessageBoxes
	{
		public static bool ConfirmFileOverride(IWin32Window form, string path)
		{
			DialogResult result = MessageBox.Show(form,
				string.Format(
					LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.MessageConfirmFileOverride),
					path), LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.CaptionConfirmFileOverride),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

			return result == DialogResult.Yes;
		}

		public static bool CheckFileOverride(IWin32Window form, string path)
		{
			// Prompts only when the file exists. Returns true when there is nothing to overwrite
			// or when the user answers Yes, which is also the default button.
			return !File.Exists(path) || ConfirmFileOverride(form, path);
		}

		public static void FileNotFound(IWin32Window form, string path)
		{
			MessageBox.Show(form,
				string.Format(LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.FileNotFound), path),
				LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.FileReadingError), MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
	}
}
