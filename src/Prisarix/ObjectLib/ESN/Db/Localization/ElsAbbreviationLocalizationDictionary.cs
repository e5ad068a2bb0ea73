/*
 * Declares a localization enum whose members each carry a default display text through
 * DefaultLocalizeValue: short equipment designations, cable and circuit prefixes, and longer
 * Russian labels. The members have no explicit numbers, so each takes its position in declaration
 * order, starting at 0. Inserting a member shifts the value of every member after it.
 */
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
		/// <summary>
		/// Automat and QF share the default text QF, so the text alone does not show which member
		/// produced it.
		/// </summary>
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
		Opening,
		/// <summary>
		/// The defaults of FR1 and FR2 contain a space that the member names lack.
		/// </summary>
		[DefaultLocalizeValue("FR 1")]
		FR1,
		[DefaultLocalizeValue("FR 2")]
		FR2,
		[DefaultLocalizeValue("KMT")]
		KMT,
		[DefaultLocalizeValue("Letter")]
		Letter,
		[DefaultLocalizeValue("QF")]
		QF,
		/// <summary>
		/// UZDP defaults to Uzdp, while Uzdp above defaults to QSA. The two member names differ
		/// only in letter case.
		/// </summary>
		[DefaultLocalizeValue("Uzdp")]
		UZDP,
		/// <summary>
		/// The member name АВ is written in Cyrillic letters, so code must use those characters to
		/// refer to it.
		/// </summary>
		[DefaultLocalizeValue("АВ")]
		АВ,
		[DefaultLocalizeValue("Блок защиты")]
		БлокЗащиты,
		[DefaultLocalizeValue("Вывод ШУ")]
		ВыводШУ,
		[DefaultLocalizeValue("Выкл А")]
		ВыклА,
		[DefaultLocalizeValue("Выкл Н")]
		ВыклН,
		[DefaultLocalizeValue("Выключатель")]
		Выключатель,
		[DefaultLocalizeValue("Компенсатор")]
		Компенсатор,
		[DefaultLocalizeValue("Об трасса")]
		ОбТрасса,
		[DefaultLocalizeValue("Осв пр")]
		ОсвПр,
		[DefaultLocalizeValue("ПК")]
		ПК,
		[DefaultLocalizeValue("Преобразователь частоты")]
		ПреобразовательЧастоты,
		[DefaultLocalizeValue("Пускатель")]
		Пускатель,
		[DefaultLocalizeValue("Розетка")]
		Розетка,
		[DefaultLocalizeValue("Трасса")]
		Трасса,
		[DefaultLocalizeValue("Щит")]
		Щит,
		[DefaultLocalizeValue("Ящик С рубильником")]
		ЯщикСРубильником,
	}
}
