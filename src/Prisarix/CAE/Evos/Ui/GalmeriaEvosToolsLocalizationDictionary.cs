/*
 * Declares the keys for the user-facing text of a tool that exports plan and database objects to a
 * collaboration server. The text covers export progress and results, validation errors about key
 * properties, prompts for mapping floors to levels, and errors from starting and waiting on a СОД
 * server process. Every member carries a DefaultLocalizeValue fallback, and the LocalizationEnum
 * attribute names the dictionary under which the platform looks the keys up. Several members are
 * sentence fragments that callers join with names, paths or numbers, so their wording depends on
 * the order in which they are concatenated.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Evos.Ui;

/// <summary>
/// Numeric values are localization keys: keep existing numbers and add new entries at the end.
/// </summary>
[LocalizationEnum("GalmeriaEvosToolsLocalizationDictionary")]
public enum GalmeriaEvosToolsLocalizationDictionary
{
    /// <summary>
    /// The default values are Russian text used when no translation is found.
    /// </summary>
    [DefaultLocalizeValue("Экспорт")]
    Экспорт = 0,

    /// <summary>
    /// Entries 1 and 2 are a model-creation status and its cancelled counterpart, and entry 3 is
    /// the plain cancel label.
    /// </summary>
    [DefaultLocalizeValue("Создание модели")]
    СозданиеМодели = 1,

    [DefaultLocalizeValue("Создание модели отменено")]
    СозданиеМоделиОтменено = 2,

    [DefaultLocalizeValue("Отмена")]
    Отмена = 3,

    /// <summary>
    /// This is a general publication error title. Entry 25 is the more specific case where the
    /// model to publish could not be built.
    /// </summary>
    [DefaultLocalizeValue("Ошибка публикации")]
    ОшибкаПубликации = 4,

    [DefaultLocalizeValue("Экспорт выполнен успешно")]
    ЭкспортВыполненУспешно = 5,

    [DefaultLocalizeValue("Не удалось выполнить экспорт")]
    НеУдалосьВыполнитьЭкспорт = 6,

    [DefaultLocalizeValue("Объект плана")]
    ОбъектПлана = 7,

    /// <summary>
    /// Entries 7 to 9 label an object as a plan object, a database object or a generic object.
    /// </summary>
    [DefaultLocalizeValue("Объект БД")]
    ОбъектБд = 8,

    [DefaultLocalizeValue("Объект")]
    Объект = 9,

    [DefaultLocalizeValue("Ошибка экспорта")]
    ОшибкаЭкспорта = 10,

    /// <summary>
    /// This reports a single database object with empty key properties. Entry 26 is a summary of
    /// the same condition.
    /// </summary>
    [DefaultLocalizeValue("Обнаружен объект БД с незаполненными ключевыми свойствами")]
    ОбнаруженОбъектБдсНезаполненнымиКлючевымиСвойствами = 11,

    /// <summary>
    /// Partial phrase; combined with entry 13 into one message.
    /// </summary>
    [DefaultLocalizeValue("Обнаружены объекты БД")]
    ОбнаруженыОбъектыБд = 12,

    /// <summary>
    /// Follows entry 12 or 14 in a composed message.
    /// </summary>
    [DefaultLocalizeValue("с совпадающим набором ключевых свойств")]
    ССовпадающимНаборомКлючевыхСвойств = 13,

    [DefaultLocalizeValue("Обнаружены объекты плана")]
    ОбнаруженыОбъектыПлана = 14,

    /// <summary>
    /// This is label text for an unknown type.
    /// </summary>
    [DefaultLocalizeValue("Неизвестный тип")]
    НеизвестныйТип = 15,

    [DefaultLocalizeValue("не заполнено")]
    НеЗаполнено = 16,

    /// <summary>
    /// This is raised when no key property is set at all, unlike entry 16, which marks one unfilled
    /// value.
    /// </summary>
    [DefaultLocalizeValue("Не задано ни одно ключевое свойство!")]
    НеЗаданоНиОдноКлючевоеСвойство = 17,

    [DefaultLocalizeValue("Показать на плане")]
    ПоказатьНаПлане = 18,

    [DefaultLocalizeValue("Не удалось открыть объект на плане")]
    НеУдалосьОткрытьОбъектНаПлане = 19,

    [DefaultLocalizeValue("Открыть БД")]
    ОткрытьБд = 20,

    [DefaultLocalizeValue("Экспортируемые ключевые свойства")]
    ЭкспортируемыеКлючевыеСвойства = 21,

    /// <summary>
    /// СОД is kept as written and recurs in many entries, naming the levels, properties and server
    /// on the target side.
    /// </summary>
    [DefaultLocalizeValue("Свойства СОД")]
    СвойстваСод = 22,

    [DefaultLocalizeValue("Нажмите, чтобы развернуть/свернуть")]
    НажмитеЧтобыРазвернутьСвернуть = 23,

    [DefaultLocalizeValue("Ключевое свойство")]
    КлючевоеСвойство = 24,

    [DefaultLocalizeValue("Не удалось сформировать модель для публикации")]
    НеУдалосьСформироватьМодельДляПубликации = 25,

    [DefaultLocalizeValue("Имеются незаполненные ключевые свойства")]
    ИмеютсяНезаполненныеКлючевыеСвойства = 26,

    [DefaultLocalizeValue("Этажи")]
    Этажи = 27,

    /// <summary>
    /// Entries 27 to 30 serve floor-to-level mapping: a floors heading, the mapping title, and two
    /// prefixes that a floor name completes.
    /// </summary>
    [DefaultLocalizeValue("Соответствие этажей")]
    СоответствиеЭтажей = 28,

    /// <summary>
    /// Prefix; the floor name follows.
    /// </summary>
    [DefaultLocalizeValue("Выберите уровень для")]
    ВыберитеУровеньДля = 29,

    /// <summary>
    /// Prefix; the floor name follows.
    /// </summary>
    [DefaultLocalizeValue("Не выбран уровень СОД для")]
    НеВыбранУровеньСодДля = 30,

    /// <summary>
    /// Entries 31-33 are the settings checked before contacting the collaboration server.
    /// </summary>
    [DefaultLocalizeValue("Адрес Collaboration server не настроен")]
    UrlCollaborationServerНеНастроен = 31,

    [DefaultLocalizeValue("Проект Collaboration server не настроен")]
    ПроектCollaborationServerНеНастроен = 32,

    [DefaultLocalizeValue("Ветка Collaboration server не настроена")]
    ВеткаCollaborationServerНеНастроена = 33,

    /// <summary>
    /// This is reported when the list of СОД levels cannot be retrieved.
    /// </summary>
    [DefaultLocalizeValue("Не удалось получить список уровней СОД")]
    НеУдалосьПолучитьСписокУровнейСод = 34,

    [DefaultLocalizeValue("Этаж без описания")]
    ЭтажБезОписания = 35,

    /// <summary>
    /// Entries 36 to 44 cover running the СОД server process: a start failure, a missing
    /// executable, a timeout, a process not found, an unexpected exit and the exit code label.
    /// </summary>
    [DefaultLocalizeValue("Ошибка при запуске СОД сервера")]
    ОшибкаПриЗапускеСодСервера = 36,

    /// <summary>
    /// The path is appended after this text.
    /// </summary>
    [DefaultLocalizeValue("Исполняемый файл СОД сервера не найден по пути")]
    ИсполняемыйФайлСодСервераНеНайденПоПути = 37,

    /// <summary>
    /// Followed by a number and entry 39.
    /// </summary>
    [DefaultLocalizeValue("Превышено время ожидания")]
    ПревышеноВремяОжидания = 38,

    /// <summary>
    /// This is the unit word after the timeout count, giving entry 38, then a number such as 30,
    /// then this word.
    /// </summary>
    [DefaultLocalizeValue("секунд")]
    Секунд = 39,

    [DefaultLocalizeValue("Процесс не найден")]
    ПроцессНеНайден = 40,

    [DefaultLocalizeValue("Не выбраны этажи для экспорта или на выбранных этажах нет объектов")]
    НеВыбраныЭтажиДляЭкспортаИлиНаВыбранныхЭтажахНетОбъектов = 41,

    [DefaultLocalizeValue("Труба без привязки к БД")]
    ТрубаБезПривязкиКбд = 42,

    [DefaultLocalizeValue("Процесс неожиданно завершился.")]
    ПроцессНеожиданноЗавершился = 43,

    /// <summary>
    /// This is the label for the numeric exit code of the process.
    /// </summary>
    [DefaultLocalizeValue("Код завершения процесса")]
    КодЗавершенияПроцесса = 44,

    [DefaultLocalizeValue("Журнал")]
    Журнал = 45,

    [DefaultLocalizeValue("Ошибки")]
    Ошибки = 46,

    /// <summary>
    /// Entries 47 to 49 title a per-object failure to set СОД properties, the list of properties
    /// that failed, and the overall list of publication problems.
    /// </summary>
    [DefaultLocalizeValue("Не удалось выставить свойства СОД для объекта")]
    НеУдалосьВыставитьСвойстваСОДДляОбъекта = 47,

    [DefaultLocalizeValue("Свойства, которые не удалось выставить")]
    СвойстваКоторыеНеУдалосьВыставить = 48,

    [DefaultLocalizeValue("Проблемы возникшие при публикации")]
    ПроблемыВозникшиеПриПубликации = 49,

    [DefaultLocalizeValue("Свойство")]
    Свойство = 50,

    [DefaultLocalizeValue("Показать журнал предупреждений")]
    ПоказатьЖурналПредупреждений = 51,

    /// <summary>
    /// Message parts 52-56 are joined into one sentence about a conflicting property.
    /// </summary>
    [DefaultLocalizeValue("найдено одновременно в ключевых и неключевых свойствах у")]
    НайденоОдновременноВКлючевыхИНеключевыхСвойствахУ = 52,

    [DefaultLocalizeValue("продукта")]
    Продукта = 53,

    [DefaultLocalizeValue("инстанса")]
    Инстанса = 54,

    [DefaultLocalizeValue("Значение в ключевых свойствах")]
    ЗначениеВКлючевыхСвойствах = 55,

    [DefaultLocalizeValue("значение в неключевых свойствах")]
    ЗначениеВНеключевыхСвойствах = 56,

    /// <summary>
    /// This is an error for a floor with no level mapping, whereas entries 58 to 60 describe a
    /// mapping that names a level that does not exist.
    /// </summary>
    [DefaultLocalizeValue("Не задано соответствие уровню СОД для этажа")]
    НеЗаданоСоответствиеУровнюСодДляЭтажа = 57,

    /// <summary>
    /// Parts 58-60 make up one message about a missing level.
    /// </summary>
    [DefaultLocalizeValue("Для этажа")]
    ДляЭтажа = 58,

    [DefaultLocalizeValue("задано соответствие уровню СОД")]
    ЗаданоСоответствиеУровнюСод = 59,

    [DefaultLocalizeValue("но такого уровня не существует. Существующие уровни")]
    НоТакогоУровняНеСуществуетСуществующиеУровни = 60,

    [DefaultLocalizeValue("Не удалось преобразовать значение")]
    НеУдалосьПреобразоватьЗначение = 61,

    /// <summary>
    /// Entries 61 to 63 describe property value problems: a value could not be converted, a value
    /// was negative, or the property was skipped.
    /// </summary>
    [DefaultLocalizeValue("Отрицательное значение")]
    ОтрицательноеЗначение = 62,

    [DefaultLocalizeValue("Свойство было пропущено")]
    СвойствоБылоПропущено = 63,

    /// <summary>
    /// Group labels for objects with no building or floor.
    /// </summary>
    [DefaultLocalizeValue("Без здания")]
    БезЗдания = 64,

    [DefaultLocalizeValue("Без этажа")]
    БезЭтажа = 65,

    /// <summary>
    /// Entries 66 to 71 are validation messages about excluded families in key properties, linear
    /// object graphics, route segments and project IDs set on instances.
    /// </summary>
    [DefaultLocalizeValue("Ключевые свойства объекта БД содержат свойство из семейства, исключенного из экспорта")]
    КлючевыеСвойстваСодержатСвойствоИзИсключенногоСемейства = 66,

    [DefaultLocalizeValue("Линейный объект БД несёт собственную графику — графика сегмента должна быть вложенным экземпляром")]
    ЛинейныйОбъектНесётСобственнуюГрафику = 67,

    [DefaultLocalizeValue("Участок трассы переопределяет свойства сегмента")]
    УчастокТрассыПереопределяетСвойстваСегмента = 68,

    [DefaultLocalizeValue("Сечение линейного объекта БД на входе и выходе разное")]
    СечениеЛинейногоОбъектаНаВходеИВыходеРазное = 69,

    [DefaultLocalizeValue("Ось участка трассы — не отрезок из двух несовпадающих точек")]
    ОсьУчасткаТрассыНеОтрезок = 70,

    [DefaultLocalizeValue("Экземпляр объекта задаёт ID проекта — его назначает публикация")]
    ЭкземплярОбъектаЗадаётIdПроекта = 71,

    /// <summary>
    /// Unlike the others, this member name is in English; the number is what matters.
    /// </summary>
    [DefaultLocalizeValue("Отсутствуют изменения для экспорта.")]
    ExportCompletedWithoutChanges = 72,
    /// <summary>
    /// The fallback text here is English, unlike the Russian defaults of the other entries.
    /// </summary>
    [DefaultLocalizeValue("Anonymous")]
    Anonymous = 73,
    /// <summary>
    /// Entries 74 and 75 concern components identified by model id: such a component may not hold
    /// key properties, and entry 75 labels objects that share one model id.
    /// </summary>
    [DefaultLocalizeValue("Компонент идентифицируемый по model id не может содержать ключевых свойств")]
    КомпонентИдентифицируемыйПоModelIdНеМожетСодержатьКлючевыхСвойств = 74,
    /// <summary>
    /// A new entry would take 76. Renumbering an existing member would make stored translations
    /// resolve to different text.
    /// </summary>
    [DefaultLocalizeValue("С одинаковым model id")]
    СОдинаковымModelId = 75,
}
