/*
 * Keys for the report generator's user messages, registered for localization under the enum's own
 * name. Each attribute holds a default Russian text, covering a missing template, the export
 * caption, an unreadable Excel file and document generation errors.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ReportGenerator.Localization
{
	[LocalizationEnum(nameof(ReportGeneratorLocalizationDictionary))]
	public enum ReportGeneratorLocalizationDictionary
	{
		/// <summary>
		/// {0} is a format placeholder filled with the caller's value.
		/// </summary>
		[DefaultLocalizeValue("Не найден шаблон {0}")]
		НеНайденШаблон_0_,

		[DefaultLocalizeValue("Выгрузка документа")]
		ВыгрузкаДокумента,

		[DefaultLocalizeValue("Не удалось прочитать MS Excel. Возможно, файл открыт в другом приложении.")]
		НеУдалосьПрочитатьMSExcel_Возможно_ФайлОткрытВДругомПриложении_,

		[DefaultLocalizeValue("Возникла ошибка при генерации документа. Возможно, шаблон поврежден.")]
		ВозниклаОшибкаПриГенерацииДокумента_ВозможноВозможно_ШаблонПоврежден,

		[DefaultLocalizeValue("Возникла ошибка при генерации документа. Документ с таким именем сейчас открыт и используется, закройте файл и повторите генерацию.")]
		ВозниклаОшибкаПриГенерацииДокумента_ДокументСТакимИменемСейчасОткрытИИспользуется_ЗакройтеФайлИПовторитеГенерацию,

		[DefaultLocalizeValue("Возникла ошибка при генерации документа.")]
		ВозниклаОшибкаПриГенерацииДокумента_,
	}
}
