/*
 * Declares the kit's interface strings as enum members, which callers turn into text with
 * GetLocalizedString, as the dialog service does for its Cancel buttons and window titles. Members
 * fall into runs by the screens they serve: callout notes, document patterns, counters, document
 * columns, field summing and rounding, tables and alignment. Each member's DefaultLocalizeValue
 * attribute holds its default text. Members get implicit numbers by position, so adding one in the
 * middle renumbers every member after it.
 */
using Prisarix.Common;
using Prisarix.Platform.Localization;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Reflection;

namespace Prisarix.Kit.Localization
{
    /// <summary>
    /// Kit interface strings; each member's attribute gives the default Russian text used when no
    /// translation exists.
    /// </summary>
    [LocalizationEnum("KitLocalizationDictionary")]
    public enum KitLocalizationDictionary
    {
        /// <summary>
        /// Labels for the import and export commands.
        /// </summary>
        [DefaultLocalizeValue("Импортировать")] Импортировать,
        [DefaultLocalizeValue("Экспортировать")] Экспортировать,

        /// <summary>
        /// Text of the Cancel button in the rename dialog and the list chooser of DocCoreUIService.
        /// </summary>
        [DefaultLocalizeValue("Отменить")] Отменить,


        /// <summary>
        /// Labels for reordering items: the order itself and moving up or down.
        /// </summary>
        [DefaultLocalizeValue("Порядок")] Порядок,
        [DefaultLocalizeValue("Вверх")] Вверх,
        [DefaultLocalizeValue("Вниз")] Вниз,
        
        /// <summary>
        /// Members ending in an underscore mark text that ends in punctuation, such as a period or
        /// colon.
        /// </summary>
        [DefaultLocalizeValue("Редактировать настройки конвертирования выносок")] РедактироватьНастройкиКонвертированияВыносок,
        
        [DefaultLocalizeValue("Файл шаблона выносок поврежден.")] ФайлШаблонаВыносокПоврежден_,        
        /// <summary>
        /// Captions for the callout section and the command that adds a callout.
        /// </summary>
        [DefaultLocalizeValue("Выноски")] Выноски,
        /// <summary>
        /// The leading underscore in this value is part of the text, which keeps it distinct from
        /// the value of Выноски.
        /// </summary>
        [DefaultLocalizeValue("_Выноски")] _Выноски,
        [DefaultLocalizeValue("Добавить выноску")] ДобавитьВыноску,
        
        /// <summary>
        /// Commands and captions for note strings; Маска is also the caption of the Mask property
        /// of NoteSlopeDirectionItem.
        /// </summary>
        [DefaultLocalizeValue("Добавить строку")] ДобавитьСтроку,
        [DefaultLocalizeValue("Добавить список строк")] ДобавитьСписокСтрок,        
        [DefaultLocalizeValue("Строка")] Строка,
        [DefaultLocalizeValue("Маска")] Маска,
        
        /// <summary>
        /// Number formatting options of a note string; the last one is the same rounding up to the
        /// next integer that CeilRound selects in INoteStringItem.
        /// </summary>
        [DefaultLocalizeValue("Корректный ввод:")] КорректныйВвод_,
        [DefaultLocalizeValue("Разделитель")] Разделитель,
        [DefaultLocalizeValue("Форматирование")] Форматирование,
        [DefaultLocalizeValue("Количество знаков после запятой")] КоличествоЗнаковПослеЗапятой,
        [DefaultLocalizeValue("Отображать незначащие нули")] ОтображатьНезначащиеНули,
        [DefaultLocalizeValue("Округлять до большего целого")] ОкруглятьДоБольшегоЦелого,
        
        /// <summary>
        /// Captions for a string list item, matching the object list and grouping mask that
        /// INoteStringListItem exposes, plus its sorting options.
        /// </summary>
        [DefaultLocalizeValue("Список объектов")] СписокОбъектов,
        [DefaultLocalizeValue("Маска группировки")] МаскаГруппировки,
        [DefaultLocalizeValue("Группировка")] Группировка,
        [DefaultLocalizeValue("Сортировка")] Сортировка,
        [DefaultLocalizeValue("Сортировка в алфавитно-цифровом порядке")] СортировкаАлфавитЦифра,
        /// <summary>
        /// Captions that end in a colon; straightening a group is the behaviour AllowStraightening
        /// governs in INoteStringListItem.
        /// </summary>
        [DefaultLocalizeValue("Выпрямлять группу:")] ВыпрямлятьГруппу_,
        [DefaultLocalizeValue("Разделитель:")] Разделитель_,
        
