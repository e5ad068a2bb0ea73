/*
 * Defines the keys for the text that the CAD commands show. Each enum member names one string, and
 * its DefaultLocalizeValue attribute holds the default wording, mostly Russian, for prompts,
 * option lists, labels, messages and buttons. The LocalizationEnum attribute tags the whole set
 * with one name string. Several prompts come in pairs: a bracketed prompt with lettered options,
 * and a second string that lists the same options quoted and followed by *-prefixed letters, so
 * both halves of a pair have to be edited together. Some texts carry printf-style %d or %f
 * placeholders that whoever formats them must fill.
 */
using Prisarix.Platform.Localization;

// ReSharper disable once CheckNamespace
namespace Prisarix.Acad.Localization
{
    /// <summary>
    /// The name is given as a string literal, so renaming the enum type leaves this name as it is.
    /// </summary>
    [LocalizationEnum("CadModelLocalizationDictionary")]
    public enum CadModelLocalizationDictionary
	{
		/// <summary>
		/// Members get implicit values 0, 1, 2 and so on in declaration order, so НеИмпортировать
		/// is 0 and КоординатыВставкиВМодель is 1; inserting or reordering a member shifts the
		/// value of every member after it, which matters wherever these values are stored as
		/// numbers.
		/// </summary>
		[DefaultLocalizeValue("Не импортировать")]
		НеИмпортировать,
		/// <summary>
		/// The member name and its default text differ here, so read the attribute, not the name,
		/// to know the wording.
		/// </summary>
		[DefaultLocalizeValue("Система координат")]
		КоординатыВставкиВМодель,
		[DefaultLocalizeValue("Базовая точка")]
		Базовая_точка,
		[DefaultLocalizeValue("Координатная сетка")]
		CadLib_сетка,
		[DefaultLocalizeValue("Ось Z")]
		AxisZ,
		[DefaultLocalizeValue("Ось X")]
		AxisX,
		[DefaultLocalizeValue("Ось Y")]
		AxisY,
		[DefaultLocalizeValue("Здания и сооружения")]
		CadLibЗданияИСооружения,
		[DefaultLocalizeValue("Здание (сооружение)")]
		CadLibЗдание,
		[DefaultLocalizeValue("Система")]
		CadLibСистема,
		[DefaultLocalizeValue("Раздел")]
		CadLibРаздел,
		[DefaultLocalizeValue("Параметры экспорта")]
		ПараметрыЭкспортаВМодельCadLib,
		[DefaultLocalizeValue("Удалить старые данные в модели")]
		ОтчиститьСтарыеДанныеВМодели,
		[DefaultLocalizeValue("Отчисика данных")]
		ОтчисикаДанных,
		[DefaultLocalizeValue("Каталог для объектов в модели CADLib МиА")]
		КаталогОбъектовВМодельCadLib,

