/*
 * Declares the default texts of a localization dictionary as enum members. Each member's
 * DefaultLocalizeValue is its fallback text, and LocalizationEnum gives the dictionary name. Other
 * code reads a member's text through GetLocalizedString: TableServiceBase uses three members as
 * log and warning messages, and BaseTable uses one as a column caption. Only the first member has
 * an explicit value, so the numbers run 0, 1, 2 and on in declaration order.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Model.Localization {
  /// <summary>
  /// Default texts; "{0}" and "{1}" are filled in with string.Format, so keep the placeholders when
  /// editing a text.
  /// </summary>
  [LocalizationEnum("CaeModelLocalizationDictionary")]
  public enum CaeModelLocalizationDictionary {
    /// <summary>
    /// This explicit 0 anchors the numbering. Each member below is one more than the member before
    /// it, so inserting or removing a member anywhere but the end changes the number of every
    /// member after it.
    /// </summary>
    [DefaultLocalizeValue("Описание в спецификации или короткое имя")]
    ОписаниеВСпецификацииИлиКороткоеИмя = 0,
    [DefaultLocalizeValue("Общее")]
    Общее,
    /// <summary>
    /// Другой and Другое are separate members with different endings, so a caller picks the form
    /// that agrees with the word it describes.
    /// </summary>
    [DefaultLocalizeValue("Другой")]
    Другой,
    [DefaultLocalizeValue("Другое")]
    Другое,
    [DefaultLocalizeValue("Коэффициент запаса")]
    КоэффициентЗапаса,

    [DefaultLocalizeValue("Водоснабжение")]
    Водоснабжение,
    [DefaultLocalizeValue("Неизвестное оборудование")]
    НеизвестноеОборудование,

    [DefaultLocalizeValue("Комплектация")]
    Комплектация,
    [DefaultLocalizeValue("Обозначение узла установки")]
    ОбозначениеУзлаУстановки,
    [DefaultLocalizeValue("Позволяет разбить оборудование по разделам")]
    ПозволяетРазбитьОборудованиеПоРазделам,
    [DefaultLocalizeValue("Список комплектующих")]
    СписокКомплектующих,
    [DefaultLocalizeValue("Комплектующие")]
    Комплектующие,
    /// <summary>
    /// Takes two arguments. The second is placed before "шт.", so formatting with "Valve" and 3
    /// gives "Valve (3 шт.)".
    /// </summary>
    [DefaultLocalizeValue("{0} ({1} шт.)")]
    _0___1_Шт__,

    /// <summary>
    /// Has one placeholder, so callers pass a single argument.
    /// </summary>
    [DefaultLocalizeValue("Удалить элемент {0}?")]
    УдалитьЭлемент_0__,

    /// <summary>
    /// BaseTable uses this text as the caption of its Description column, which has ColumnNumber 2
    /// and Width 3.
    /// </summary>
    [DefaultLocalizeValue("Описание таблицы")]
    ОписаниеТаблицы,
    [DefaultLocalizeValue("Имя таблицы:")]
    ИмяТаблицы_,
    [DefaultLocalizeValue("Описание:")]
    Описание_,
    [DefaultLocalizeValue("Редактирование таблиц")]
    РедактированиеТаблиц,
    [DefaultLocalizeValue("Редактирование таблицы")]
    РедактированиеТаблицы,
    [DefaultLocalizeValue("Установить по умолчанию")]
    УстановитьПоУмолчанию,
    /// <summary>
    /// TableServiceBase.Activate passes this text with each exception it logs while loading a
    /// table, so the log shows which step failed.
    /// </summary>
    [DefaultLocalizeValue("Загрузка таблиц TableServiceBase")]
    ЗагрузкаТаблицTableServiceBase,
    /// <summary>
    /// LoadDefaultTable fills "{0}" with the full path of the "_source.xml" file. There is no space
    /// after the colon, so the path follows it directly.
    /// </summary>
    [DefaultLocalizeValue("Невозможно считать файл:{0}")]
    НевозможноСчитатьФайл__0_,

    /// <summary>
    /// "{0}" receives the full file path in TableServiceBase.Activate.
    /// </summary>
    [DefaultLocalizeValue("Таблица \"{0}\" не может быть пустой. Попробуйте переустановить приложение или заполнить таблицу.")]
    Таблица__0__НеМожетБытьПустой_ПопробуйтеПереустановитьПриложениеИлиЗаполнитьТаблицу_,
    [DefaultLocalizeValue("Без имени")]
    БезИмени,
    [DefaultLocalizeValue("Схема")]
    Схема,
    [DefaultLocalizeValue("Сеть")]
    Сеть,
    [DefaultLocalizeValue("Устройства")]
    Устройства,
    [DefaultLocalizeValue("ОK")]
    ОK,
    [DefaultLocalizeValue("Список параметров")]
    СписокПараметров,
    [DefaultLocalizeValue("Авт. марк")]
    Авт_Марк,
    /// <summary>
    /// Starts a group of number formats. For each Dn member, the text is a sample with n digits, so
    /// D3 shows "001". PrefixNumberNo has a word instead of a sample.
    /// </summary>
    [DefaultLocalizeValue("Без формата")]
    PrefixNumberNo,
    [DefaultLocalizeValue("01")]
    PrefixNumberD2,
    [DefaultLocalizeValue("001")]
    PrefixNumberD3,
    [DefaultLocalizeValue("0001")]
    PrefixNumberD4,
    [DefaultLocalizeValue("00001")]
    PrefixNumberD5,

    [DefaultLocalizeValue("Сборочные единицы")]
    СборочныеЕдиницы,
    [DefaultLocalizeValue("Сборные модели")]
    СборныеМодели,

    /// <summary>
    /// The texts from here to Прямоугольная are plain captions without placeholders.
    /// </summary>
    [DefaultLocalizeValue("Редактировать на плане")]
    РедактироватьНаПлане,
    [DefaultLocalizeValue("Введите смещение, мм")]
    ВведитеСмещение_мм,
    [DefaultLocalizeValue("Нет выделенных объектов для операции")]
    НетВыделенныхОбъектовДляОперации,
    [DefaultLocalizeValue("Сборки проходок")]
    СборкиПроходок,
    [DefaultLocalizeValue("Проходки")]
    Проходки,
    [DefaultLocalizeValue("Проходка (отверстие закладное)")]
    Проходка_ОтверстиеЗакладное_,
    [DefaultLocalizeValue("Проходка (отверстие по месту)")]
    Проходка_ОтверстиеПоМесту_,
    [DefaultLocalizeValue("Отверстия")]
    Отверстия,
    [DefaultLocalizeValue("Форма")]
    Форма,
    [DefaultLocalizeValue("Круглая")]
    Круглая,
    [DefaultLocalizeValue("Прямоугольная")]
    Прямоугольная,

    [DefaultLocalizeValue("Проходка")]
    Проходка,
    [DefaultLocalizeValue("Комплектующие проходок")]
    КомплектующиеПроходок,
    /// <summary>
    /// The text is a short form suited to a narrow column header.
    /// </summary>
    [DefaultLocalizeValue("Кол-во")]
    Кол_во,

    [DefaultLocalizeValue("Файл схемы")]
    ФайлСхемы,
    [DefaultLocalizeValue("Схемы подключений")]
    СхемыПодключений,

    /// <summary>
    /// "{0}" is filled in before the word dwg, so "Plan" gives "Plan dwg".
    /// </summary>
    [DefaultLocalizeValue("{0} dwg")]
    _0_dwg,

    [DefaultLocalizeValue("Разместить на плане автоматически")]
    РазместитьНаПланеАвтоматически,
    [DefaultLocalizeValue("Пустая трасса")]
    ПустаяТрасса,
    [DefaultLocalizeValue("Каталожные")]
    Каталожные,
    [DefaultLocalizeValue("Изделия")]
    Изделия,
    /// <summary>
    /// The text contains "\n", so the caption takes two lines wherever the control that shows it
    /// honours line breaks.
    /// </summary>
    [DefaultLocalizeValue("Проверка электрического освещения\nна соответствие программе")]
    ПроверкаЭлектроСнабженияНаСоответствиеПрограмме,

    [DefaultLocalizeValue("ЭОМ")]
    ЭОМ,
    [DefaultLocalizeValue("СКС")]
    СКС,
    [DefaultLocalizeValue("ОПС")]
    ОПС,
    [DefaultLocalizeValue("ВК")]
    ВК,
    /// <summary>
    /// Unlike the abbreviations above, which use the same letters in the name and the text, this
    /// member's name is a full word while its text is one letter.
    /// </summary>
    [DefaultLocalizeValue("О")]
    Отопление,

    [DefaultLocalizeValue("Повторитель")]
    Повторитель,
    [DefaultLocalizeValue("Территория")]
    Территория,
    [DefaultLocalizeValue("Зона")]
    Зона,
    [DefaultLocalizeValue("Здание")]
    Здание,
    /// <summary>
    /// This is the singular text; the plural text is a separate member above, СборочныеЕдиницы.
    /// </summary>
    [DefaultLocalizeValue("Сборочная единица")]
    СборочнаяЕдиница,
    
    /// <summary>
    /// Takes three arguments: the object, the size name and the size in mm.
    /// </summary>
    [DefaultLocalizeValue("Линейный объект БД {0}: размер сечения {1} = {2} мм, а должен быть больше нуля")]
    ЛинейныйОбъектБд_0__РазмерСечения_1_____2__Мм_АДолженБытьБольшеНуля,
    /// <summary>
    /// From here to the end, member names are in ordinal string order: Latin capitals first, then
    /// the l_ names, then Cyrillic. Adding a member at its sorted place keeps that order but
    /// changes the numbers of all members after it. Most texts here are the member name split into
    /// words. Unlike names such as УдалитьЭлемент_0__ above, these names do not show their
    /// placeholders, so check each text for the number of arguments it needs.
    /// </summary>
    [DefaultLocalizeValue("Absent")]
    Absent,
    [DefaultLocalizeValue("Big type element")]
    BigTypeElement,
    [DefaultLocalizeValue("Board automatic preset")]
    BoardAutomaticPreset,
    [DefaultLocalizeValue("Building")]
    Building,
    [DefaultLocalizeValue("Cable application")]
    CableApplication,
    [DefaultLocalizeValue("Cable channel application")]
    CableChannelApplication,
    [DefaultLocalizeValue("Category specification")]
    CategorySpecification,
    [DefaultLocalizeValue("Circle opening")]
    CircleOpening,
    [DefaultLocalizeValue("Common spec cat name")]
    CommonSpecCatName,
    /// <summary>
    /// Needs one argument. string.Format throws FormatException if it gets fewer arguments than the
    /// text has placeholders.
    /// </summary>
    [DefaultLocalizeValue("Db dwg files format {0}")]
    DbDwgFilesFormat,
    [DefaultLocalizeValue("Dwg files for specification C")]
    DwgFilesForSpecificationC,
    [DefaultLocalizeValue("Dwg S")]
    DwgS,
    [DefaultLocalizeValue("Family constructor")]
    FamilyConstructor,
    [DefaultLocalizeValue("Gx set equips on plan")]
    Gx_SetEquipsOnPlan,
    [DefaultLocalizeValue("Hvac application")]
    HvacApplication,
    [DefaultLocalizeValue("Large")]
    Large,
    [DefaultLocalizeValue("Light curve")]
    LightCurve,
    [DefaultLocalizeValue("Opening")]
    Opening,
    [DefaultLocalizeValue("Opening element C")]
    OpeningElementC,
    [DefaultLocalizeValue("Opening element kind")]
    OpeningElementKind,
    [DefaultLocalizeValue("Opening form C")]
    OpeningFormC,
    [DefaultLocalizeValue("Opening kind")]
    OpeningKind,
    [DefaultLocalizeValue("Opening kit overall")]
    OpeningKitOverall,
    [DefaultLocalizeValue("Opening set C")]
    OpeningSetC,
    [DefaultLocalizeValue("Openings folder S")]
    OpeningsFolderS,
    [DefaultLocalizeValue("Other")]
    Other,
    [DefaultLocalizeValue("Perforation form C")]
    PerforationFormC,
    [DefaultLocalizeValue("Pipe application")]
    PipeApplication,
    [DefaultLocalizeValue("Presentation category catalog")]
    PresentationCategoryCatalog,
    [DefaultLocalizeValue("Presentation category default catalog")]
    PresentationCategoryDefaultCatalog,
    [DefaultLocalizeValue("Rectang opening")]
    RectangOpening,
    [DefaultLocalizeValue("Restore defaults")]
    RestoreDefaults,
    /// <summary>
    /// This English text and РазместитьНаПланеАвтоматически above are separate members, each with
    /// its own number.
    /// </summary>
    [DefaultLocalizeValue("Set on plan automatically")]
    SetOnPlanAutomatically,
    [DefaultLocalizeValue("Shaft application")]
    ShaftApplication,
    [DefaultLocalizeValue("Shell classifier and part code")]
    ShellClassifierAndPartCode,
    [DefaultLocalizeValue("Small")]
    Small,
    [DefaultLocalizeValue("Small type element")]
    SmallTypeElement,
    [DefaultLocalizeValue("Specification count C")]
    SpecificationCountC,
    [DefaultLocalizeValue("Table")]
    Table,
    [DefaultLocalizeValue("Table description")]
    TableDescription,
    [DefaultLocalizeValue("Table editor caption")]
    TableEditorCaption,
    [DefaultLocalizeValue("Table name")]
    TableName,
    [DefaultLocalizeValue("Tables")]
    Tables,
    /// <summary>
    /// The underscores in Term_ names do not appear in the texts, which are split into words.
    /// </summary>
    [DefaultLocalizeValue("Term category space")]
    Term_Category_Space,
    [DefaultLocalizeValue("Term db space")]
    Term_DbSpace,
    [DefaultLocalizeValue("Term db spec description or db name")]
    Term_DbSpecDescriptionOrDbName,
    [DefaultLocalizeValue("Territory")]
    Territory,
    [DefaultLocalizeValue("Total on floor")]
    TotalOnFloor,
    [DefaultLocalizeValue("Utility set")]
    UtilitySet,
    [DefaultLocalizeValue("Zone")]
    Zone,
    [DefaultLocalizeValue("L db id")]
    l_DbId,
    [DefaultLocalizeValue("L db utility unit")]
    l_DbUtilityUnit,
    /// <summary>
    /// Takes two arguments, in the order {0} then {1}.
    /// </summary>
    [DefaultLocalizeValue("L db utility title mask {0} {1}")]
    l_DbUtility_TitleMask,
    [DefaultLocalizeValue("L field db name 01")]
    l_Field_DbName01,
    [DefaultLocalizeValue("L field tool default 02")]
    l_Field_ToolDefault02,
    [DefaultLocalizeValue("L field user category")]
    l_Field_UserCategory,
    /// <summary>
    /// Takes one argument.
    /// </summary>
    [DefaultLocalizeValue("L new template wizard format question {0}")]
    l_NewTemplateWizard_FormatQuestion,
    [DefaultLocalizeValue("L not assigned")]
    l_NotAssigned,
    [DefaultLocalizeValue("Введите новое значение высоты")]
    ВведитеНовоеЗначениеВысоты,
    /// <summary>
    /// Takes one argument, although the name does not show a placeholder.
    /// </summary>
    [DefaultLocalizeValue("Вы вы подтверждаете удаление элемента XX {0}")]
    ВыВыПодтверждаетеУдалениеЭлементаXX,
    [DefaultLocalizeValue("Выделения объектов не произошло 2")]
    ВыделенияОбъектовНеПроизошло2,
    [DefaultLocalizeValue("Коэффициент")]
    Коэффициент,
    [DefaultLocalizeValue("Маркировка")]
    Маркировка,
    [DefaultLocalizeValue("Маркировка проемов")]
    МаркировкаПроемов,
    [DefaultLocalizeValue("Обозначения")]
    Обозначения,
    [DefaultLocalizeValue("Описание")]
    Описание,
    [DefaultLocalizeValue("Отсутствует")]
    Отсутствует,
    [DefaultLocalizeValue("Помещение")]
    Помещение,
    [DefaultLocalizeValue("Размер")]
    Размер,
    [DefaultLocalizeValue("Размещение")]
    Размещение,
    [DefaultLocalizeValue("Стандартный модуль")]
    СтандартныйМодуль,
    [DefaultLocalizeValue("Утилиты")]
    Утилиты,
    /// <summary>
    /// The words in this member's name are joined with underscores rather than run together as in
    /// most Cyrillic names, and the text uses spaces.
    /// </summary>
    [DefaultLocalizeValue("Форматирование меток розеток и выключателей")]
    Форматирование_меток_розеток_и_выключателей,
    /// <summary>
    /// Takes three arguments, {0}, {1} and {2}. Because this is the last member, a member added
    /// after it gets the next number and leaves all existing numbers unchanged.
    /// </summary>
    [DefaultLocalizeValue("Эскиз неверный размер штриховки 2 {0} {1} {2}")]
    Эскиз_НеверныйРазмерШтриховки2,
  }
}