        /// <summary>
        /// Commands and the save prompt for managing document patterns.
        /// </summary>
        [DefaultLocalizeValue("Установить активным шаблоном")] УстановитьАктивнымШаблоном,
        [DefaultLocalizeValue("Удалить шаблон")] УдалитьШаблон,
        [DefaultLocalizeValue("Редактировать шаблон")] РедактироватьШаблон,
        [DefaultLocalizeValue("Сохранить изменения в шаблоне?")] СохранитьИзмененияВШаблоне_,
        /// <summary>
        /// Passed as the second text to the DocSettingsForm constructor in ShowDocSettingsForm,
        /// after ШаблонДокумента.
        /// </summary>
        [DefaultLocalizeValue("Шаблоны")] Шаблоны,
        [DefaultLocalizeValue("Создать шаблон")] СоздатьШаблон,
        [DefaultLocalizeValue("Добавить шаблон")] ДобавитьШаблон,
        
        /// <summary>
        /// Shown when a chosen pattern file cannot be used.
        /// </summary>
        [DefaultLocalizeValue("Выбранный файл шаблона некорректен.")] ВыбранныйФайлШаблонаНекорректен_,
        /// <summary>
        /// Format string; {0} is the required directory, shown on a new line after the message.
        /// </summary>
        [DefaultLocalizeValue("Необходимо указать файл внутри директории: \n{0}")] НеобходимоУказатьФайлВнутриДиректории__0_,
        /// <summary>
        /// First text of the settings form in ShowDocSettingsForm and title of the sub-structure
        /// chooser in SelectSubStructure.
        /// </summary>
        [DefaultLocalizeValue("Шаблон документа")] ШаблонДокумента,
        
        /// <summary>
        /// Captions for the record structure and for grouping lines by their types.
        /// </summary>
        [DefaultLocalizeValue("Структура записи")] СтруктураЗаписи,
        [DefaultLocalizeValue("Выполнять группировку строк по типам")] ВыполнятьГруппировкуСтрокПоТипам,
        [DefaultLocalizeValue("Документ")] Документ,
        [DefaultLocalizeValue("Данные")] Данные,
        /// <summary>
        /// Counter captions, which the counter format strings below combine with a designation and
        /// a value.
        /// </summary>
        [DefaultLocalizeValue("Счетчик")] Счетчик,
        [DefaultLocalizeValue("Обозначение счетчика")] ОбозначениеСчетчика,
        /// <summary>
        /// Format string; {0} is the document column name, and the trailing space lets the text be
        /// joined with what follows.
        /// </summary>
        [DefaultLocalizeValue("для колонки документа \"{0}\" ")] ДляКолонкиДокумента__0__,
        /// <summary>
        /// Caption for the value a counter starts from.
        /// </summary>
        [DefaultLocalizeValue("Начальное значение счетчика")] НачальноеЗначениеСчетчика,
        /// <summary>
        /// Format string; {0} is the counter designation and {1} its value.
        /// </summary>
        [DefaultLocalizeValue("Счетчик [{0}]: {1}")] Счетчик__0____1_,
        [DefaultLocalizeValue("Счетчики")] Счетчики,
        /// <summary>
        /// Command that removes a counter from its list.
        /// </summary>
        [DefaultLocalizeValue("Удалить счетчик")] УдалитьСчетчик,
        /// <summary>
        /// Format string; {0} is the counter designation.
        /// </summary>
        [DefaultLocalizeValue("[{0}] - Увеличить значение")] __0___УвеличитьЗначение,
        /// <summary>
        /// Takes the same single argument as the member above it, the counter designation.
        /// </summary>
        [DefaultLocalizeValue("[{0}] - Текущее значение")] __0___ТекущееЗначение,        
        /// <summary>
        /// Captions for a field's properties, grouping by section and a column.
        /// </summary>
        [DefaultLocalizeValue("Свойства поля")] СвойстваПоля,
        [DefaultLocalizeValue("Группировать по разделу")] ГруппироватьПоРазделу,
        [DefaultLocalizeValue("Колонка")] Колонка,

