/*
 * Enumerates the localizable strings of the Electrica add-in. Each member carries its Russian
 * default text in DefaultLocalizeValue, and LocalizationEnum names the dictionary the members
 * belong to. Most member names are that text with spaces dropped and punctuation turned into
 * underscores, while the last few members use English names. Some values are format strings with
 * placeholders or contain line breaks, so callers that fill them must supply matching arguments.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Localization;

[LocalizationEnum("ElectricaAddInLocalizationDictionary")]
public enum ElectricaAddInLocalizationDictionary
{
	/// <summary>
	/// Members have implicit values counting up from zero in declaration order, so inserting or
	/// reordering a member renumbers every member after it.
	/// </summary>
	[DefaultLocalizeValue("Выноски секции (выключателя)")]
	ВыноскиСекции_выключателя_,

	[DefaultLocalizeValue("Выноски трасс")]
	ВыноскиТрасс,

	[DefaultLocalizeValue("Выноска имени трассы")]
	ВыноскаИмениТрассы,

	[DefaultLocalizeValue("Выноска жил")]
	ВыноскаЖил,

	[DefaultLocalizeValue("Выноска групп")]
	ВыноскаГрупп,

	/// <summary>
	/// The escaped quotes and the trailing space are part of the default text itself.
	/// </summary>
	[DefaultLocalizeValue("База данных \"Электрика\" ")]
	БазаДанных_Электрика_,

	[DefaultLocalizeValue("Проект по электрике")]
	ПроектПоЭлектрике,

	[DefaultLocalizeValue("Проект Электрика")]
	ПроектЭлектрика,

	[DefaultLocalizeValue("Структуры шкафов")]
	СтруктурыШкафов,

	/// <summary>
	/// Two placeholders: if this is filled with string.Format, fewer than two arguments throw a
	/// FormatException.
	/// </summary>
	[DefaultLocalizeValue("Шкаф = {0} / {1}")]
	Шкаф__0___1_,

	[DefaultLocalizeValue("Результаты расчета освещенности")]
	РезультатыРасчетаОсвещенности,

	[DefaultLocalizeValue("Расчет освещенности")]
	РасчетОсвещенности,

	[DefaultLocalizeValue("Запись результата освещенности")]
	ЗаписьРезультатаОсвещенности,

	[DefaultLocalizeValue("Данные помещения")]
	ДанныеПомещения,

	[DefaultLocalizeValue("Тип светильника")]
	ТипСветильника,

	[DefaultLocalizeValue("Число светильников")]
	ЧислоСветильников,

	[DefaultLocalizeValue("Данные светильника")]
	ДанныеСветильника,

	[DefaultLocalizeValue("Шаблон страницы")]
	ШаблонСтраницы,

	/// <summary>
	/// The \n splits the default text over two lines.
	/// </summary>
	[DefaultLocalizeValue("В проекте есть шкафы с совпадающими именами!\nДанные шкафы будут игнорированы")]
	ВПроектеЕстьШкафыССовпадающимиИменами_ДанныеШкафыБудутИгнорированы,

	[DefaultLocalizeValue("Таблица выбора оборудования")]
	ТаблицаВыбораОборудования,

	[DefaultLocalizeValue("Создание принципиальной схемы")]
	СозданиеПринципиальнойСхемы,

	[DefaultLocalizeValue("РТМ: Заголовок")]
	РТМ_Заголовок,

	[DefaultLocalizeValue("РТМ: Содержание")]
	РТМ_Содержание,

	[DefaultLocalizeValue("Программный комплекс \"Project StudioCS Электрика\"  предназначен для проектирования электроснабжения жилых, административных и промышленных объектов")]
	ПрограммныйКомплекс_ProjectStudioCSЭлектрика_ПредназначенДляПроектированияЭлектроснабженияЖилых_АдминистративныхИПромышленныхОбъектов,

	[DefaultLocalizeValue("Project StudioCS Электрика")]
	ProjectStudioCSЭлектрика,

	[DefaultLocalizeValue("Свойства (Эл.)")]
	Свойства_Эл__,

	/// <summary>
	/// A single placeholder follows the colon with no space between them.
	/// </summary>
	[DefaultLocalizeValue("Этаж:{0}")]
	Этаж__0_,

	[DefaultLocalizeValue("Минимальный ТКЗ")]
	МинимальныйТКЗ,

	[DefaultLocalizeValue("Максимальный ТКЗ")]
	МаксимальныйТКЗ,

	[DefaultLocalizeValue("Электрическая дуга")]
	ЭлектрическаяДуга,

	[DefaultLocalizeValue("Резерв")]
	Резерв,

	/// <summary>
	/// Here the member name keeps only the opening words of the text, not the whole sentence.
	/// </summary>
	[DefaultLocalizeValue("Элементы цепи, помеченные этим символом учитываются только при подсчёте минимального ТКЗ")]
	ЭлементыЦепиПомеченныеЭтимСимволомУчитываются,

	[DefaultLocalizeValue("Высоты (мм)")]
	ВысотыМм,

	[DefaultLocalizeValue("Высоты (м)")]
	ВысотыМ,

	[DefaultLocalizeValue("Номер помещения / имя зоны")]
	НомерПомещенияИлиИмяЗоны,

	[DefaultLocalizeValue("Наименование помещения / зоны")]
	НаименованиеПомещенияИлиЗоны,

	[DefaultLocalizeValue("Площадь помещения / зоны, м2")]
	ПлощадьПомещенияИлиЗоны_М2,

	/// <summary>
	/// The placeholder is followed by a line break, so the filled value always spans at least two
	/// lines.
	/// </summary>
	[DefaultLocalizeValue("{0}\n(аварийный режим)")]
	_0__АварийныйРежим_,

	/// <summary>
	/// ElLightReportModes' EnumAttribute pairs this member with EmergencyMode.
	/// </summary>
	[DefaultLocalizeValue("Аварийный режим")]
	АварийныйРежим,

	[DefaultLocalizeValue("Равномерность освещенности Емин/Еср; Емин/Емакс")]
	РавномерностьОсвещенностиEmin_Eср_Emin_Emax,

	[DefaultLocalizeValue("Коэффициент эксплуатации MF, о.е.")]
	КоэффициентЭксплуатацииMF_О_е_,

	[DefaultLocalizeValue("Ки, о.е.")]
	Ки_О_е_,

	[DefaultLocalizeValue("Кз;MF, о.е.")]
	Кз_MF_О_е_,

	/// <summary>
	/// From here on, members take English names while their defaults stay in Russian;
	/// ElLightReportModes' EnumAttribute pairs this member with its WorkingMode.
	/// </summary>
	[DefaultLocalizeValue("Рабочий режим")]
	WorkingMode,

	[DefaultLocalizeValue("Отображать режимы освещения")]
	ShowLightingModes,

	[DefaultLocalizeValue("Режимы работы освещения, строки которых выводятся в отчет")]
	ShowLightingModesDescription
}