		/// <summary>
		/// A leading \n escape starts the text on a new line; many prompts below begin with it,
		/// while plain labels such as the height captions that follow do not.
		/// </summary>
		[DefaultLocalizeValue("\nУкажите точку вставки вершины: ")]
		_NукажитеТочкуВставкиВершины,
		[DefaultLocalizeValue("Высота установки (мм)")]
		_ВысотаУстановкиМм,
		[DefaultLocalizeValue("Высота нижней точки (мм)")]
		_ВысотаНижнейТочкиМм,
		[DefaultLocalizeValue("Высота верхней точки (мм)")]
		_ВысотаВерхнейТочкиМм,
		[DefaultLocalizeValue("Высота вершины (мм)")]
		_ВысотаВершиныМм,
		/// <summary>
		/// Each bracketed option is a letter followed by its caption, separated by slashes; the
		/// next member lists the same seven letters E, D, O, B, F, S and V.
		/// </summary>
		[DefaultLocalizeValue("\nУкажите следующую вершину или [E Прервать/D Направить/O Сменить ориентацию/B Отступ за линию/F Отступ до линии/S Вести с отступом/V Задать размер отступа]")]
		_NукажитеСледующуюВершинуИлиEПрерватьdНаправитьoСменитьОриентациюbОтступЗаЛиниюfОтступДоЛинииsВестиСОтступомvЗадатьРазмерОтступа,
		/// <summary>
		/// Each caption sits in double quotes, escaped as \" inside the C# literal, and the tail
		/// repeats the letters as *E through *V in the same order as the captions.
		/// </summary>
		[DefaultLocalizeValue("\"E Прервать\" \"D Направить\" \"O Сменить ориентацию\" \"B Отступ за линию\" \"F Отступ до линии\" \"S Вести с отступом\" \"V Задать размер отступа\"  *E *D *O *B *F *S *V")]
		_EПрерватьDНаправитьOСменитьОриентациюBОтступЗаЛиниюFОтступДоЛинииSВестиСОтступомVЗадатьРазмерОтступаEDPOBFSV,
		[DefaultLocalizeValue("\nУкажите первую точку линии")]
		_NукажитеПервуюТочкуЛинии,
		/// <summary>
		/// Pairs with the next member, which carries only the V option.
		/// </summary>
		[DefaultLocalizeValue("\nУкажите следующею точку линии [V Задать размер отступа]")]
		_NукажитеСледующеюТочкуЛинииVЗадатьРазмерОтступа,
		[DefaultLocalizeValue("\"V Задать размер отступа\" *V")]
		_VЗадатьРазмерОтступаV,
		[DefaultLocalizeValue("\nУкажите изменение высоты (мм):")]
		_NукажитеИзменениеВысотыМм,
		[DefaultLocalizeValue("\nЗадайте направление(угол) в плоскости XY: ")]
		_NзадайтеНаправлениеуголВПлоскостиXy,
		[DefaultLocalizeValue("\nЗадайте длину вектора или [X значение/Y значение]")]
		_NзадайтеДлинуВектораИлиXЗначениеyЗначение,
		[DefaultLocalizeValue("\nИспользуйте параметр Y: [cos(угла наклона) = 0]")]
		_NиспользуйтеПараметрYCosуглаНаклона0,
		[DefaultLocalizeValue("\nИспользуйте параметр X: [sin(угла наклона) = 0]")]
		_NиспользуйтеПараметрXSinуглаНаклона0,
		/// <summary>
		/// %f is a printf-style placeholder, not a .NET {0} one, so string.Format would leave it
		/// untouched; the code that formats this text must supply one floating-point value, and the
		/// next member uses the same placeholder.
		/// </summary>
		[DefaultLocalizeValue("\nПредыдущий размер отступа: %f Ввведите новый размер отступа")]
		_NпредыдущийРазмерОтступаFВвведитеНовыйРазмерОтступа,
		[DefaultLocalizeValue("\nНовый размер отступа: %f")]
		_NновыйРазмерОтступаF,
		/// <summary>
		/// Lists four modes keyed 2, 3, П and В; the next member and _23ПВ carry the same four
		/// keys, two of them Cyrillic letters.
		/// </summary>
		[DefaultLocalizeValue("или [2 Режим по 2 точкам/3 Режим по 3 точкам/П Режим полилинии/В Режим выбора контура]")]
		_Или2РежимПо2Точкам3РежимПо3ТочкамоРежимПолилиниивРежимВыбораКонтура,
		[DefaultLocalizeValue("\"2 Режим по 2 точкам\" \"3 Режим по 3 точкам \" \"П Режим полилинии\" \"В Режим выбора контура\" *2 *3 *П *В")]
		_2РежимПо2Точкам3РежимПо3ТочкамоРежимПолилиниивРежимВыбораКонтура,
		[DefaultLocalizeValue("\nУкажите контур. Полилинию или регион.")]
		_NукажитеКонтурПолилиниюИлиРегион,
		/// <summary>
		/// Begins with a space and the word for "or", so it reads as a continuation added after
		/// another prompt; its keys are D and W.
		/// </summary>
		[DefaultLocalizeValue(" или [D По умолчанию/W С отступом от стены]")]
		_ИлиDПоУмолчаниюwСОтступомОтСтены,
		[DefaultLocalizeValue("\"D По умолчанию\" \"W С отступом от стены\" *D *W")]
		_DПоУмолчаниюwСОтступомОтСтены,
		[DefaultLocalizeValue("\nВведите значение отступа ")]
		_NвведитеЗначениеОтступа,
		[DefaultLocalizeValue("\nУкажите угол поворота: ")]
		_NукажитеУголПоворота,
		[DefaultLocalizeValue("Укажите угол области")]
		_УкажитеУголОбласти,
		[DefaultLocalizeValue("Укажите длину области")]
		_УкажитеДлинуОбласти,
		[DefaultLocalizeValue("Укажите ширину области")]
		_УкажитеШиринуОбласти,
		[DefaultLocalizeValue("\nУкажите точку привязки выносной линии")]
		_NукажитеТочкуПривязкиВыноснойЛинии,
		/// <summary>
		/// The trailing space leaves room for detail to follow this message.
		/// </summary>
		[DefaultLocalizeValue("Ошибка с лицензированием ")]
		_ОшибкаСЛицензированием,
		[DefaultLocalizeValue("\nЗакройте текущий проект. Cохраните все документы и выйдите из приложения.\n")]
		_NзакройтеТекущийПроектCохранитеВсеДокументыИВыйдитеИзПриложенияn,
		[DefaultLocalizeValue("В случае необходимости обратитесь к распространителю продукта.")]
		_ВСлучаеНеобходимостиОбратитесьКРаспространителюПродукта,
		[DefaultLocalizeValue("Для взрыва чертеж необходимо записать")]
		_ДляВзрываЧертежНеобходимоЗаписать,
		/// <summary>
		/// Ends with a colon and a space so that a file name can follow it.
		/// </summary>
		[DefaultLocalizeValue("Чертеж взорван в файл: ")]
		_ЧертежВзорванВФайл,
		/// <summary>
		/// The embedded \n splits the text into two lines, a general refusal and then the cause;
		/// the next member shares the first line.
		/// </summary>
		[DefaultLocalizeValue("Нельзя создать соединение под данным углом\nНе определена ближайшая точка")]
		_НельзяСоздатьСоединениеПодДаннымУгломnнеОпределенаБлижайшаяТочка,
		[DefaultLocalizeValue("Нельзя создать соединение под данным углом\nТочка пересечения вне линии цели")]
		_НельзяСоздатьСоединениеПодДаннымУгломnточкаПересеченияВнеЛинииЦели,
		[DefaultLocalizeValue("\nНеобходимо указать полилинию или регион")]
		_NнеобходимоУказатьПолилиниюИлиРегион,
		[DefaultLocalizeValue("\nНеобходимо указать замкнутую полилинию")]
		_NнеобходимоУказатьЗамкнутуюПолилинию,
		[DefaultLocalizeValue("\nОшибка при получении контура")]
		_NошибкаПриПолученииКонтура,
		[DefaultLocalizeValue("\nРежим подключения объектов [ВКЛ]:")]
		_NрежимПодключенияОбъектовВкл,
		[DefaultLocalizeValue("\nРежим подключения объектов [ВЫКЛ]:")]
		_NрежимПодключенияОбъектовВыкл,
		[DefaultLocalizeValue("\nУкажите точку подключения: ")]
		_NукажитеТочкуПодключения,
		[DefaultLocalizeValue("\nУкажите WO объект")]
		_NукажитеWoОбъект,
		[DefaultLocalizeValue("\nУкажите набор WO объектов")]
		_NукажитеНаборWoОбъектов,
		[DefaultLocalizeValue("\nУкажите ссылку на блок")]
		_УкажитеСсылкуНаБлок,
		[DefaultLocalizeValue("\nУкажите кривую (cad-curve):")]
		_УкажитеКривуюCadcurve,
		[DefaultLocalizeValue("Не удается открыть файл шаблона:")]
		_НеУдаетсяОткрытьФайлШаблона,
		[DefaultLocalizeValue("\nФайл шаблона пропущен")]
		_NфайлШаблонаПропущен,
		[DefaultLocalizeValue("Имя")]
		_Имя,
		[DefaultLocalizeValue("Стиль текста")]
		_СтильТекста,
		[DefaultLocalizeValue("Высота текста")]
		_ВысотаТекста,
		[DefaultLocalizeValue("Данный стиль текста не может быть удален")]
		_ДанныйСтильТекстаНеМожетБытьУдален,
		[DefaultLocalizeValue("Высота точки (мм)")]
		_ВысотаТочкиМм,