        /// <summary>
        /// Column output settings: whether it is shown and how wide it is in the document.
        /// </summary>
        [DefaultLocalizeValue("Отображать в документе")] ОтображатьВДокументе,
        /// <summary>
        /// Caption for the width a column takes in the document.
        /// </summary>
        [DefaultLocalizeValue("Размер колонки в документе")] РазмерКолонкиВДокументе,
        /// <summary>
        /// The Tag value must match a column name in the document template.
        /// </summary>
        [DefaultLocalizeValue("Tag (Имя колонки в шаблоне документа)")] Tag_ИмяКолонкиВШаблонеДокумента_,
        /// <summary>
        /// Column commands and the options for blank lines around a table or section and between
        /// records.
        /// </summary>
        [DefaultLocalizeValue("Удалить колонку")] УдалитьКолонку,
        [DefaultLocalizeValue("Добавить колонку")] ДобавитьКолонку,
        [DefaultLocalizeValue("Пустая строка в начале таблицы/раздела")] ПустаяСтрокаВНачалеТаблицы_раздела,
        [DefaultLocalizeValue("Вывод в документ")] ВыводВДокумент,
        [DefaultLocalizeValue("Пустая строка после таблицы/раздела")] ПустаяСтрокаПослеТаблицы_раздела,
        [DefaultLocalizeValue("Разделять записи пустой строкой")] РазделятьЗаписиПустойСтрокой,
        /// <summary>
        /// Caption for the mask that orders records.
        /// </summary>
        [DefaultLocalizeValue("Маска сортировки")] МаскаСортировки,

        /// <summary>
        /// Commands that copy and insert a structure, each also offered with a file.
        /// </summary>
        [DefaultLocalizeValue("Копировать структуру")] КопироватьСтруктуру,
        [DefaultLocalizeValue("Копировать структуру в файл")] КопироватьСтруктуруВФайл,
        [DefaultLocalizeValue("Вставить структуру")] ВставитьСтруктуру,
        [DefaultLocalizeValue("Вставить структуру из файла")] ВставитьСтруктуруИзФайла,
        /// <summary>
        /// Commands for adding fields, sections and tables; ДобавитьТаблицу is the title of the
        /// table chooser in SelectTables.
        /// </summary>
        [DefaultLocalizeValue("Добавить поле")] ДобавитьПоле,
        [DefaultLocalizeValue("Добавить все поля")] ДобавитьВсеПоля,
        [DefaultLocalizeValue("Добавить раздел/группу")] ДобавитьРаздел_группу,
        [DefaultLocalizeValue("Добавить таблицу")] ДобавитьТаблицу,
        /// <summary>
        /// Commands for setting the structure and adding a counter.
        /// </summary>
        [DefaultLocalizeValue("Задать структуру")] ЗадатьСтруктуру,
        [DefaultLocalizeValue("Структура строк")] СтруктураСтрок,
        [DefaultLocalizeValue("Добавить счетчик")] ДобавитьСчетчик,
        /// <summary>
        /// Captions for summing a structure when records are merged, with the field, the merge type
        /// and the type of summed values.
        /// </summary>
        [DefaultLocalizeValue("Суммировать структуру при объединении")] СуммироватьСтруктуруПриОбъединении,
        [DefaultLocalizeValue("Поле")] Поле,
        [DefaultLocalizeValue("Тип объединения")] ТипОбъединения,
        [DefaultLocalizeValue("Тип суммируемых значений")] ТипСуммируемыхЗначений,
        /// <summary>
        /// Captions for a field's output: its document column, output mask, rounding and a
        /// coefficient applied after summing.
        /// </summary>
        [DefaultLocalizeValue("Колонка документа")] КолонкаДокумента,
        [DefaultLocalizeValue("Маска вывода в документ")] МаскаВыводаВДокумент,
        [DefaultLocalizeValue("Округлять с точностью до")] ОкруглятьСТочностьюДо,
        /// <summary>
        /// Unlike ОкруглятьСТочностьюДо above, this caption is the start of the phrase the
        /// lower-case rounding labels complete.
        /// </summary>
        [DefaultLocalizeValue("Округлять до")] ОкруглятьДо,
        [DefaultLocalizeValue("Постсуммарный коэффициент")] ПостсуммарныйКоэффициент,
        [DefaultLocalizeValue("Удалить поле")] УдалитьПоле,
        /// <summary>
        /// Label for a field that is not written to the document.
        /// </summary>
        [DefaultLocalizeValue("Не выводить")] НеВыводить,
        /// <summary>
        /// Section headings for fields in general and for the fields of a section.
        /// </summary>
        [DefaultLocalizeValue("Поля")] Поля,
        [DefaultLocalizeValue("Поля раздела")] ПоляРаздела,
        /// <summary>
        /// Labels for the grouping choices: none, grouping and summing.
        /// </summary>
        [DefaultLocalizeValue("Не группировать")] НеГруппировать,
        [DefaultLocalizeValue("Группировать")] Группировать,
        [DefaultLocalizeValue("Суммировать")] Суммировать,
        /// <summary>
        /// Labels for the two kinds of values, digital and text.
        /// </summary>
        [DefaultLocalizeValue("Цифровой")] Цифровой,
        [DefaultLocalizeValue("Текстовый")] Текстовый,
        /// <summary>
        /// Rounding labels are lower case because they complete the phrase from ОкруглятьДо.
        /// </summary>
        [DefaultLocalizeValue("не округлять")] НеОкруглять,
        /// <summary>
        /// With НеОкруглять above, the three rounding directions: nearest, nearest greater and
        /// nearest smaller.
        /// </summary>
        [DefaultLocalizeValue("ближайшего")] Ближайшего,
        [DefaultLocalizeValue("ближайшего большего")] БлижайшегоБольшего,
        [DefaultLocalizeValue("ближайшего меньшего")] БлижайшегоМеньшего,

