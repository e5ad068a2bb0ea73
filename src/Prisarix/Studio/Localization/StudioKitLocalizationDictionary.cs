/*
 * Defines the keys of a text dictionary. Each enum member names one message and carries its
 * default text, mostly Russian, through DefaultLocalizeValue. The enum itself is tagged with
 * LocalizationEnum under a fixed name. Members take implicit underlying values from zero in
 * declaration order, so inserting or removing one shifts the number of every member after it.
 * Texts containing {0} or {1} are composite format strings, so whoever formats them must supply
 * one argument per placeholder.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.Localization;

/// <summary>
/// The name is a string literal, so renaming the enum type leaves this value unchanged.
/// </summary>
[LocalizationEnum("StudioKitLocalizationDictionary")]
public enum StudioKitLocalizationDictionary
{
    /// <summary>
    /// From here the identifiers mostly mirror their default text, with spaces removed and
    /// punctuation turned into underscores, e.g. "Сохранить как..." becomes СохранитьКак___. The
    /// attribute holds the text, and the identifier only echoes it.
    /// </summary>
    [DefaultLocalizeValue("Не задан шаблон")]
     НеЗаданШаблон,
    /// <summary>
    /// Needs one format argument, the template file that was not found.
    /// </summary>
    [DefaultLocalizeValue("Не найден файл шаблона {0}")]
     НеНайденФайлШаблона_0_,
    [DefaultLocalizeValue("Результаты расчетов")]
     РезультатыРасчетов,
    [DefaultLocalizeValue("Основные")]
     Основные,
    [DefaultLocalizeValue("Отображение и хранение")]
     ОтображениеИХранение,
    [DefaultLocalizeValue("Файлы баз данных .sdf .sdf")]
     ФайлыБазДанных___sdf___sdf,
    [DefaultLocalizeValue("Установка шаблона")]
     УстановкаШаблона,
    [DefaultLocalizeValue("Выбор таблицы")]
     ВыборТаблицы,
    [DefaultLocalizeValue("Выбор выноски")]
     ВыборВыноски,
    [DefaultLocalizeValue("Ячейка не может принять данное значение")]
     ЯчейкаНеМожетПринятьДанноеЗначение,
    [DefaultLocalizeValue("Сохранить как...")]
     СохранитьКак___,
    [DefaultLocalizeValue("Выполнить проверку")]
     ВыполнитьПроверку,
    [DefaultLocalizeValue("Настройка шаблонов для документов")]
     НастройкаШаблоновДляДокументов,
    [DefaultLocalizeValue("Редактор маски")]
     РедакторМаски,
    [DefaultLocalizeValue("Результат импортирования из Excel")]
     РезультатИмпортированияИзExcel,
    /// <summary>
    /// Takes one argument, the object count, which lands inside the parentheses, e.g. 5 gives
    /// "(кол-во объектов: 5)".
    /// </summary>
    [DefaultLocalizeValue("(кол-во объектов: {0})")]
     _кол_воОбъектов__0__,
    [DefaultLocalizeValue("Статус")]
     Статус,
    [DefaultLocalizeValue("Сохранить изменения?")]
     СохранитьИзменения_,
    [DefaultLocalizeValue("Справка")]
     Справка,
    [DefaultLocalizeValue("Повторить")]
     Повторить,
    [DefaultLocalizeValue("Пропустить")]
     Пропустить,
    [DefaultLocalizeValue("Прервать")]
     Прервать,
    [DefaultLocalizeValue("Добавить копию элемента")]
     ДобавитьКопиюЭлемента,
    [DefaultLocalizeValue("Удалить элемент")]
     УдалитьЭлемент,
    [DefaultLocalizeValue("Сортировать")]
     Сортировать,
    [DefaultLocalizeValue("Сортировать в алфавитном порядке.")]
     СортироватьВАлфавитномПорядке_,
    [DefaultLocalizeValue("Группировать.")]
     Группировать_,
    [DefaultLocalizeValue("Показать свойства.")]
     ПоказатьСвойства_,
    
    [DefaultLocalizeValue("Заменить")]
     Заменить,

    [DefaultLocalizeValue("Заменить элемент")]
     ЗаменитьЭлемент,
    [DefaultLocalizeValue("Пустая колонка")]
     ПустаяКолонка,
    /// <summary>
    /// The escaped quotes put literal double quotes around the configuration name, e.g. {0} = A
    /// gives Конфигурация "A"  уже существует. The double space before уже is kept, because it is
    /// in the literal.
    /// </summary>
    [DefaultLocalizeValue("Конфигурация \"{0}\"  уже существует")]
     Конфигурация__0__УжеСуществует,
    /// <summary>
    /// \n is a C# escape, so the stored text splits into two lines between the notice and the
    /// question.
    /// </summary>
    [DefaultLocalizeValue("Текущая конфигурация будет удалена.\nВы уверены что хотите удалить текущую конфигурацию?")]
     ТекущаяКонфигурацияБудетУдалена_ВыУвереныЧтоХотитеУдалитьТекущуюКонфигурацию_,
    [DefaultLocalizeValue("Подтверждение удаления")]
     ПодтверждениеУдаления,
    [DefaultLocalizeValue("Переместить Вверх")]
     ПереместитьВверх,
    [DefaultLocalizeValue("Переместить Вниз")]
     ПереместитьВниз,
    [DefaultLocalizeValue("Новая конфигурация")]
     НоваяКонфигурация,
    [DefaultLocalizeValue("Создать копию конфигурации")]
     СоздатьКопиюКонфигурации,
    [DefaultLocalizeValue("Удалить конфигурацию")]
     УдалитьКонфигурацию,
    [DefaultLocalizeValue("Удалить текущую конфигурацию")]
     УдалитьТекущуюКонфигурацию,
    [DefaultLocalizeValue("Настройки таблицы")]
     НастройкиТаблицы,
    [DefaultLocalizeValue("Имя:")]
     Имя_,
    [DefaultLocalizeValue("Имя конфигурации")]
     ИмяКонфигурации,
    [DefaultLocalizeValue("По умолчанию")]
     ПоУмолчанию,
    /// <summary>
    /// The {0} argument is the class whose attribute indices repeat. ColumnNumber in the text is
    /// literal wording, not a placeholder.
    /// </summary>
    [DefaultLocalizeValue("В таблице имеются повторяющееся индексы (ColumnNumber), что может вызвать дальнейшие ошибки, перенумеруйте индексы атрибутов в классе:{0}")]
     ВТаблицеИмеютсяПовторяющеесяИндексы_ColumnNumber__ЧтоМожетВызватьДальнейшиеОшибки_ПеренумеруйтеИндексыАтрибутовВКлассе__0_,
    [DefaultLocalizeValue("Настройки")]
     Настройки,
    [DefaultLocalizeValue("Не определен")]
     НеОпределен,
    [DefaultLocalizeValue("Создать файл")]
     СоздатьФайл,
    [DefaultLocalizeValue("Открыть файл")]
     ОткрытьФайл,
    [DefaultLocalizeValue("Размеры заданных массивов не совпадают!")]
     РазмерыЗаданныхМассивовНеСовпадают_,
    [DefaultLocalizeValue("Подпись к оси X")]
     ПодписьКОсиX,
    [DefaultLocalizeValue("Подпись к оси Y")]
     ПодписьКОсиY,
    [DefaultLocalizeValue("Значки")]
     Значки,
    [DefaultLocalizeValue("Список")]
     Список,
    [DefaultLocalizeValue("Вы уверены, что хотите сохранить изменения?")]
     ВыУверены_ЧтоХотитеСохранитьИзменения_,
    [DefaultLocalizeValue("Вы уверены, что хотите закрыть окно настроек не сохраняя изменения?")]
     ВыУверены_ЧтоХотитеЗакрытьОкноНастроекНеСохраняяИзменения_,
    [DefaultLocalizeValue("Не задан тип")]
     НеЗаданТип,
    [DefaultLocalizeValue("Редактор коллекции")]
     РедакторКоллекции,
    [DefaultLocalizeValue("Текущая конфигурация не может быть удалена.")]
     ТекущаяКонфигурацияНеМожетБытьУдалена_,
    [DefaultLocalizeValue("Данная функция недоступна. Зарегистрируйте продукт.")]
     ДаннаяФункцияНедоступна_ЗарегистрируйтеПродукт_,
    [DefaultLocalizeValue("Регистрация продукта")]
     РегистрацияПродукта,
    /// <summary>
    /// Takes two arguments in order, {0} the path and {1} the name, each printed on its own line
    /// after the first sentence.
    /// </summary>
    [DefaultLocalizeValue("Рисунок не найден.\nПуть={0}\nИмя={1}")]
     РисунокНеНайден_Путь__0_Имя__1_,
    [DefaultLocalizeValue("Невозможно загрузить ресурс")]
     НевозможноЗагрузитьРесурс,
    [DefaultLocalizeValue("Выбор структуры")]
     ВыборСтруктуры,
    [DefaultLocalizeValue("Резервная копия базы данных")]
     РезервнаяКопияБазыДанных,
    [DefaultLocalizeValue("Не удалось автоматически сделать резервную копию базы \"{0}\".\nПожалуста, сделайте ее вручную и нажмите OK, чтобы продолжить.")]
     НеобходимоСделатьРезервнуюКопию,
    /// <summary>
    /// From here some identifiers are English while their default texts stay Russian. Their
    /// underlying values continue the same zero-based sequence.
    /// </summary>
    [DefaultLocalizeValue("Подтверждение замены файла")]
    CaptionConfirmFileOverride,
    [DefaultLocalizeValue("Файл {0} не найден")]
    FileNotFound,
    [DefaultLocalizeValue("Ошибка чтения файла")]
    FileReadingError,
    /// <summary>
    /// \\ is an escaped backslash, so after the line break the message lists a single \ among the
    /// forbidden characters.
    /// </summary>
    [DefaultLocalizeValue("Имя файла не должно содержать следующих знаков:\n\\  /  :  *  ?  \"  <  >  |")]
    InvalidFileNameErrorMessage,
    /// <summary>
    /// Lists five characters, leaving out the \ / and : that the file-name message above includes.
    /// </summary>
    [DefaultLocalizeValue("Путь не должен содержать следующих знаков:\n*  ?  \"  <  >  |")]
    InvalidPathCharsErrorMessage,
    /// <summary>
    /// The trailing space inside the literal is part of the default text.
    /// </summary>
    [DefaultLocalizeValue("Введен некорректный путь ")]
    InvalidPathGeneralErrorMsg,
    [DefaultLocalizeValue("Папка уже содержит файл {0}.\nЗаменить имеющийся файл?")]
    MessageConfirmFileOverride,
    /// <summary>
    /// The 260 and 248 limits are fixed wording in the text; nothing here reads or checks them.
    /// </summary>
    [DefaultLocalizeValue("Слишком длинный путь или имя файла. Полное имя файла должно содержать меньше 260 знаков, а имя каталога - меньше 248 знаков.")]
    PathTooLongMessage,
    [DefaultLocalizeValue("Слишком длинный путь или имя файла")]
    PathTooLong,


    [DefaultLocalizeValue("Не удалось сохранить файл")]
    НеУдалосьСохранитьФайл,
    [DefaultLocalizeValue("Руководство пользователя (Офлайн)")]
    РуководствоПользователя_Офлайн_,
    [DefaultLocalizeValue("Руководство пользователя (Онлайн)")]
    РуководствоПользователя_Онлайн_,
    /// <summary>
    /// These members carry English default texts, mostly the identifier spelled out with spaces.
    /// </summary>
    [DefaultLocalizeValue("Annotations")]
    Annotations,
    [DefaultLocalizeValue("Calc result")]
    CalcResult,
    [DefaultLocalizeValue("Case common")]
    CaseCommon,
    [DefaultLocalizeValue("Case default")]
    CaseDefault,
    [DefaultLocalizeValue("Case delete")]
    CaseDelete,
    [DefaultLocalizeValue("Case name")]
    CaseName,
    [DefaultLocalizeValue("Category")]
    Category,
    [DefaultLocalizeValue("Command type")]
    Command_Type,
    [DefaultLocalizeValue("Common")]
    Common,
    [DefaultLocalizeValue("Create new")]
    CreateNew,
    [DefaultLocalizeValue("For documents")]
    ForDocuments,
    [DefaultLocalizeValue("Note result")]
    Note_Result,
    [DefaultLocalizeValue("Object")]
    Object,
    [DefaultLocalizeValue("Open menu text")]
    OpenMenuText,
    [DefaultLocalizeValue("Report")]
    Report,
    [DefaultLocalizeValue("Studio KIT field canal type")]
    STUDIO_KIT_FIELD_CANAL_TYPE,
    [DefaultLocalizeValue("Save solution title")]
    SaveSolutionTitle,
    [DefaultLocalizeValue("Settings")]
    Settings,
    [DefaultLocalizeValue("Str connection as list")]
    StrConnectionAsList,
    [DefaultLocalizeValue("Total power")]
    TotalPower,
    [DefaultLocalizeValue("L deleting")]
    l_deleting,
    [DefaultLocalizeValue("Больше не показывать")]
    БольшеНеПоказывать,
    [DefaultLocalizeValue("Если шаблон документа пуст")]
    ЕслиШаблонДокументаПуст,
    [DefaultLocalizeValue("Имя")]
    Имя,
    [DefaultLocalizeValue("Невозможно создать резервную копию базы номер файла уже существует имя текущего файла {0}")]
    НевозможноСоздатьРезервнуюКопиюБазыНомерФайлаУжеСуществует_имяТекущегоФайла,
    [DefaultLocalizeValue("Общие")]
    Общие,
    [DefaultLocalizeValue("Ошибка")]
    Ошибка,
    [DefaultLocalizeValue("Ошибка восстановления БД")]
    ОшибкаВосстановленияБД,
    [DefaultLocalizeValue("Предупреждение")]
    Предупреждение,
    [DefaultLocalizeValue("Путь К файлу таблицы не определен")]
    ПутьКФайлуТаблицыНеОпределен,
    [DefaultLocalizeValue("Слишком длинный путь до папки базы данных расположите базы данных ближе К корню диска")]
    СлишкомДлинныйПутьДоПапкиБазыДанных_РасположитеБазыДанныхБлижеККорнюДиска,
    [DefaultLocalizeValue("Слишком длинный путь до расположения базы данных")]
    СлишкомДлинныйПутьДоРасположенияБазыДанных,
    [DefaultLocalizeValue("Студия не может скопировать базу данных")]
    СтудияНеМожетСкопироватьБазуДанных,
    [DefaultLocalizeValue("Схема")]
    Схема,
    [DefaultLocalizeValue("Удаление объектов")]
    Удаление_Объектов,
    [DefaultLocalizeValue("Удалить")]
    Удалить,
    [DefaultLocalizeValue("Удалить объект")]
    УдалитьОбъект,
    /// <summary>
    /// The trailing comma after the last member is legal in C# and lets new members be appended
    /// without editing this line.
    /// </summary>
    [DefaultLocalizeValue("Укажите шаблон документа WORD")]
    УкажитеШаблонДокументаWORD,
} 