		[DefaultLocalizeValue("Нельзя добавить вершину к изогнутому участку")]
		_НельзяДобавитьВершинуКИзогнутомуУчастку,
		[DefaultLocalizeValue("\nУкажите промежуточную вершину для удаления: ")]
		_NукажитеПромежуточнуюВершинуДляУдаления,
		[DefaultLocalizeValue("\nУкажите точку разбиения: ")]
		_NукажитеТочкуРазбиения,

		/// <summary>
		/// %d is a printf-style integer placeholder; this text and the next two that contain %d
		/// each need one integer argument.
		/// </summary>
		[DefaultLocalizeValue("\nПроверка объектов: [Число %d]")]
		_NпроверкаОбъектовЧислоD,
		[DefaultLocalizeValue("\nПроверка завершена: [Число исправленных ошибок %d]")]
		_NпроверкаЗавершенаЧислоИсправленныхОшибокD,

		[DefaultLocalizeValue("\nСоединение: Укажите первый объект:")]
		_NсоединениеУкажитеПервыйОбъект,
		[DefaultLocalizeValue("\nСоединение: Укажите следующий объект:")]
		_NсоединениеУкажитеСледующийОбъект,
		[DefaultLocalizeValue("\nЗавершение связывания объектов")]
		_NзавершениеСвязыванияОбъектов,