        /// <summary>
        /// Captions for a table, its name and the list of tables.
        /// </summary>
        [DefaultLocalizeValue("Таблица")] Таблица,
        [DefaultLocalizeValue("Имя таблицы")] ИмяТаблицы,
        [DefaultLocalizeValue("Таблицы")] Таблицы,
        /// <summary>
        /// Format string; {0} is the object name, followed by a trailing space for joining.
        /// </summary>
        [DefaultLocalizeValue("для \"{0}\" ")] Для__0__,
        /// <summary>
        /// Caption for a path.
        /// </summary>
        [DefaultLocalizeValue("Путь")] Путь,
        /// <summary>
        /// Format string; {0} and {1} are the two allowed values.
        /// </summary>
        [DefaultLocalizeValue("Значения должны быть \"{0}\"  или \"{1}\" ")] ЗначенияДолжныБыть__0__Или__1__,

        /// <summary>
        /// Format string; {0} is the count.
        /// </summary>
        [DefaultLocalizeValue("Кол-во: {0}")] Кол_во__0_,

        /// <summary>
        /// General message for a value that was not accepted.
        /// </summary>
        [DefaultLocalizeValue("Введено некорректное значение")] ВведеноНекорректноеЗначение,
        /// <summary>
        /// The listed characters are not allowed in layer names; the escapes yield a backslash and
        /// a double quote in the text.
        /// </summary>
        [DefaultLocalizeValue("В именах слоев не допускается употребление следующих символов: <>/\\\" :;?*|,=` ")] ВИменахСлоевНеДопускаетсяУпотреблениеСледующихСимволов______________,

        /// <summary>
        /// Command that resets a value.
        /// </summary>
        [DefaultLocalizeValue("Сбросить значение")] СброситьЗначение,

        /// <summary>
        /// Labels for table alignment, written in upper case.
        /// </summary>
        [DefaultLocalizeValue("ПО ЦЕНТРУ")] ПОЦЕНТРУ,
        [DefaultLocalizeValue("ПО ЛЕВОМУ КРАЮ")] ПОЛЕВОМУКРАЮ,
        [DefaultLocalizeValue("ПО ПРАВОМУ КРАЮ")] ПОПРАВОМУКРАЮ,
        /// <summary>
        /// Heading under which the three alignment labels above are offered.
        /// </summary>
        [DefaultLocalizeValue("Выравнивание")] Выравнивание,

        /// <summary>
        /// Heights of the header row and of a content row.
        /// </summary>
        [DefaultLocalizeValue("Высота заголовка")] ВысотаЗаголовка,
        [DefaultLocalizeValue("Высота строки содержания")] ВысотаСтрокиСодержания,

        /// <summary>
        /// Caption for the settings that order categories.
        /// </summary>
        [DefaultLocalizeValue("Настройка порядка категорий")] НастройкаПорядкаКатегорий,

