using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.Localization
{
	/// <summary>
	/// This string is the dictionary key, so renaming it detaches the existing translations.
	/// </summary>
	[LocalizationEnum("ElsAbbreviationLocalizationDictionary")]
	public enum ElsAbbreviationLocalizationDictionary
	{
		/// <summary>
		/// The defaults mix Latin and Cyrillic letters that look alike. Keep each one in its own
		/// script.
		/// </summary>
		[DefaultLocalizeValue("ЯУ")]
		ControlBox,
		[DefaultLocalizeValue("QF")]
		Automat,
		[DefaultLocalizeValue("QS")]
		KnifeSwitch,
		[DefaultLocalizeValue("QSA")]
		Uzdp,
		[DefaultLocalizeValue("KM")]
		Starter,
		[DefaultLocalizeValue("UZ")]
		FreqTransformer,
		[DefaultLocalizeValue("SB")]
		PushButtonStation,
		[DefaultLocalizeValue("ЯТ")]
		BoxWithTransformer,
		[DefaultLocalizeValue("КР")]
		CompensationReactivePower,
		/// <summary>
		/// The single-letter cable prefixes come before cable designations.
		/// </summary>
		[DefaultLocalizeValue("н")]
		PowerCablePrefix,
		[DefaultLocalizeValue("к")]
		ControlCablePrefix,
		[DefaultLocalizeValue("гр")]
		Group,
		[DefaultLocalizeValue("Т")]
		Trace,
		[DefaultLocalizeValue("С")]
		Lighting,
		[DefaultLocalizeValue("Р")]
		Socket,
		[DefaultLocalizeValue("В")]
		Switch,
		[DefaultLocalizeValue("П")]
		CSwitch,
		[DefaultLocalizeValue("К")]
		Case,
		[DefaultLocalizeValue("Отверстие")]
		Opening
	}
}
