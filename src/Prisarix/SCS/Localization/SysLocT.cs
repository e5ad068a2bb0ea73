using Prisarix.Platform.Localization;

namespace Prisarix.SCS.Localization
{
	/// <summary>
	/// Localized texts of the SCS menus, read as strings where a menu or toolbar takes its name as
	/// text rather than as a dictionary key.
	/// </summary>
	public static class SysLocT
	{
		/// <summary>
		/// Name of the SCS toolbar and main menu of the electrical model window.
		/// </summary>
		public static string ScsJavaScsElements => ScsCoreLocalizationDictionary.ЭлементыСКС.GetLocalizedString();
	}
}