        /// <summary>
        /// Label for a setting that has no value.
        /// </summary>
        [DefaultLocalizeValue("Не задано")] НеЗадано,
        /// <summary>
        /// Format string; {0} is the checked type and {1} the expected type.
        /// </summary>
        [DefaultLocalizeValue("Тип {0} не является {1}")] Тип_0_НеЯвляется_1,
        /// <summary>
        /// From here each attribute stands on its own line above its member, and several default
        /// texts are in English rather than Russian.
        /// </summary>
        [DefaultLocalizeValue("Accounting device")]
        ACCOUNTING_DEVICE,
        [DefaultLocalizeValue("Category creating")]
        CategoryCreating,
        [DefaultLocalizeValue("Category mark")]
        CategoryMark,
        [DefaultLocalizeValue("Common column triple")]
        CommonColumnTriple,
        /// <summary>
        /// Its text has two placeholders though its name shows none, so values for both must be
        /// supplied when it is formatted.
        /// </summary>
        [DefaultLocalizeValue("Filter control invalid type {0} {1}")]
        FilterControlInvalidType,
        [DefaultLocalizeValue("General")]
        GENERAL,
        [DefaultLocalizeValue("No")]
        No,
        [DefaultLocalizeValue("Notes")]
        Notes,
        [DefaultLocalizeValue("Object сonstruction properties")]
        ObjectСonstructionProperties,
        [DefaultLocalizeValue("Save or load model")]
        SaveOrLoadModel,
        [DefaultLocalizeValue("Use default")]
        UseDefault,
        [DefaultLocalizeValue("1600 выберите нотацию")]
        _1600_ВыберитеНотацию,
        [DefaultLocalizeValue("Object annotation postfix")]
        objectAnnotationPostfix,
        /// <summary>
        /// Commands for moving an element or an item one step up or down.
        /// </summary>
        [DefaultLocalizeValue("Вверх на один элемент")]
        ВверхНаОдинЭлемент,
        [DefaultLocalizeValue("Вверх пункт")]
        ВверхПункт,
        [DefaultLocalizeValue("Видимость")]
        Видимость,
        [DefaultLocalizeValue("Вниз на один элемент")]
        ВнизНаОдинЭлемент,
        [DefaultLocalizeValue("Вниз пункт")]
        ВнизПункт,
        /// <summary>
        /// Command that uploads data to a regional database.
        /// </summary>
        [DefaultLocalizeValue("Выгрузить В региональную базу данных")]
        ВыгрузитьВРегиональнуюБазуДанных,
        [DefaultLocalizeValue("Гаджет")]
        Гаджет,
        /// <summary>
        /// Generic add command and caption for additional properties.
        /// </summary>
        [DefaultLocalizeValue("Добавить")]
        Добавить,
        [DefaultLocalizeValue("Дополнительные свойства")]
        ДополнительныеСвойства,
        /// <summary>
        /// Caption for the cells that can be used.
        /// </summary>
        [DefaultLocalizeValue("Доступные ячейки")]
        ДоступныеЯчейки,
        /// <summary>
        /// Captions for a file name and for property categories.
        /// </summary>
        [DefaultLocalizeValue("Имя файла")]
        ИмяФайла,
        [DefaultLocalizeValue("Категории свойств")]
        КатегорииСвойств,
        [DefaultLocalizeValue("Кнопка обзор LTTT обзор Т обзор обзор")]
        Кнопка___Обзор_LTTT___Обзор_ТОбзор___Обзор_,
        /// <summary>
        /// Captions for reports, an explanation, a folder path and calculation documents.
        /// </summary>
        [DefaultLocalizeValue("Отчеты")]
        Отчеты,
        [DefaultLocalizeValue("Пояснение")]
        Пояснение,
        [DefaultLocalizeValue("Путь К папке")]
        ПутьКПапке,
        [DefaultLocalizeValue("Расчетные документы")]
        РасчетныеДокументы,
        [DefaultLocalizeValue("Сбросить на публикуемое")]
        СброситьНаПубликуемое,
        [DefaultLocalizeValue("Серии ифц")]
        СерииИфц,
        [DefaultLocalizeValue("Символ с")]
        Символ__с__,
        /// <summary>
        /// Captions for a synonym, text labels and a data type.
        /// </summary>
        [DefaultLocalizeValue("Синоним")]
        Синоним,
        [DefaultLocalizeValue("Текстовые оформительские надписи")]
        ТекстовыеОформительскиеНадписи,
        [DefaultLocalizeValue("Тип данных")]
        ТипДанных,
        /// <summary>
        /// Command that removes a column; it is a separate key from УдалитьКолонку above, which has
        /// the same meaning.
        /// </summary>
        [DefaultLocalizeValue("Удалить столбец")]
        УдалитьСтолбец,
        /// <summary>
        /// Captions for arranging items and for command functions.
        /// </summary>
        [DefaultLocalizeValue("Упорядочить")]
        Упорядочить,
        [DefaultLocalizeValue("Функции команд")]
        ФункцииКоманд,
        /// <summary>
        /// English caption for a document, a separate key from Документ with its Russian text.
        /// </summary>
        [DefaultLocalizeValue("Document")]
        Document,
  }
}
