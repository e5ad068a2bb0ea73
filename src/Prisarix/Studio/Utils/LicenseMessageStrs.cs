/*
 * Supplies the localized message and title for the prompt asking the user to register. Each read
 * fetches the text again, and the abstract class serves only as a holder for these static
 * properties.
 */
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Utils
{
	public abstract class LicenseMessageStrs
	{
		public static string NeedRegistrationMessage =>
			LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary
				.ДаннаяФункцияНедоступна_ЗарегистрируйтеПродукт_);

		public static string NeedRegistrationTitle =>
			LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.РегистрацияПродукта);
	}
}
