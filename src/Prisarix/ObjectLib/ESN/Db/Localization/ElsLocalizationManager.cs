namespace Prisarix.ObjectLib.ESN.Db.Localization
{
	using Prisarix.Platform.Localization;

	/// <summary>
	/// Localized texts of the switch connection commands, read from <see cref="ElsLocalizationDictionary"/>
	/// in the current language.
	/// </summary>
	public static class ElsLocalizationManager
	{
		/// <summary>
		/// Menu caption format; {0} is the section number.
		/// </summary>
		public static string ConnectToSwitch => ElsLocalizationDictionary.ConnectToSwitchSection_t.GetLocalizedString();

		/// <summary>
		/// Menu caption format; {0} is the section number.
		/// </summary>
		public static string DisconnectFromSwitch => ElsLocalizationDictionary.DisconnectFromSwitchSection_t.GetLocalizedString();

		/// <summary>
		/// Prompt for the point of a new endpoint.
		/// </summary>
		public static string NewEndpointPosition => ElsLocalizationDictionary.NewEndpointPosition_t.GetLocalizedString();
	}
}