		[DefaultLocalizeValue("\nНайдено %d объектов для создания аксонометрии.")]
		_NнайденоDОбъектовДляСозданияАксонометрии,
		[DefaultLocalizeValue("Комната прямоугольная")]
		_КомнатаПрямоугольная,

		[DefaultLocalizeValue("2 3 П В")]
		_23ПВ,
		/// <summary>
		/// These short strings put a parenthesised letter on a new line; (В) and (П) use letters
		/// from the mode list above.
		/// </summary>
		[DefaultLocalizeValue("\n(О) ")]
		_Nо,
		[DefaultLocalizeValue("\n(В) ")]
		_Nв,

		[DefaultLocalizeValue("\nУкажите первую точку: ")]
		_NукажитеПервуюТочку,
		[DefaultLocalizeValue("\nУкажите вторую точку: ")]
		_NукажитеВторуюТочку,
		[DefaultLocalizeValue("\nУкажите местоположение размерной линии: ")]
		_NукажитеМестоположениеРазмернойЛинии,
		[DefaultLocalizeValue("Укажите первую точку")]
		_УкажитеПервуюТочку,
		[DefaultLocalizeValue("Укажите вторую точку")]
		_УкажитеВторуюТочку,

		[DefaultLocalizeValue("Укажите первую точку полилинии")]
		_УкажитеПервуюТочкуПолилинии,
		[DefaultLocalizeValue("Укажите следующую точку полилинии")]
		_УкажитеСледущуюТочкуПолилинии,
		[DefaultLocalizeValue("\nУкажите следующую точку линии")]
		_NУкажитеСледущуюТочкуЛинии,

		[DefaultLocalizeValue("\n(П) ")]
		_Nп,
		/// <summary>
		/// These two members are named the same as their text, a single Cyrillic letter.
		/// </summary>
		[DefaultLocalizeValue("П")]
		П,
		[DefaultLocalizeValue("В")]
		В,
		[DefaultLocalizeValue("Укажите точку вставки вершины")]
		_УкажитеТочкуВставкиВершины,

		/// <summary>
		/// Ends with \n as well as starting with it, unlike most prompts here.
		/// </summary>
		[DefaultLocalizeValue("\nВыберите первую точку\n")]
		SelectFirstPoint,
		[DefaultLocalizeValue("Выберите следующую вершину")]
		SelectNextVertex,
		[DefaultLocalizeValue("90 градусов")]
		Angle90,
		[DefaultLocalizeValue("180 градусов")]
		Angle180,
		[DefaultLocalizeValue("270 градусов")]
		Angle270,
		[DefaultLocalizeValue("Произвольный угол")]
		CustomAngle,
		[DefaultLocalizeValue("Укажите угол вращения")]
		SelectRotationAngle,
		[DefaultLocalizeValue("Угол вращения")]
		SRotationAngle,
		[DefaultLocalizeValue("Применить")]
		Apply,
		[DefaultLocalizeValue("Отмена")]
		Cancel,
		/// <summary>
		/// From here on the defaults are mostly English, with Floors and the last member in
		/// Russian; AxiesX, AxiesY and AxiesZ are members separate from AxisX, AxisY and AxisZ, and
		/// their texts differ.
		/// </summary>
		[DefaultLocalizeValue("Axies X")]
		AxiesX,
		[DefaultLocalizeValue("Axies Y")]
		AxiesY,
		[DefaultLocalizeValue("Axies Z")]
		AxiesZ,
		[DefaultLocalizeValue("Building")]
		Building,
		[DefaultLocalizeValue("Cad lib grid")]
		CadLibGrid,
		[DefaultLocalizeValue("Catalog")]
		Catalog,
		[DefaultLocalizeValue("Clear prev data")]
		ClearPrevData,
		[DefaultLocalizeValue("Connectors installation")]
		ConnectorsInstallation,
		[DefaultLocalizeValue("Cwkabel")]
		Cwkabel,
		[DefaultLocalizeValue("Export params")]
		ExportParams,
		[DefaultLocalizeValue("Этажи")]
		Floors,
		[DefaultLocalizeValue("Origin")]
		Origin,
		[DefaultLocalizeValue("Selecr category name")]
		SelecrCategoryName,
		[DefaultLocalizeValue("System")]
		System,
		/// <summary>
		/// Distinct from _ВысотаУстановкиМм, whose text puts the unit in parentheses.
		/// </summary>
		[DefaultLocalizeValue("Высота установки мм")]
		ВысотаУстановкиМм,
	}
}
