/*
 * Exposes localized error texts for invalid file names, invalid path characters and invalid paths.
 * Each property looks its text up in StudioKitLocalizationDictionary on every read rather than
 * storing it.
 */
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Utils
{
	public class IOErrorMessages
	{
		public static string InvalidFileNameErrorMessage =>
			LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.InvalidFileNameErrorMessage);

		public static string InvalidPathCharsErrorMessage =>
			LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.InvalidPathCharsErrorMessage);

		public static string InvalidPathErrorMessage =>
			LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.InvalidPathGeneralErrorMsg);
	}
}
