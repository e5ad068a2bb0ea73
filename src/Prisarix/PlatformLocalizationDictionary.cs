/*
 * Holds no executable logic: a single enum lists keys for user-visible strings, and each member's
 * DefaultLocalizeValueAttribute carries its default text. The texts are mostly Russian, with a
 * long block of English phrases in the second half. Both attributes come from
 * Prisarix.Platform.Localization, imported here; C# accepts an attribute name with or without its
 * Attribute suffix, which is why LocalizationEnum and DefaultLocalizeValueAttribute appear in
 * different styles. Member values are implicit except for one explicit anchor, so a member's
 * position fixes its number. Several texts are composite-format strings with {0}, {1} and so on,
 * and formatting them needs matching arguments.
 */
using Prisarix.Platform.Localization;

namespace Prisarix
{
  /// <summary>
  /// The attribute's key string matches the enum's type name, so renaming the enum without changing
  /// this string leaves the two out of step. Each member pairs a name with the default text in its
  /// attribute.
  /// </summary>
  [LocalizationEnum("PlatformLocalizationDictionary")]
  public enum PlatformLocalizationDictionary
  {
    /// <summary>
    /// Members up to UnitOfMeasurement carry implicit values 0 to 93, counting from here. Adding or
    /// removing a member anywhere before Импорт shifts all of those values.
    /// </summary>
    [DefaultLocalizeValueAttribute("Команда доступна при открытом проекте.")]
    CommandEnabledOnlyOnOpenedProject,
    /// <summary>
    /// This name keeps its Cyrillic spelling. Code that refers to it must use the exact same
    /// identifier.
    /// </summary>
    [DefaultLocalizeValueAttribute("Команда доступна только для плана включенного в проект")]
    КомандаДоступнаТолькоДляПланаВключенногоВПроект,
    /// <summary>
    /// Запуск takes value 2, and Yes and No follow as 3 and 4. Latin and Cyrillic identifiers are
    /// mixed freely in this stretch, so a member cannot be found by its English meaning alone:
    /// Запуск and Обновить exist only under their Cyrillic names. A Latin lookalike typed for any
    /// one of their letters makes a different identifier that does not resolve to them.
    /// </summary>
    [DefaultLocalizeValueAttribute("Запуск")]
    Запуск,
    /// <summary>
    /// Yes is one of three members whose names differ only in letter case; YES and yes appear in
    /// the sorted block further down. C# identifiers are case-sensitive, so each is a distinct
    /// member with its own value. Here the text is Да, while YES and yes carry the English words
    /// YES and Yes.
    /// </summary>
    [DefaultLocalizeValueAttribute("Да")]
    Yes,
    /// <summary>
    /// No (value 4) has the same relation to NO and no further down, and the Cyrillic member Нет
    /// repeats its text exactly. Equal texts do not make members interchangeable: each keeps its
    /// own name and number, and changing the text of one leaves the others as they are.
    /// </summary>
    [DefaultLocalizeValueAttribute("Нет")]
    No,
    [DefaultLocalizeValueAttribute("Характеристики")]
    Characteristics,
    /// <summary>
    /// Обновить (value 6) and Update (value 101) have identical default text, so the text alone
    /// never shows which member produced it. Editing one attribute does not change the other, and
    /// after such an edit the two can drift apart.
    /// </summary>
    [DefaultLocalizeValueAttribute("Обновить")]
    Обновить,
    [DefaultLocalizeValueAttribute("Технические данные")]
    TechnicalData,
    [DefaultLocalizeValueAttribute("Свойства")]
    Properties,
    /// <summary>
    /// Properties has a Cyrillic twin, Свойства, with the same text Свойства, while AllProperties
    /// has the longer text Свойства объектов. The texts of Properties and AllProperties differ, so
    /// swapping the two members changes what the user reads.
    /// </summary>
    [DefaultLocalizeValueAttribute("Свойства объектов")]
    AllProperties,
    [DefaultLocalizeValueAttribute("Страница свойств")]
    PropertiesPage,
    /// <summary>
    /// GeneralProperties shares its text Общие свойства with the Cyrillic member ОбщиеСвойства in
    /// the sorted block. They are separate members with unrelated values, so code using one is not
    /// affected by edits to the other.
    /// </summary>
    [DefaultLocalizeValueAttribute("Общие свойства")]
    GeneralProperties,
    [DefaultLocalizeValueAttribute("Свойства конструктива")]
    PropertiesOfStructuralElements,
    [DefaultLocalizeValueAttribute("CAD-свойства")]
    CADProperties,
    [DefaultLocalizeValueAttribute("Подключение")]
    ConnectionProperties,
    [DefaultLocalizeValueAttribute("Параметры")]
    Parameters,
    [DefaultLocalizeValueAttribute("Параметры БД")]
    ParametersDataBase,
    [DefaultLocalizeValueAttribute("Расчетные параметры")]
    CalculatedParameters,
    /// <summary>
    /// GeneralParameters carries the same text as ОбщиеПараметры and ОбщиеПараметры_ further down,
    /// which makes three members with one default text. Each has its own value, and the trailing
    /// underscore is the only difference between the names of the last two.
    /// </summary>
    [DefaultLocalizeValueAttribute("Общие параметры")]
    GeneralParameters,
    /// <summary>
    /// The first letter of Сlassifier is the Cyrillic С, while the rest of the name is Latin. A
    /// name typed entirely in Latin letters is a different identifier and does not compile against
    /// this member. Counting from zero at the top, its value is 19.
    /// </summary>
    [DefaultLocalizeValueAttribute("Классификатор")]
    Сlassifier,
    [DefaultLocalizeValueAttribute("Механические данные")]
    MechanicalData,
    [DefaultLocalizeValueAttribute("Габариты")]
    Dimensions,
    [DefaultLocalizeValueAttribute("Монтаж")]
    Mounting,
    /// <summary>
    /// Nomination (value 23) holds Наименование, the same text as the members Наименование and
    /// __Наименование in the sorted block. NominationType adds a bracketed qualifier to that text
    /// and is a separate member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Наименование")]
    Nomination,
    [DefaultLocalizeValueAttribute("Наименование (Тип)")]
    NominationType,
    /// <summary>
    /// Name (value 25) holds the Russian Имя, the same text as the Cyrillic member Имя. It differs
    /// from NAME, Name_ and name further down, whose texts are in English; all four are distinct
    /// members because identifiers are compared with case and underscores.
    /// </summary>
    [DefaultLocalizeValueAttribute("Имя")]
    Name,
    [DefaultLocalizeValueAttribute("Наименование выноски")]
    NoteNomination,
    [DefaultLocalizeValueAttribute("Название")]
    Title,
    [DefaultLocalizeValueAttribute("Обозначение")]
    Designation,
    /// <summary>
    /// Remark (value 29) and the Cyrillic member Примечание share the text Примечание. The plural
    /// Примечания further down is a different word and a different member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Примечание")]
    Remark,
    [DefaultLocalizeValueAttribute("Привязка к БД")]
    BindingToDb,
    [DefaultLocalizeValueAttribute("Проверка контрольных соединений")]
    ПроверкаКонтрольныхСоединений,
    /// <summary>
    /// The name ends in _0 to mark the {0} placeholder. If this text is passed to string.Format, it
    /// needs at least one argument; with none, .NET throws FormatException because index 0 has no
    /// value. With the argument A1 the result is Привязка к БД: A1.
    /// </summary>
    [DefaultLocalizeValueAttribute("Привязка к БД: {0}")]
    BindingToDb_0,
    [DefaultLocalizeValueAttribute("Привязки к БД")]
    BindingsToDb,
    [DefaultLocalizeValueAttribute("Сбросить привязку к БД")]
    ResetDatabaseBinding,
    [DefaultLocalizeValueAttribute("Назначить привязку к БД")]
    BindToDatabase,
    [DefaultLocalizeValueAttribute("Выводить в спецификацию")]
    OutputInSpecification,
    [DefaultLocalizeValueAttribute("Позиция (Маркировка)")]
    PositionMark,
    [DefaultLocalizeValueAttribute("Позиционное обозначение (маркировка)")]
    PositionDesignationMark,
    [DefaultLocalizeValueAttribute("Автоматическая маркировка")]
    AutomaticMarking,
    [DefaultLocalizeValueAttribute("Маркировка")]
    Marking,
    [DefaultLocalizeValueAttribute("Удалить")]
    Remove,
    [DefaultLocalizeValueAttribute("Добавить копию")]
    AddCopy,
    [DefaultLocalizeValueAttribute("Копировать")]
    Copy,
    [DefaultLocalizeValueAttribute("Добавить")]
    Add,
    [DefaultLocalizeValueAttribute("Переименовать")]
    Rename,
    [DefaultLocalizeValueAttribute("Добавить новый элемент")]
    AddNewElement,
    [DefaultLocalizeValueAttribute("Сохранить")]
    Save,
    [DefaultLocalizeValueAttribute("Количество")]
    Amount,
    [DefaultLocalizeValueAttribute("Количество, шт")]
    NumberOfUnits,
    [DefaultLocalizeValueAttribute("Количество, м")]
    NumberOfMeters,
    /// <summary>
    /// The unit is written with a caret, м^3, rather than a superscript, and M3 and МетрКубический
    /// use the same spelling. A translation that changes the notation in one of these texts leaves
    /// the other two unchanged.
    /// </summary>
    [DefaultLocalizeValueAttribute("Количество, м^3")]
    NumberOfMeters3,
    [DefaultLocalizeValueAttribute("Описание")]
    Description,
    [DefaultLocalizeValueAttribute("Описание в спецификации")]
    DescriptionInSpecification,
    [DefaultLocalizeValueAttribute("Код по классификатору")]
    DbClassificatorCode,
    [DefaultLocalizeValueAttribute("Категория")]
    Category,
    [DefaultLocalizeValueAttribute("Серия")]
    Series,
    [DefaultLocalizeValueAttribute("Производитель")]
    Manufacturer,
    [DefaultLocalizeValueAttribute("Позиция")]
    Position,
    [DefaultLocalizeValueAttribute("Код")]
    Code,
    /// <summary>
    /// NormativeDocument, Нормативный_документ and НормативныйДокумент all carry the text
    /// Нормативный документ. НормативныйДокументPascal carries a longer text of its own.
    /// </summary>
    [DefaultLocalizeValueAttribute("Нормативный документ")]
    NormativeDocument,
    [DefaultLocalizeValueAttribute("Код оборудования, изделия, материала")]
    CodeOfEquipmentProductsMaterials,
    [DefaultLocalizeValueAttribute("Номер сертификата")]
    CertificateNumber,
    [DefaultLocalizeValueAttribute("Спецификация оборудования, изделий и материалов")]
    SpecificationOfEquipmentProductsMaterials,
    [DefaultLocalizeValueAttribute("Web-ссылка на сайт производителя")]
    WebLinkToManufacturerSite,
    [DefaultLocalizeValueAttribute("Для открытия ссылки требуется подключение к интернет")]
    ToOpenLinkRequiresConnectionToInternet,
    [DefaultLocalizeValueAttribute("Изображение")]
    Image,
    [DefaultLocalizeValueAttribute("Каталог")]
    Catalog,
    /// <summary>
    /// Type, like Boolean, Enum, Attribute, File, Application, Environment and System further down,
    /// has the same name as a System type. Outside the enum a member is always reached through the
    /// enum name, as in PlatformLocalizationDictionary.Type, so the two do not clash. The text Тип
    /// is repeated by the Cyrillic member Тип.
    /// </summary>
    [DefaultLocalizeValueAttribute("Тип")]
    Type,
    [DefaultLocalizeValueAttribute("Тип устройства")]
    DeviceType,
    [DefaultLocalizeValueAttribute("Проектные параметры")]
    DesignParameters,
    [DefaultLocalizeValueAttribute("Параметры прокладки")]
    DrawTraceParemeters,
    [DefaultLocalizeValueAttribute("Параметры аппарата")]
    MachineParameters,
    [DefaultLocalizeValueAttribute("Длина, м")]
    LengthInM,
    [DefaultLocalizeValueAttribute("Длина, мм")]
    LengthInMm,
    [DefaultLocalizeValueAttribute("мм")]
    Mm,
    /// <summary>
    /// M3 and МетрКубический share the text м^3, and NumberOfMeters3 embeds the same unit. Mm
    /// beside it holds мм, the unit that many members below write after a comma in their own texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("м^3")]
    M3,
    /// <summary>
    /// This text carries a single {0} after the colon and a space. Formatting it with 250 gives
    /// Длина, мм: 250, and formatting it without an argument throws FormatException.
    /// </summary>
    [DefaultLocalizeValueAttribute("Длина, мм: {0}")]
    LengthInMm_0_,
    [DefaultLocalizeValueAttribute("Ширина")]
    Width,
    [DefaultLocalizeValueAttribute("Ширина, мм")]
    WidthInMm,
    [DefaultLocalizeValueAttribute("Высота")]
    Height,
    [DefaultLocalizeValueAttribute("Высота, м")]
    HeightInM,
    [DefaultLocalizeValueAttribute("Высота, мм")]
    HeightInMm,
    [DefaultLocalizeValueAttribute("Высота подключения, мм")]
    HeightConnectionInMm,
    [DefaultLocalizeValueAttribute("Высота установки, мм")]
    InstallationHeightInMm,
    [DefaultLocalizeValueAttribute("Высота верхней точки, мм")]
    HeightOfUpperPointInMm,
    [DefaultLocalizeValueAttribute("Высота нижней точки, мм")]
    HeightOfLowestPointInMm,
    [DefaultLocalizeValueAttribute("Длина участка, мм")]
    SectionLengthInMm,
    [DefaultLocalizeValueAttribute("Глубина, мм")]
    DepthInMm,
    [DefaultLocalizeValueAttribute("Марка")]
    Mark,
    [DefaultLocalizeValueAttribute("Масса")]
    Mass,
    [DefaultLocalizeValueAttribute("Масса, кг")]
    MassInKg,
    [DefaultLocalizeValueAttribute("Размер")]
    Size,
    /// <summary>
    /// UnitOfMeasurement sits just below the explicit Импорт = 94, with value 93. If one member
    /// were inserted before it, it would become 94 and share that value with Импорт. C# compiles
    /// enums with duplicate values, and converting 94 back to a name could then produce either
    /// member. Its text is also repeated by ЕдиницаИзмерения, a separate member with value 334.
    /// </summary>
    [DefaultLocalizeValueAttribute("Единица измерения")]
    UnitOfMeasurement,
    /// <summary>
    /// Импорт is the only member given an explicit value; each later member counts up from it.
    /// Завершить is 95, Close 96, Export 97, Cancel 98 and Ok 99. Inserting or removing a member
    /// anywhere after this point shifts the value of every member that follows, while the values up
    /// to here stay as they are.
    /// </summary>
    [DefaultLocalizeValueAttribute("Импорт")]
    Импорт = 94,
    [DefaultLocalizeValueAttribute("Завершить")]
    Завершить,
    /// <summary>
    /// Close (value 96) and the Cyrillic member Закрыть in the section near the end of the Russian
    /// block carry the same text Закрыть. ЗакрытьОкно further down has a longer text of its own.
    /// </summary>
    [DefaultLocalizeValueAttribute("Закрыть")]
    Close,
    [DefaultLocalizeValueAttribute("Экспорт")]
    Export,
    /// <summary>
    /// Cancel (value 98) and the Cyrillic member Отмена share the text Отмена, while _Cancel and
    /// ОтменаCancel in the sorted block hold the English Cancel and a mixed text. They are four
    /// separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Отмена")]
    Cancel,
    [DefaultLocalizeValueAttribute("ОК")]
    Ok,
    /// <summary>
    /// The text of SelectDots is punctuation only and contains no letters, so a localized
    /// dictionary can leave it as it is. It has value 100.
    /// </summary>
    [DefaultLocalizeValueAttribute("...")]
    SelectDots,
    [DefaultLocalizeValueAttribute("Обновить")]
    Update,
    /// <summary>
    /// Select and the Cyrillic member Выбрать share the text Выбрать. ВыбратьOK further down
    /// appends Latin letters to the same word and is a separate member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Выбрать")]
    Select,
    [DefaultLocalizeValueAttribute("Этаж")]
    Floor,
    [DefaultLocalizeValueAttribute("Типовая комплектация")]
    TypicalEquipment,
    [DefaultLocalizeValueAttribute("Слой")]
    Layer,
    [DefaultLocalizeValueAttribute("Цвет")]
    Color,
    /// <summary>
    /// LayerName shares the text Имя слоя with Имя_слоя and ИмяСлоя in the sorted block.
    /// LAYER_NAME_TEXT holds an English phrase instead.
    /// </summary>
    [DefaultLocalizeValueAttribute("Имя слоя")]
    LayerName,
    [DefaultLocalizeValueAttribute("Толщина линий")]
    ThicknessOfLines,
    /// <summary>
    /// PrintToPrint and Выводить_на_печать carry the same text Выводить на печать.
    /// </summary>
    [DefaultLocalizeValueAttribute("Выводить на печать")]
    PrintToPrint,
    /// <summary>
    /// The two backslashes in the literal are the C# escape for one backslash, so the displayed
    /// text quotes a single backslash character. Устройства_МонтажныеШкафыИПанели further down uses
    /// the same escape, and its text therefore contains one backslash between its two parts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Для организации сложной иерархии используйте символ '\\' для разделения ступеней.")]
    ForOrganizationOfHierarchyUse2SlashSeparator,
    [DefaultLocalizeValueAttribute("Раздел")]
    Division,
    [DefaultLocalizeValueAttribute("Скрыть пустые таблицы")]
    СкрытьПустыеТаблицы,
    [DefaultLocalizeValueAttribute("Редактирование групп элементов")]
    РедактированиеГруппЭлементов,
    [DefaultLocalizeValueAttribute("Назначение")]
    Destination,
    [DefaultLocalizeValueAttribute("Код ЭТМ")]
    CodeETM,
    [DefaultLocalizeValueAttribute("Информация об ошибке")]
    BugInformation,
    [DefaultLocalizeValueAttribute("Баг")]
    Bug,
    /// <summary>
    /// Electrica holds Электрика, the same text as Электрика_ near the end, while Electro holds the
    /// shorter Электро. The English ELECTRIC, Electric, ELECTRO and Electrical in the sorted block
    /// are further separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Электрика")]
    Electrica,
    [DefaultLocalizeValueAttribute("Электро")]
    Electro,
    [DefaultLocalizeValueAttribute("СКС")]
    SCS,
    [DefaultLocalizeValueAttribute("ОПС")]
    OPS,
    [DefaultLocalizeValueAttribute("ОПС.Db")]
    OPSDb,
    [DefaultLocalizeValueAttribute("Водоснабжение")]
    WaterSupply,
    [DefaultLocalizeValueAttribute("ВК")]
    WS,
    [DefaultLocalizeValueAttribute("Отопление")]
    Heating,
    [DefaultLocalizeValueAttribute("АСУ")]
    ASU,
    /// <summary>
    /// Error has value 127 and shares the text Ошибка with the Cyrillic member Ошибка, whose value
    /// is 333. Ошибка_ adds an exclamation mark, and ОшибкаЗаголовок carries its own text.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ошибка")]
    Error,
    [DefaultLocalizeValueAttribute("Благодарим вас за помощь")]
    ThankYouForHelp,
    [DefaultLocalizeValueAttribute("Сообщение отправлено")]
    MessageWasSent,
    [DefaultLocalizeValueAttribute("Не удалось отправить сообщение")]
    FailedToSendMessage,
    [DefaultLocalizeValueAttribute("Новое имя не может быть пустым")]
    NewNameCantBeEmpty,
    /// <summary>
    /// Ugo has a Latin name and the Cyrillic member УГО has a Cyrillic name; both carry the same
    /// text. A search for one name does not find the other, because the letters are different
    /// characters.
    /// </summary>
    [DefaultLocalizeValueAttribute("УГО")]
    Ugo,
    [DefaultLocalizeValueAttribute("Потребители")]
    Consumers,
    [DefaultLocalizeValueAttribute("Структура")]
    Structure,
    /// <summary>
    /// ProjectManager is the plain label and ProjectManager0 the same words with a placeholder in
    /// parentheses. Formatting ProjectManager0 with Проект1 gives Менеджер проекта (Проект1).
    /// </summary>
    [DefaultLocalizeValueAttribute("Менеджер проекта")]
    ProjectManager,
    /// <summary>
    /// LicenseNotRegistered, with value 136, and LicenseNotForResale hold full sentences ending in
    /// a period. The license messages in the Cyrillic section further down are separate members
    /// with their own texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Незарегистрированная копия. Режим ограниченной функциональности.")]
    LicenseNotRegistered,
    [DefaultLocalizeValueAttribute("Версия не для продажи.")]
    LicenseNotForResale,
    [DefaultLocalizeValueAttribute("Менеджер проекта ({0})")]
    ProjectManager0,
    [DefaultLocalizeValueAttribute("Имя стояка")]
    PostName,
    [DefaultLocalizeValueAttribute("Количество объектов")]
    ObjectCount,
    [DefaultLocalizeValueAttribute("Спуск")]
    TraceDown,
    [DefaultLocalizeValueAttribute("Подъем")]
    TraceUp,
    [DefaultLocalizeValueAttribute("Трасса")]
    Trace,
    [DefaultLocalizeValueAttribute("Шаблон выноски")]
    NoteTemplate,
    [DefaultLocalizeValueAttribute("Выноска")]
    Note,
    [DefaultLocalizeValueAttribute("Мультистрочная выноска")]
    MultilineNote,
    /// <summary>
    /// Single, Double, Triple and Multiline take adjective texts in the feminine form. Multiline
    /// shares its text Многострочная with the Cyrillic member of the same meaning in the sorted
    /// block. MultilineNote and MultiLineText are different members whose names differ from
    /// Multiline by more than case.
    /// </summary>
    [DefaultLocalizeValueAttribute("Одинарная")]
    Single,
    [DefaultLocalizeValueAttribute("Двойная")]
    Double,
    [DefaultLocalizeValueAttribute("Тройная")]
    Triple,
    [DefaultLocalizeValueAttribute("Многострочная")]
    Multiline,
    [DefaultLocalizeValueAttribute("Уклон")]
    Slope,
    [DefaultLocalizeValueAttribute("Текстовый элемент")]
    TextElement,
    [DefaultLocalizeValueAttribute("Содержание")]
    Content,
    [DefaultLocalizeValueAttribute("Основной текст")]
    MainText,
    [DefaultLocalizeValueAttribute("Числитель")]
    Numerator,
    [DefaultLocalizeValueAttribute("Знаменатель")]
    Denominator,
    [DefaultLocalizeValueAttribute("Мультистрочный текст")]
    MultiLineText,
    [DefaultLocalizeValueAttribute("Тип выноски")]
    NoteType,
    [DefaultLocalizeValueAttribute("Свойства текста")]
    TextProperties,
    /// <summary>
    /// TextHeight, Высота_текста and ВысотаТекста all carry Высота текста, so three members share
    /// one default text. TextSize holds a different text, Размер текста.
    /// </summary>
    [DefaultLocalizeValueAttribute("Высота текста")]
    TextHeight,
    [DefaultLocalizeValueAttribute("Размер текста")]
    TextSize,
    /// <summary>
    /// TextStyle and TextsStyle differ by a single letter in their names and hold different texts,
    /// Стиль текста and Текстовый стиль. Стиль_текста further down repeats the text of TextStyle.
    /// </summary>
    [DefaultLocalizeValueAttribute("Стиль текста")]
    TextStyle,
    [DefaultLocalizeValueAttribute("Текстовый стиль")]
    TextsStyle,
    /// <summary>
    /// MultilineNoteParameters holds exactly the same text as MultilineNote, so both show the same
    /// words despite their different names and values.
    /// </summary>
    [DefaultLocalizeValueAttribute("Мультистрочная выноска")]
    MultilineNoteParameters,
    [DefaultLocalizeValueAttribute("Наличие разделительной линии")]
    PresenceOfSeparationLine,
    [DefaultLocalizeValueAttribute("Наличие рамки")]
    PresenceOfFrame,
    [DefaultLocalizeValueAttribute("Список строк")]
    ListOfLines,
    [DefaultLocalizeValueAttribute("Текст элемента")]
    TextOfElement,
    [DefaultLocalizeValueAttribute("Текст уклона")]
    TextOfSlope,
    [DefaultLocalizeValueAttribute("Наличие выносной линии")]
    PresenceOfOutLine,
    [DefaultLocalizeValueAttribute("Вид выносной линии")]
    TypeOfOutLine,
    /// <summary>
    /// HideBackground holds Скрывать задний фон, while СкрыватьФон further down holds the shorter
    /// Скрывать фон. The two texts are not the same.
    /// </summary>
    [DefaultLocalizeValueAttribute("Скрывать задний фон")]
    HideBackground,
    [DefaultLocalizeValueAttribute("Наличие полок для мультистроковой выноски")]
    PresenceOfShelfLines,
    [DefaultLocalizeValueAttribute("Полки для мультистрочной выноски")]
    ShelfLines,
    [DefaultLocalizeValueAttribute("Ограничение по количеству строк")]
    IsColumnsLimited,
    [DefaultLocalizeValueAttribute("Количество строк в столбце")]
    ColumnLineCount,
    [DefaultLocalizeValueAttribute("Режим отображения")]
    DisplayMode,
    [DefaultLocalizeValueAttribute("Режим отображения (вертикальный)")]
    VerticalDisplayMode,
    [DefaultLocalizeValueAttribute("Назад к")]
    BackTo,
    [DefaultLocalizeValueAttribute("Файл")]
    File,
    [DefaultLocalizeValueAttribute("Удаление")]
    Deleting,
    [DefaultLocalizeValueAttribute("Значение")]
    Value,
    [DefaultLocalizeValueAttribute("Закрытие")]
    Closing,
    [DefaultLocalizeValueAttribute("Сохранение")]
    Saving,
    [DefaultLocalizeValueAttribute("Все")]
    All,
    [DefaultLocalizeValueAttribute("Заголовок")]
    Header,
    [DefaultLocalizeValueAttribute("Шаблон")]
    Pattern,
    /// <summary>
    /// NotSetted holds Не задан, НеЗадано holds Не задано and НеЗаданШаблон extends the same
    /// phrase. The English NotSet and NotDefined in the sorted block are further separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Не задан")]
    NotSetted,
    [DefaultLocalizeValueAttribute("Объекты")]
    Objects,
    [DefaultLocalizeValueAttribute("Оборудование")]
    Equipment,
    [DefaultLocalizeValueAttribute("Левый")]
    Left,
    [DefaultLocalizeValueAttribute("Правый")]
    Right,
    [DefaultLocalizeValueAttribute("Вверх")]
    Up,
    [DefaultLocalizeValueAttribute("Вниз")]
    Down,
    /// <summary>
    /// Text, Integer, Real, Boolean and Enum are consecutive and take values 195 to 199. The seven
    /// Primitive_* members in the sorted block form a separate set with English texts and unrelated
    /// values.
    /// </summary>
    [DefaultLocalizeValueAttribute("Текст")]
    Text,
    [DefaultLocalizeValueAttribute("Числовой")]
    Integer,
    [DefaultLocalizeValueAttribute("Вещественный")]
    Real,
    [DefaultLocalizeValueAttribute("Логический")]
    Boolean,
    [DefaultLocalizeValueAttribute("Перечисление")]
    Enum,
    [DefaultLocalizeValueAttribute("Атрибут")]
    Attribute,
    [DefaultLocalizeValueAttribute("Повернуть")]
    Rotate,
    [DefaultLocalizeValueAttribute("Поворот")]
    Rotation,
    /// <summary>
    /// The rotation texts put the angle in parentheses with an explicit sign, -90, +90 and 180.
    /// ResetRotation and RESET_ROTATION_COMMAND_LABEL are separate members with different texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Влево (-90)")]
    RotateLeft90,
    [DefaultLocalizeValueAttribute("Вправо (+90)")]
    RotateRight90,
    [DefaultLocalizeValueAttribute("Перевернуть (180)")]
    Rotate180,
    [DefaultLocalizeValueAttribute("Сбросить угол поворота")]
    ResetRotation,
    /// <summary>
    /// MirrorX carries the text Отразить сверху вниз and MirrorY carries Отразить слева направо.
    /// The texts are what the user sees, and the axis letter in each name does not appear in them.
    /// </summary>
    [DefaultLocalizeValueAttribute("Отразить сверху вниз")]
    MirrorX,
    [DefaultLocalizeValueAttribute("Отразить слева направо")]
    MirrorY,
    /// <summary>
    /// Both groups list their axes in the same order, Z, then X, then Y. The texts differ only in
    /// the prefix before the colon, Повернуть or Комплекс. The Cyrillic Повернуть_* members in the
    /// sorted block have texts of their own.
    /// </summary>
    [DefaultLocalizeValueAttribute("Повернуть: Вокруг оси Z")]
    RotateZ,
    [DefaultLocalizeValueAttribute("Повернуть: Вокруг оси X")]
    RotateX,
    [DefaultLocalizeValueAttribute("Повернуть: Вокруг оси Y")]
    RotateY,
    [DefaultLocalizeValueAttribute("Комплекс: Вокруг оси Z")]
    RotateComplexZ,
    [DefaultLocalizeValueAttribute("Комплекс: Вокруг оси X")]
    RotateComplexX,
    [DefaultLocalizeValueAttribute("Комплекс: Вокруг оси Y")]
    RotateComplexY,
    [DefaultLocalizeValueAttribute("Вставить вершину")]
    InsertVertex,
    [DefaultLocalizeValueAttribute("Удалить вершину")]
    RemoveVertex,
    [DefaultLocalizeValueAttribute("Разбить линию")]
    BreakLine,
    [DefaultLocalizeValueAttribute("Изменить ориентацию")]
    ChangeOrientation,
    [DefaultLocalizeValueAttribute("Изменить направление типа лини")]
    ChangeLineTypeOrientation,
    [DefaultLocalizeValueAttribute("Свойства элемента")]
    ElementProperties,
    [DefaultLocalizeValueAttribute("Выноска элемента")]
    ElementNote,
    [DefaultLocalizeValueAttribute("Спец. выноска элемента")]
    ElementSpecNote,
    [DefaultLocalizeValueAttribute("Сервис")]
    Service,
    [DefaultLocalizeValueAttribute("Разработал")]
    Developer,
    [DefaultLocalizeValueAttribute("Исполнители")]
    Executors,
    [DefaultLocalizeValueAttribute("Согласование")]
    Agreement,
    [DefaultLocalizeValueAttribute("Проверил")]
    Checker,
    [DefaultLocalizeValueAttribute("Утвердил")]
    Confirmer,
    [DefaultLocalizeValueAttribute("Нормоконтролер")]
    NormController,
    /// <summary>
    /// The letter after the underscore in N_сontroller is the Cyrillic с, so a name typed in Latin
    /// letters does not match it. NormController just above carries the full word, and this member
    /// carries the shortened form Н. контролер.
    /// </summary>
    [DefaultLocalizeValueAttribute("Н. контролер")]
    N_сontroller,
    /// <summary>
    /// DocumentNumber, DocumentTitle and the Cyrillic ОбозначениеДокумента all carry Обозначение
    /// документа. DocumentNumberResult adds a bracketed suffix and is a separate member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Обозначение документа")]
    DocumentNumber,
    [DefaultLocalizeValueAttribute("Комплексный номер")]
    ComplexNumber,
    [DefaultLocalizeValueAttribute("Обозначение документа (результат)")]
    DocumentNumberResult,
    [DefaultLocalizeValueAttribute("Наименование документа")]
    DocumentName,
    [DefaultLocalizeValueAttribute("Обозначение документа")]
    DocumentTitle,
    [DefaultLocalizeValueAttribute("Спецификация")]
    Specification,
    [DefaultLocalizeValueAttribute("Порядковый номер документа")]
    DocumentOrderNumber,
    [DefaultLocalizeValueAttribute("Ведомость чертежей")]
    DrawingsRegistry,
    [DefaultLocalizeValueAttribute("Ведомость объемов работ")]
    WorksScopeRegistry,
    /// <summary>
    /// DocumentsRegistry and ВедомостьДокументов share the text Ведомость документов.
    /// WorksScopeRegistry and Ведомостьобъемовработ do not share a text: the latter is written as
    /// one run-together word.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ведомость документов")]
    DocumentsRegistry,
    [DefaultLocalizeValueAttribute("Не удалось корректно произвести копирование некоторых данных")]
    SomeDataWasNotCopiedCorrectly,
    [DefaultLocalizeValueAttribute("Предупреждение")]
    Warning,
    [DefaultLocalizeValueAttribute("Открыть")]
    Open,
    [DefaultLocalizeValueAttribute("Приложение")]
    Application,
    [DefaultLocalizeValueAttribute("Релиз")]
    Release,
    [DefaultLocalizeValueAttribute("Версия")]
    Version,
    [DefaultLocalizeValueAttribute("Экспортирование")]
    Exporting,
    [DefaultLocalizeValueAttribute("Невозможно экспортировать!")]
    ExportingIsUnavailable,
    /// <summary>
    /// Продукт__0_ takes one argument, while ВерсияПродукта__0__1_ and ВерсияОС__0__1_ take two,
    /// separated by a space. Formatting the version text with 5.1 and x64 gives Версия продукта:
    /// 5.1 x64, and passing only one argument throws FormatException.
    /// </summary>
    [DefaultLocalizeValueAttribute("Продукт: {0}")]
    Продукт__0_,
    [DefaultLocalizeValueAttribute("Версия продукта: {0} {1}")]
    ВерсияПродукта__0__1_,
    [DefaultLocalizeValueAttribute("Версия ОС: {0} {1}")]
    ВерсияОС__0__1_,
    [DefaultLocalizeValueAttribute("Отказано в доступе")]
    ОтказаноВДоступе,
    /// <summary>
    /// The text takes four arguments. {2} sits directly between мб and Время, so the third argument
    /// is the only separator between those two parts. With 120, 45, a line break and 00:10:00, the
    /// first line ends unmanaged : 45 мб and the second reads Время с момента запуска: 00:10:00.
    /// </summary>
    [DefaultLocalizeValueAttribute("Всего использовано памяти: managed : {0} мб, unmanaged : {1} мб{2}Время с момента запуска: {3}")]
    ВсегоИспользованоПамяти_Managed__0_Мб_Unmanaged__1_Мб_2_ВремяСМоментаЗапуска__3_,
    [DefaultLocalizeValueAttribute("Размер массива должен быть четным числом")]
    РазмерМассиваДолженБытьЧетнымЧислом,
    [DefaultLocalizeValueAttribute("Ошибка(Prisarix.Assert)")]
    Ошибка_Prisarix_Assert_,
    [DefaultLocalizeValueAttribute("Вставка рамки")]
    ВставкаРамки,
    /// <summary>
    /// ФорматРамки and ВидОсновнойНадписи end with a colon inside the text, so whatever is shown
    /// after them needs no separator of its own. The trailing underscore in КлючЛицензии_ takes the
    /// place of a colon that identifiers cannot contain.
    /// </summary>
    [DefaultLocalizeValueAttribute("Формат рамки:")]
    ФорматРамки,
    [DefaultLocalizeValueAttribute("Отображать основную надпись")]
    ОтображатьяОсновнуюНадпись,
    [DefaultLocalizeValueAttribute("Вид основной надписи:")]
    ВидОсновнойНадписи,
    [DefaultLocalizeValueAttribute("Отображать штамп инвентаризации")]
    ОтображатьШтампИнвентаризации,
    [DefaultLocalizeValueAttribute("Отображать штамп согласования")]
    ОтображатьШтампСогласования,
    [DefaultLocalizeValueAttribute("Отображать номер страницы")]
    ОтображатьНомерСтраницы,
    [DefaultLocalizeValueAttribute("Файлы с шаблонами не найдены")]
    ФайлыСШаблонамиНеНайдены,
    /// <summary>
    /// Unlike the names ending in _0_, ФайлНеНайден gives no sign in its name that its text
    /// contains {0}. It still needs one argument when formatted.
    /// </summary>
    [DefaultLocalizeValueAttribute("Файлы {0} не найден")]
    ФайлНеНайден,
    [DefaultLocalizeValueAttribute("Тип связи")]
    ТипСвязи,
    /// <summary>
    /// Square brackets are literal in .NET composite formatting, and only braces are special. This
    /// text therefore comes out of string.Format unchanged, even with no arguments.
    /// </summary>
    [DefaultLocalizeValueAttribute("Высота установки (мм) [Выноска]")]
    ВысотаУстановки_мм__Выноска_,
    /// <summary>
    /// The placeholder sits between single quotes. Formatting with report.docx gives Ошибка при
    /// попытке записи файла 'report.docx'.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ошибка при попытке записи файла '{0}'")]
    ОшибкаПриПопыткеЗаписиФайла__0__,
    [DefaultLocalizeValueAttribute("Отзыв о программе от {0}")]
    ОтзывОПрограммеОт_0_,
    [DefaultLocalizeValueAttribute("Характеристики выноски")]
    CharacteristicsNote,
    [DefaultLocalizeValueAttribute("Содержание выноски")]
    ContentNote,
    /// <summary>
    /// The text places {0} directly before (мм) with no space. Formatting with 150 gives 150(мм).
    /// </summary>
    [DefaultLocalizeValueAttribute("{0}(мм)")]
    _0__мм_,
    [DefaultLocalizeValueAttribute("Фильтровать по типу УГО")]
    ФильтроватьПоТипуУГО,
    /// <summary>
    /// SimpleLine through LevelLine are seven line-end styles with Russian texts. The seven
    /// ACAD_NOTE_LINE_ARROW_TYPE_* members in the sorted block have English texts and separate
    /// values, and nothing in this enum links the two sets.
    /// </summary>
    [DefaultLocalizeValueAttribute("Линия")]
    SimpleLine,
    [DefaultLocalizeValueAttribute("Открытая стрелка")]
    OpenedArrowLine,
    [DefaultLocalizeValueAttribute("Стрелка")]
    ClosedArrowLine,
    [DefaultLocalizeValueAttribute("Полустрелка")]
    HalfArrowLine,
    [DefaultLocalizeValueAttribute("Засечка")]
    NotchLine,
    [DefaultLocalizeValueAttribute("Точка")]
    PointLine,
    [DefaultLocalizeValueAttribute("Выноска уровня")]
    LevelLine,
    [DefaultLocalizeValueAttribute("Отступ вокруг текста, мм")]
    ОтступВокругТекста_мм,
    [DefaultLocalizeValueAttribute("Графика")]
    Графика,
    [DefaultLocalizeValueAttribute("Точный вид")]
    ТочныйВид,
    [DefaultLocalizeValueAttribute("Схематичный вид")]
    СхематичныйВид,
    [DefaultLocalizeValueAttribute("Высота точки подключения, мм")]
    ВысотаТочкиПодключения,
    [DefaultLocalizeValueAttribute("Высота точки подключения от уровня/высоты установки прибора, мм")]
    ВысотаТочкиПодключенияОписание,
    [DefaultLocalizeValueAttribute("Число граней")]
    ЧислоГраней,
    [DefaultLocalizeValueAttribute("Число вершин")]
    ЧислоВершин,
    [DefaultLocalizeValueAttribute("Система лицензирования")]
    СистемаЛицензирования,
    /// <summary>
    /// The trailing underscore in КлючЛицензии_ stands for the colon at the end of its text.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ключ лицензии:")]
    КлючЛицензии_,
    [DefaultLocalizeValueAttribute("Выбрать файл с лицензией")]
    ВыбратьФайлСЛицензией,
    [DefaultLocalizeValueAttribute("Убрать данные о лицензии")]
    УбратьДанныеОЛицензии,
    [DefaultLocalizeValueAttribute("Ввести позже")]
    ВвестиПозже,
    [DefaultLocalizeValueAttribute("Продолжить")]
    Продолжить,
    [DefaultLocalizeValueAttribute("Лицензия не задана")]
    ЛицензияНеЗадана,
    [DefaultLocalizeValueAttribute("Лицензия не задана или недействительна")]
    ЛицензияНеЗаданаИлиНедействительна,
    [DefaultLocalizeValueAttribute("Некорректный ключ")]
    НекорректныйКлюч,
    [DefaultLocalizeValueAttribute("Лицензия недействительна")]
    ЛицензияНеДействительна,
    [DefaultLocalizeValueAttribute("Лицензия активирована")]
    ЛицензияАктивирована,
    [DefaultLocalizeValueAttribute("Лицензия")]
    Лицензия,
    [DefaultLocalizeValueAttribute("Сервер Лицензий")]
    СерверЛицензий,
    [DefaultLocalizeValueAttribute("Версия Не Для Перепродажи")]
    ВерсияНеДляПерепродажи,
    [DefaultLocalizeValueAttribute("Срок Действия Лицензии")]
    СрокДействияЛицензии,
    [DefaultLocalizeValueAttribute("Бессрочная Лицензия")]
    БессрочнаяЛицензия,
    [DefaultLocalizeValueAttribute("Лицензия используется на другом компьютере")]
    ЛицензияИспользуетсяНаДругомКомьютере,
    /// <summary>
    /// The text follows the description|pattern layout used by the Filter property of the standard
    /// .NET file dialogs: the part before the bar is shown and the part after it is matched. A
    /// translation must keep exactly one bar and the *.lic pattern, or such a dialog throws when
    /// the filter is assigned.
    /// </summary>
    [DefaultLocalizeValueAttribute("Файлы лицензии (*.lic)|*.lic")]
    ФайлыЛицензииLic,
    [DefaultLocalizeValueAttribute("Не удалось стереть файл лицензии с диска")]
    НеУдалосьСтеретьФайлЛицензииСДиска,
    [DefaultLocalizeValueAttribute("Параметры экспорта модели в CADLib МиА")]
    ПараметрыЭкспортаИмяОкна,
    [DefaultLocalizeValueAttribute("Построение модели")]
    ПостроениеМодели,
    [DefaultLocalizeValueAttribute("Комплектующие")]
    Комплектующие,
    [DefaultLocalizeValueAttribute("Системный слой")]
    СистемныйСлой,
    [DefaultLocalizeValueAttribute("Элемент содержащийся в сборке")]
    ЭлементСодержащийсяВСборке,
    [DefaultLocalizeValueAttribute("Сборка из элементов")]
    СборкаИзЭлементов,
    [DefaultLocalizeValueAttribute("Что-то пошло не так")]
    ЧтоТоПошлоНеТак,
    [DefaultLocalizeValueAttribute("ООО \"Пример разработка\" ")]
    ООО_НанософтРазработка,
    [DefaultLocalizeValueAttribute("О программе")]
    ОПрограмме,
    /// <summary>
    /// Although Версия__0_ and Разработчик__0_ end in __0_, their texts contain no {0}.
    /// string.Format returns such a text unchanged and ignores any arguments, so a value shown next
    /// to it is not produced by formatting this text.
    /// </summary>
    [DefaultLocalizeValueAttribute("Версия")]
    Версия__0_,
    [DefaultLocalizeValueAttribute("Разработчик")]
    Разработчик__0_,
    [DefaultLocalizeValueAttribute("Мастер Регистрации")]
    МастерРегистрации,
    [DefaultLocalizeValueAttribute("Техническая Поддержка")]
    ТехническаяПоддержка,
    [DefaultLocalizeValueAttribute("Сайт")]
    Сайт,
    /// <summary>
    /// Тип_0_НеЯвляется_1 takes two arguments and has value 321. Formatting with A and B gives Тип
    /// A не является B. TypeIsNotInheritedExceptionMessage in the sorted block is a separate member
    /// with an English text and two placeholders of its own.
    /// </summary>
    [DefaultLocalizeValueAttribute("Тип {0} не является {1}")]
    Тип_0_НеЯвляется_1,

    // Начало RoomImport файла
    [DefaultLocalizeValueAttribute("Обновить помещения из IFC")]
    ImportRoomsFromIfc,
    /// <summary>
    /// The nine members of this section, ImportRoomsFromIfc through EditRoomsTemplate, take values
    /// 322 to 330 and continue the count from 321. The line comments that open and close the
    /// section have no effect on numbering.
    /// </summary>
    [DefaultLocalizeValueAttribute("Обновить помещения из RBIM")]
    ImportRoomsAutodeskRevitFromFile,
    [DefaultLocalizeValueAttribute("Обновить помещения из Autodesk® Revit®")]
    ImportRoomsFromAutodeskRevitFromPipe,
    [DefaultLocalizeValueAttribute("Обновить помещения из EVOS")]
    ImportRoomsFromEvos,
    [DefaultLocalizeValueAttribute("Экспорт помещений")]
    ExportRoomsToExcel,
    [DefaultLocalizeValueAttribute("Импорт помещений")]
    ImportRoomsFromExcel,
    [DefaultLocalizeValueAttribute("Экспорт этажей")]
    ExportFloorsToExcel,
    [DefaultLocalizeValueAttribute("Импорт этажей")]
    ImportFloorsFromExcel,
    [DefaultLocalizeValueAttribute("Настройка шаблона")]
    EditRoomsTemplate,
    // Конец RoomImport файла

    // System.Design
    [DefaultLocalizeValueAttribute("Cad платформа: {0}")]
    CadPlatform__0_,
    /// <summary>
    /// Square brackets surround {0} and print as they are. Formatting with T1 gives a text
    /// containing [T1].
    /// </summary>
    [DefaultLocalizeValueAttribute("Не найдено УГО фиттинга [{0}] в базе УГО")]
    НеНайденУгоФиттинга_0_ВФайлеБазыУго,

    // Конец System.Design

    [DefaultLocalizeValueAttribute("Ошибка")]
    Ошибка,
    /// <summary>
    /// ЕдиницаИзмерения (value 334) repeats the text of UnitOfMeasurement (value 93).
    /// ЕдиницыИзмерений in the sorted block uses the plural and is a different member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Единица измерения")]
    ЕдиницаИзмерения,
    /// <summary>
    /// Метр, МетрКвадратный and МетрКубический take values 335 to 337, and their texts use the
    /// caret for exponents, as in м^2. МетрКубический shares its text with M3.
    /// </summary>
    [DefaultLocalizeValueAttribute("м")]
    Метр,
    [DefaultLocalizeValueAttribute("м^2")]
    МетрКвадратный,
    [DefaultLocalizeValueAttribute("м^3")]
    МетрКубический,

    /// <summary>
    /// Blank lines between members carry no value, so Heightes follows МетрКубический directly as
    /// 338.
    /// </summary>
    [DefaultLocalizeValueAttribute("Высоты")]
    Heightes,
    /// <summary>
    /// The literal contains \n, so the message splits into two lines after the quoted file name.
    /// {0} appears inside escaped double quotes.
    /// </summary>
    [DefaultLocalizeValueAttribute("Не найден файл шаблона \"{0}\"\nНеобходимо проверить корректность выбранного шаблона и обновить документ")]
    НеНайденФайлШаблона_0___НеобходимоПроверитьКорректностьВыбранногоШаблонаИОбновитьДокумент,
    /// <summary>
    /// НеЗаданШаблон (value 340) takes no argument, while НеНайденФайлШаблона just above needs one
    /// for the quoted file name.
    /// </summary>
    [DefaultLocalizeValueAttribute("Не задан шаблон")]
    НеЗаданШаблон,

    // projectWindow
    [DefaultLocalizeValueAttribute("Данная функция недоступна. Зарегистрируйте продукт.")]
    ДаннаяФункцияНедоступна_ЗарегистрируйтеПродукт_,
    [DefaultLocalizeValueAttribute("Регистрация продукта")]
    РегистрацияПродукта,
    [DefaultLocalizeValueAttribute("По умолчанию")]
    ПоУмолчанию,
    /// <summary>
    /// {0} is appended directly after the colon with no space.
    /// </summary>
    [DefaultLocalizeValueAttribute("В таблице имеются повторяющееся индексы (ColumnNumber), что может вызвать дальнейшие ошибки, перенумеруйте индексы атрибутов в классе:{0}")]
    ВТаблицеИмеютсяПовторяющеесяИндексы_ColumnNumber__ЧтоМожетВызватьДальнейшиеОшибки_ПеренумеруйтеИндексыАтрибутовВКлассе__0_,
    /// <summary>
    /// ПустаяКолонка takes value 345. The two file-database texts that follow carry trailing
    /// spaces, as described on them.
    /// </summary>
    [DefaultLocalizeValueAttribute("Пустая колонка")]
    ПустаяКолонка,
    /// <summary>
    /// This text and the next one end with a trailing space. Anything that concatenates them relies
    /// on that space being there.
    /// </summary>
    [DefaultLocalizeValueAttribute("Файлы баз данных ")]
    ФайлыБазДанных,
    [DefaultLocalizeValueAttribute("Все файлы баз данных ")]
    ВсеФайлыБазДанных,
    /// <summary>
    /// ЗаглушкаПотребитель takes value 348 and closes the group that the comment above opens. The
    /// next group starts at Применить with 349.
    /// </summary>
    [DefaultLocalizeValueAttribute("Заглушка потребитель")]
    ЗаглушкаПотребитель,
    // Конец projectWindow

    [DefaultLocalizeValueAttribute("Применить")]
    Применить,
    [DefaultLocalizeValueAttribute("Ориентировать")]
    Ориентировать,
    [DefaultLocalizeValueAttribute("Установить")]
    Установить,
    [DefaultLocalizeValueAttribute("Сбросить")]
    Сбросить,
    /// <summary>
    /// X, Y and Z take values 353 to 355, and their texts are the bare axis letters. The texts OX
    /// and OY in the sorted block belong to separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("X")]
    X,
    [DefaultLocalizeValueAttribute("Y")]
    Y,
    [DefaultLocalizeValueAttribute("Z")]
    Z,
    [DefaultLocalizeValueAttribute("Редактировать на плане")]
    РедактироватьНаПлане,
    /// <summary>
    /// The text is a question ending in a question mark, and the trailing underscore in the name
    /// stands for that mark. НеУдалосьОткрытьФайл_ПопробуйтеСделатьЭтоВручную uses its underscore
    /// for a comma in the same way.
    /// </summary>
    [DefaultLocalizeValueAttribute("Открыть созданный файл программой по умолчанию?")]
    ОткрытьСозданныйФайлПрограммойПоУмолчанию_,
    [DefaultLocalizeValueAttribute("Не удалось открыть файл, попробуйте сделать это вручную")]
    НеУдалосьОткрытьФайл_ПопробуйтеСделатьЭтоВручную,
    /// <summary>
    /// Внимание, Warning and Предупреждение hold different texts. Warning and the Cyrillic
    /// Предупреждение share the text Предупреждение, while Внимание has its own.
    /// </summary>
    [DefaultLocalizeValueAttribute("Внимание")]
    Внимание,
    [DefaultLocalizeValueAttribute("Сортировать дочерние элементы")]
    СортироватьДочерниеЭлементы,
    [DefaultLocalizeValueAttribute("Обозначение на трассе")]
    ОбозначениеНаТрассе,

    [DefaultLocalizeValueAttribute("Забирать высоту объекта/трассы")]
    ЗабиратьВысотуОбъектаТрассы,

    /// <summary>
    /// DiameterInMm holds Диаметр, мм, the same comma-and-unit pattern as WidthInMm and HeightInMm.
    /// It takes value 363.
    /// </summary>
    [DefaultLocalizeValueAttribute("Диаметр, мм")]
    DiameterInMm,

    // Begin WelterenSynoptic
    [DefaultLocalizeValueAttribute("Вертикальное")]
    Вертикальное,
    [DefaultLocalizeValueAttribute("Горизонтальное")]
    Горизонтальное,
    [DefaultLocalizeValueAttribute("Ориентация")]
    Ориентация,
    /// <summary>
    /// The \" escapes place literal double quotes around от and куда in the displayed text. A
    /// translated text must keep them escaped in the source, or the literal ends early and the file
    /// no longer compiles.
    /// </summary>
    [DefaultLocalizeValueAttribute("Использовать обратный порядок \"от\" \"куда\"")]
    ИспользоватьОбратныйПорядокОтКуда,
    /// <summary>
    /// От, Откуда and Куда take values 368, 369 and 370. ОтСоединителя and ДоСоединителя in the
    /// sorted block hold different phrases.
    /// </summary>
    [DefaultLocalizeValueAttribute("От")]
    От,
    [DefaultLocalizeValueAttribute("Откуда")]
    Откуда,
    [DefaultLocalizeValueAttribute("Куда")]
    Куда,
    // End WelterenSynoptic

    [DefaultLocalizeValueAttribute("Этаж: {0}")]
    Этаж__0_,
    [DefaultLocalizeValueAttribute("Помещение: {0}")]
    Помещение__0_,

    // Begin WelterenGroupFinder
    [DefaultLocalizeValueAttribute("Устройства\\Монтажные шкафы и панели")]
    Устройства_МонтажныеШкафыИПанели,
    [DefaultLocalizeValueAttribute("Материалы и комплектации")]
    МатериалыИКомплектации,
    [DefaultLocalizeValueAttribute("Материалы")]
    Материалы,
    /// <summary>
    /// КомплектацииМатериалов and КомплектацияМатериалов differ by one letter in both name and
    /// text, plural against singular. Each takes its own value, 376 and 377.
    /// </summary>
    [DefaultLocalizeValueAttribute("Комплектации материалов")]
    КомплектацииМатериалов,
    [DefaultLocalizeValueAttribute("Комплектация материалов")]
    КомплектацияМатериалов,
    [DefaultLocalizeValueAttribute("Не задано")]
    НеЗадано,
    [DefaultLocalizeValueAttribute("Группа материалов")]
    ГруппаМатериалов,
    /// <summary>
    /// The hyphen in Кол-во is not allowed in an identifier, so the name replaces it with an
    /// underscore while the text keeps it.
    /// </summary>
    [DefaultLocalizeValueAttribute("Кол-во в упаковке")]
    Кол_воВУпаковке,
    [DefaultLocalizeValueAttribute("Схемы подключений")]
    СхемыПодключений,

    // Начало WelterenEditor файла
    [DefaultLocalizeValueAttribute("Укажите точку вставки схемы")]
    УкажитеТочкуВставкиСхемы,
    [DefaultLocalizeValueAttribute("Не удалось установить схему на план.")]
    НеУдалосьУстановитьСхемуНаПлан_,
    /// <summary>
    /// Ошибка_ (value 384) holds Ошибка!; the trailing underscore takes the place of the
    /// exclamation mark. It differs from Ошибка and Error.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ошибка!")]
    Ошибка_,

    // Конец WelterenEditor файла
    [DefaultLocalizeValueAttribute("Монтажные схемы")]
    МонтажныеСхемы,

    // Начало WelterenDocumentEditor.DockPanel
    [DefaultLocalizeValueAttribute("ModelObjectId")]
    ModelObjectId,
    [DefaultLocalizeValueAttribute("Object Id")]
    ObjectId,
    /// <summary>
    /// УГО is written in Cyrillic letters and Ugo in Latin letters, and both carry the same text.
    /// The УГО_* members below extend it with a parenthesized kind.
    /// </summary>
    [DefaultLocalizeValueAttribute("УГО")]
    УГО,
    [DefaultLocalizeValueAttribute("Назначение")]
    Назначение,
    [DefaultLocalizeValueAttribute("Предел огнестойкости")]
    ПределОгнестойкости,
    [DefaultLocalizeValueAttribute("№ этажа и № помещения")]
    НомерЭтажаИНомерПомещения,
    /// <summary>
    /// Dimensions_Mm (value 392) holds Габариты, мм, while Dimensions and the Cyrillic Габариты
    /// hold the word without a unit.
    /// </summary>
    [DefaultLocalizeValueAttribute("Габариты, мм")]
    Dimensions_Mm,
    /// <summary>
    /// УГО_Двигатель_ through УГО_Розетка_ turn the parentheses of their texts into underscores in
    /// their names. The hyphen inside Потребитель - РУ also becomes an underscore.
    /// </summary>
    [DefaultLocalizeValueAttribute("УГО (Двигатель)")]
    УГО_Двигатель_,
    [DefaultLocalizeValueAttribute("УГО (Нагреватель)")]
    УГО_Нагреватель_,
    [DefaultLocalizeValueAttribute("УГО (Потребитель комплексный)")]
    УГО_ПотребительКомплексный_,
    [DefaultLocalizeValueAttribute("УГО (Потребитель - РУ)")]
    УГО_Потребитель_РУ_,
    [DefaultLocalizeValueAttribute("УГО (Розетка)")]
    УГО_Розетка_,
    /// <summary>
    /// Примечание repeats the text of Remark exactly.
    /// </summary>
    [DefaultLocalizeValueAttribute("Примечание")]
    Примечание,
    [DefaultLocalizeValueAttribute("Подключение через розетку")]
    ПодключениеЧерезРозетку,
    [DefaultLocalizeValueAttribute("Привязка к БД (Розетка)")]
    ПривязкаКБД_Розетка_,
    // Конец WelterenDocumentEditor.DockPanel

    // Начало WelterenCommon -> WelterenExportingStructures -> PlanStructureHeader.cs
    [DefaultLocalizeValueAttribute("Слой из настроек")]
    СлойИзНастроек,
    /// <summary>
    /// The four layer options are declared in the order СлойИзНастроек, СлойИзОбъекта,
    /// СлойИзОбъекта__Выноски_, НеМенять, and take values 401 to 404. Code that relies on their
    /// numbers depends on this order.
    /// </summary>
    [DefaultLocalizeValueAttribute("Слой из объекта")]
    СлойИзОбъекта,
    /// <summary>
    /// The guillemets around _Выноски in the text become underscores in the name. The text quotes
    /// the suffix with those guillemets, and the description further down spells the same suffix
    /// the same way.
    /// </summary>
    [DefaultLocalizeValueAttribute("Слой из объекта + «_Выноски»")]
    СлойИзОбъекта__Выноски_,
    [DefaultLocalizeValueAttribute("Не менять")]
    НеМенять,
    // Конец WelterenCommon -> WelterenExportingStructures -> PlanStructureHeader.cs

    // Начало WelterenDrawing -> OptionsEditor Forms
    [DefaultLocalizeValueAttribute("Лицензия не активирована")]
    ЛицензияНеАктивирована,
    /// <summary>
    /// {0} is the product name. \n starts the explanation on a new line.
    /// </summary>
    [DefaultLocalizeValueAttribute("Для {0} не найдена активная лицензия.\nВы можете продолжить работу в режиме ограниченной функциональности или активировать лицензию и получить полный доступ ко всем возможностям продукта.")]
    Для_0_НеНайденаАктивнаяЛицензия_,
    /// <summary>
    /// АктивироватьЛицензию and ПродолжитьСОграничениями name the two courses of action that the
    /// text of Для_0_НеНайденаАктивнаяЛицензия_ describes.
    /// </summary>
    [DefaultLocalizeValueAttribute("Активировать лицензию")]
    АктивироватьЛицензию,
    [DefaultLocalizeValueAttribute("Продолжить с ограничениями")]
    ПродолжитьСОграничениями,
    /// <summary>
    /// Lines are separated by \r\n. Each line describes one of the four layer rules above, in the
    /// order НеМенять, СлойИзНастроек, СлойИзОбъекта, СлойИзОбъекта__Выноски_. If an option's text
    /// changes, this description must be kept in step.
    /// </summary>
    [DefaultLocalizeValueAttribute("Не менять — слой выноски не изменяется при обновлении модели. Все изменения, внесенные пользователем вручную, сохраняются.\r\nСлой из настроек — слой назначается автоматически согласно общим настройкам проекта, установленным для выносок.\r\nСлой из объекта — выноска берет название слоя объекта, к которому она привязана.\r\nСлой из объекта + «_Выноски» — комбинированный режим, выноска берет название слоя объекта и добавляет к нему постфикс «_Выноски».")]
    ОписаниеСтратегийУстновкиСлояВыносок,
    /// <summary>
    /// ПравилоНазначенияСлояВыносоки titles the rule that ОписаниеСтратегийУстновкиСлояВыносок
    /// explains and that the four layer options make up.
    /// </summary>
    [DefaultLocalizeValueAttribute("Правило назначения слоя выноски")]
    ПравилоНазначенияСлояВыносоки,
    // Конец WelterenDrawing -> OptionsEditor Forms
    // Начало панели дистрибутивов

    [DefaultLocalizeValueAttribute("Невозможно вставить в указанный диапазон. Перепроверьте диапазон.")]
    ОшибкаДиапазона,
    /// <summary>
    /// ОшибкаВставки holds a short title, while ОшибкаДиапазона and ОшибкаВставкиМодуля_0_ hold the
    /// full sentences. The latter takes one argument, placed directly before the final period.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ошибка вставки")]
    ОшибкаВставки,
    [DefaultLocalizeValueAttribute("Невозможно вставить модуль в указанный слот {0}.")]
    ОшибкаВставкиМодуля_0_,

    /// <summary>
    /// ДиапазонЗанят holds a question and ПодтверждениеЗамены a short title for it.
    /// </summary>
    [DefaultLocalizeValueAttribute("В диапазоне уже есть элементы. Заменить существующие?")]
    ДиапазонЗанят,
    [DefaultLocalizeValueAttribute("Подтверждение замены")]
    ПодтверждениеЗамены,

    /// <summary>
    /// ОчиститьПанель holds the short label and ПодтверждениеОчистки the question that goes with
    /// it.
    /// </summary>
    [DefaultLocalizeValueAttribute("Очистить панель")]
    ОчиститьПанель,
    [DefaultLocalizeValueAttribute("Вы действительно хотите удалить все модули?")]
    ПодтверждениеОчистки,

    /// <summary>
    /// The text takes one argument, the upper bound. Formatting with 24 ends in Доступно 1–24. The
    /// bound uses an en dash, while the example 3-6 inside the same text uses an ASCII hyphen.
    /// </summary>
    [DefaultLocalizeValueAttribute("Введите диапазон слотов для установки (например: 3-6). Доступно 1–{0}.")]
    ВведитеДиапазонСлотов_0_,
    [DefaultLocalizeValueAttribute("Установка модуля в диапазон")]
    УстановкаВДиапазон,
    /// <summary>
    /// ДиапазонПоУмолчанию holds 1-1 with an ASCII hyphen, written the same way as the 3-6 example
    /// in ВведитеДиапазонСлотов_0_. Its text contains no letters to translate.
    /// </summary>
    [DefaultLocalizeValueAttribute("1-1")]
    ДиапазонПоУмолчанию,
    /// <summary>
    /// НаименованиеСборки holds Наименование сборки, while ИмяСборки in the sorted block holds Имя
    /// сборки.
    /// </summary>
    [DefaultLocalizeValueAttribute("Наименование сборки")]
    НаименованиеСборки,

    // Конец панели дистрибутивов
    // Начало LegendEditor

    [DefaultLocalizeValueAttribute("Габариты (ШxВxГ)")]
    Габариты_ШxВxГ_,

    // Конец LegendEditor
    // Начало WelterenDocStructures

    [DefaultLocalizeValueAttribute("Наличие каналов в трассах")]
    НаличиеКаналовВТрассах,
    /// <summary>
    /// НаличиеКаналовВТрассах, ПроверкаНаличияКаналовВТрассах and УТрассыОтсутствуетКанал have
    /// English-named counterparts, the three CHECK_SCS_TRACE_CANAL* members in the sorted block,
    /// which hold different English texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Проверка наличия каналов в трассах")]
    ПроверкаНаличияКаналовВТрассах,
    [DefaultLocalizeValueAttribute("У трассы отсутствует канал")]
    УТрассыОтсутствуетКанал,

    // Конец WelterenDocStructures

    // Начало WelterenPanelDistributors

    [DefaultLocalizeValueAttribute("Обработка команды")]
    ОбработкаКоманды,

    /// <summary>
    /// Закрыть repeats the text of Close, whose value is 96.
    /// </summary>
    [DefaultLocalizeValueAttribute("Закрыть")]
    Закрыть,
    // Конец WelterenPanelDistributors
    // Начало WelterenSpecification -> CrossSchemaForm

    [DefaultLocalizeValueAttribute("Описание в спецификации/Описание/Наименование (Тип)")]
    DbSpecDescription_DbDescription_DbName,
    /// <summary>
    /// The slashes in the texts become underscores in the names, so
    /// DbSpecDescription_DbDescription_DbName lists three sources in the same order as its text.
    /// DbSpecDescriptionOrDbName in the sorted block is a separate member with an English text.
    /// </summary>
    [DefaultLocalizeValueAttribute("Описание в спецификации или короткое имя")]
    DbSpecDescription_DbName,

    // Конец WelterenSpecification -> CrossSchemaForm

    [DefaultLocalizeValueAttribute("Ширина/длина, мм")]
    Width_LengthInMm,
    /// <summary>
    /// The slash in Глубина/ширина becomes an underscore in Depth_WidthInMm, in the same way as
    /// Width_LengthInMm just above.
    /// </summary>
    [DefaultLocalizeValueAttribute("Глубина/ширина, мм")]
    Depth_WidthInMm,
    /// <summary>
    /// ObjectType and the Cyrillic ТипОбъекта share the text Тип объекта.
    /// </summary>
    [DefaultLocalizeValueAttribute("Тип объекта")]
    ObjectType,
    /// <summary>
    /// From here through текст, members are listed in ordinal code-point order of their names:
    /// uppercase Latin before lowercase, digits and the underscore by their codes, Cyrillic after
    /// Latin, uppercase Cyrillic before lowercase. A new member can keep that order, but any
    /// insertion raises the value of each member after it, because numbering is implicit. Most
    /// texts here are the identifier's words with spaces added.
    /// </summary>
    [DefaultLocalizeValueAttribute("Acad note line arrow type arrow")]
    ACAD_NOTE_LINE_ARROW_TYPE_ARROW,
    /// <summary>
    /// The seven ACAD_NOTE_LINE_ARROW_TYPE_* members are consecutive because of the name order, and
    /// their English texts follow the suffix of each name. The Russian-texted SimpleLine through
    /// LevelLine are a separate set.
    /// </summary>
    [DefaultLocalizeValueAttribute("Acad note line arrow type closelarrow")]
    ACAD_NOTE_LINE_ARROW_TYPE_CLOSELARROW,
    [DefaultLocalizeValueAttribute("Acad note line arrow type half arrow")]
    ACAD_NOTE_LINE_ARROW_TYPE_HALF_ARROW,
    [DefaultLocalizeValueAttribute("Acad note line arrow type level")]
    ACAD_NOTE_LINE_ARROW_TYPE_LEVEL,
    [DefaultLocalizeValueAttribute("Acad note line arrow type notch")]
    ACAD_NOTE_LINE_ARROW_TYPE_NOTCH,
    [DefaultLocalizeValueAttribute("Acad note line arrow type point")]
    ACAD_NOTE_LINE_ARROW_TYPE_POINT,
    [DefaultLocalizeValueAttribute("Acad note line arrow type simple")]
    ACAD_NOTE_LINE_ARROW_TYPE_SIMPLE,
    /// <summary>
    /// ADDITIONAL and Additional differ only in case and carry the same text Additional.
    /// Aditional_Information and AdditionalInformation hold different spellings and are further
    /// members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Additional")]
    ADDITIONAL,
    [DefaultLocalizeValueAttribute("Amount")]
    AMOUNT,
    [DefaultLocalizeValueAttribute("Article number")]
    ARTICLE_NUMBER,
    [DefaultLocalizeValueAttribute("Absent")]
    Absent,
    [DefaultLocalizeValueAttribute("Ac exception err msg head txt")]
    AcException_ErrMsgHeadTxt,
    [DefaultLocalizeValueAttribute("Acad object do marking")]
    AcadObject_DoMarking,
    [DefaultLocalizeValueAttribute("Acad object label")]
    AcadObject_Label,
    [DefaultLocalizeValueAttribute("Acad refuse")]
    AcadRefuse,
    [DefaultLocalizeValueAttribute("Acad stored object count")]
    AcadStoredObject_Count,
    [DefaultLocalizeValueAttribute("Acad DB device")]
    Acad_DBDevice,
    [DefaultLocalizeValueAttribute("Acad label")]
    Acad_Label,
    [DefaultLocalizeValueAttribute("Add item")]
    AddItem,
    [DefaultLocalizeValueAttribute("Additional")]
    Additional,
    [DefaultLocalizeValueAttribute("Additional data category")]
    AdditionalDataCategory,
    [DefaultLocalizeValueAttribute("Additionally category")]
    AdditionallyCategory,
    [DefaultLocalizeValueAttribute("Aditional information")]
    Aditional_Information,
    [DefaultLocalizeValueAttribute("Appearance")]
    Appearance,
    [DefaultLocalizeValueAttribute("Appearance category")]
    AppearanceCategory,
    [DefaultLocalizeValueAttribute("Appearance label text")]
    AppearanceLabelText,
    [DefaultLocalizeValueAttribute("Applied documents list")]
    AppliedDocuments_List,
    [DefaultLocalizeValueAttribute("Appointment")]
    Appointment,
    [DefaultLocalizeValueAttribute("Area analysis error")]
    AreaAnalysis_Error,
    [DefaultLocalizeValueAttribute("Article")]
    Article,
    [DefaultLocalizeValueAttribute("Attributes")]
    Attributes,
    [DefaultLocalizeValueAttribute("Author pos")]
    AuthorPos,
    [DefaultLocalizeValueAttribute("Auto numbering")]
    AutoNumbering,
    [DefaultLocalizeValueAttribute("Autodesk revit из трубопровода")]
    Autodesk_Revit_Из_трубопровода,
    [DefaultLocalizeValueAttribute("Autodesk revit файл")]
    Autodesk_Revit_Файл,
    [DefaultLocalizeValueAttribute("Automat type")]
    AutomatType,
    [DefaultLocalizeValueAttribute("Automatic switch")]
    AutomaticSwitch,
    /// <summary>
    /// BASE_PROPERTY_CATEGORY_GENERAL and BASE_PROPERTY_CATEGORY_PLACEMENT are adjacent through the
    /// name order and share only the start of their texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Base property category general")]
    BASE_PROPERTY_CATEGORY_GENERAL,
    [DefaultLocalizeValueAttribute("Base property category placement")]
    BASE_PROPERTY_CATEGORY_PLACEMENT,
    [DefaultLocalizeValueAttribute("Button update")]
    BUTTON_UPDATE,
    [DefaultLocalizeValueAttribute("Basic")]
    Basic,
    [DefaultLocalizeValueAttribute("Basic information S")]
    BasicInformationS,
    [DefaultLocalizeValueAttribute("Bim object height MM")]
    BimObjectHeightMM,
    [DefaultLocalizeValueAttribute("Bim object indentation from bottom mm")]
    BimObjectIndentationFromBottomMm,
    [DefaultLocalizeValueAttribute("Block")]
    Block,
    [DefaultLocalizeValueAttribute("Body")]
    Body,
    [DefaultLocalizeValueAttribute("Bounding")]
    Bounding,
    [DefaultLocalizeValueAttribute("Btn ok")]
    BtnOk,
    [DefaultLocalizeValueAttribute("Btn save")]
    BtnSave,
    [DefaultLocalizeValueAttribute("Building type")]
    BuildingType,
    [DefaultLocalizeValueAttribute("Building type t")]
    BuildingType_t,
    [DefaultLocalizeValueAttribute("Cables category")]
    CABLES_CATEGORY,
    /// <summary>
    /// The CAD_NOTE_INSERT_TYPE_* texts keep some short tokens in capitals, DBL and UP, and
    /// lowercase the longer ones.
    /// </summary>
    [DefaultLocalizeValueAttribute("CAD note insert type DBL")]
    CAD_NOTE_INSERT_TYPE_DBL,
    [DefaultLocalizeValueAttribute("CAD note insert type full")]
    CAD_NOTE_INSERT_TYPE_FULL,
    [DefaultLocalizeValueAttribute("CAD note insert type incline")]
    CAD_NOTE_INSERT_TYPE_INCLINE,
    [DefaultLocalizeValueAttribute("CAD note insert type inline text")]
    CAD_NOTE_INSERT_TYPE_INLINE_TEXT,
    [DefaultLocalizeValueAttribute("CAD note insert type mlist")]
    CAD_NOTE_INSERT_TYPE_MLIST,
    [DefaultLocalizeValueAttribute("CAD note insert type UP line")]
    CAD_NOTE_INSERT_TYPE_UP_LINE,
    /// <summary>
    /// CATALOG and _Catalog both carry the English text Catalog, while Catalog and the Cyrillic
    /// Каталог carry Каталог. Catalogue, CatalogTip and CatalogCode are separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Catalog")]
    CATALOG,
    [DefaultLocalizeValueAttribute("Category additional")]
    CATEGORY_ADDITIONAL,
    /// <summary>
    /// CATEGORY_COMMON, CategoryCommon and Category_Common all carry Category common, which makes
    /// three members for one text. CommonCategoryName and COMMON_CATEGORY hold different phrases.
    /// </summary>
    [DefaultLocalizeValueAttribute("Category common")]
    CATEGORY_COMMON,
    [DefaultLocalizeValueAttribute("Category parameters")]
    CATEGORY_PARAMETERS,
    [DefaultLocalizeValueAttribute("Change trace orientation command label")]
    CHANGE_TRACE_ORIENTATION_COMMAND_LABEL,
    [DefaultLocalizeValueAttribute("Characteristic category")]
    CHARACTERISTIC_CATEGORY,
    /// <summary>
    /// CHECK_SCS_TRACE_CANAL, CHECK_SCS_TRACE_CANAL_ERROR_TEXT and CHECK_SCS_TRACE_CANAL_NAME are
    /// ordered by name and sit together. The Russian check texts on the same subject are separate
    /// members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Check SCS trace canal")]
    CHECK_SCS_TRACE_CANAL,
    [DefaultLocalizeValueAttribute("Check SCS trace canal error text")]
    CHECK_SCS_TRACE_CANAL_ERROR_TEXT,
    [DefaultLocalizeValueAttribute("Check SCS trace canal name")]
    CHECK_SCS_TRACE_CANAL_NAME,
    [DefaultLocalizeValueAttribute("CMD E 180")]
    CMD_E180,
    [DefaultLocalizeValueAttribute("CMD rotate")]
    CMD_ROTATE,
    [DefaultLocalizeValueAttribute("CMD WV 270")]
    CMD_WV270,
    [DefaultLocalizeValueAttribute("CMD WV 90")]
    CMD_WV90,
    [DefaultLocalizeValueAttribute("Command plan pick TO point")]
    COMMAND_PLAN_PICK_TO_POINT,
    [DefaultLocalizeValueAttribute("Comment text")]
    COMMENT_TEXT,
    /// <summary>
    /// COMMON and Common differ only in case and share the text Common. Commons near the end holds
    /// the plural and is another member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Common")]
    COMMON,
    [DefaultLocalizeValueAttribute("Common category")]
    COMMON_CATEGORY,
    [DefaultLocalizeValueAttribute("Connection status")]
    CONNECTION_STATUS,
    [DefaultLocalizeValueAttribute("C default")]
    C_DEFAULT,
    [DefaultLocalizeValueAttribute("C network ID")]
    C_NETWORK_ID,
    [DefaultLocalizeValueAttribute("Cable category")]
    CableCategory,
    [DefaultLocalizeValueAttribute("Cable fatal checks")]
    CableFatalChecks,
    [DefaultLocalizeValueAttribute("Cable inbase")]
    CableInbase,
    [DefaultLocalizeValueAttribute("Cad context menu quad attribute")]
    CadContextMenu_Quad_Attribute,
    [DefaultLocalizeValueAttribute("Cae")]
    Cae,
    [DefaultLocalizeValueAttribute("Calc")]
    Calc,
    [DefaultLocalizeValueAttribute("Calc result frac")]
    CalcResultFrac,
    [DefaultLocalizeValueAttribute("Calculation")]
    Calculation,
    [DefaultLocalizeValueAttribute("Canal name")]
    CanalName,
    [DefaultLocalizeValueAttribute("Caption")]
    Caption,
    [DefaultLocalizeValueAttribute("Caption error")]
    Caption_Error,
    [DefaultLocalizeValueAttribute("Card index title")]
    CardIndexTitle,
    [DefaultLocalizeValueAttribute("Case close")]
    CaseClose,
    [DefaultLocalizeValueAttribute("Case name")]
    CaseName,
    [DefaultLocalizeValueAttribute("Case select")]
    CaseSelect,
    [DefaultLocalizeValueAttribute("Cat 3 D")]
    Cat3D,
    [DefaultLocalizeValueAttribute("Cat extension")]
    CatExtension,
    [DefaultLocalizeValueAttribute("Cat main")]
    CatMain,
    [DefaultLocalizeValueAttribute("Catalog tip")]
    CatalogTip,
    [DefaultLocalizeValueAttribute("Catalogue")]
    Catalogue,
    [DefaultLocalizeValueAttribute("Category 1")]
    Category1,
    [DefaultLocalizeValueAttribute("Category 3")]
    Category3,
    [DefaultLocalizeValueAttribute("Category advanced")]
    CategoryAdvanced,
    [DefaultLocalizeValueAttribute("Category behavior")]
    CategoryBehavior,
    [DefaultLocalizeValueAttribute("Category calc")]
    CategoryCalc,
    [DefaultLocalizeValueAttribute("Category classifier")]
    CategoryClassifier,
    [DefaultLocalizeValueAttribute("Category comment")]
    CategoryComment,
    [DefaultLocalizeValueAttribute("Category common")]
    CategoryCommon,
    [DefaultLocalizeValueAttribute("Category common attributes")]
    CategoryCommonAttributes,
    [DefaultLocalizeValueAttribute("Category data base")]
    CategoryDataBase,
    [DefaultLocalizeValueAttribute("Category db")]
    CategoryDb,
    [DefaultLocalizeValueAttribute("Category device")]
    CategoryDevice,
    [DefaultLocalizeValueAttribute("Category gabarites")]
    CategoryGabarites,
    [DefaultLocalizeValueAttribute("Category geometry")]
    CategoryGeometry,
    [DefaultLocalizeValueAttribute("Category identification")]
    CategoryIdentification,
    [DefaultLocalizeValueAttribute("Category main")]
    CategoryMain,
    [DefaultLocalizeValueAttribute("Category misc")]
    CategoryMisc,
    [DefaultLocalizeValueAttribute("Category name")]
    CategoryName,
    [DefaultLocalizeValueAttribute("Category options")]
    CategoryOptions,
    [DefaultLocalizeValueAttribute("Category physique")]
    CategoryPhysique,
    [DefaultLocalizeValueAttribute("Category report")]
    CategoryReport,
    [DefaultLocalizeValueAttribute("Category template")]
    CategoryTemplate,
    [DefaultLocalizeValueAttribute("Category text")]
    CategoryText,
    [DefaultLocalizeValueAttribute("Category type")]
    CategoryType,
    [DefaultLocalizeValueAttribute("Category ugo")]
    CategoryUgo,
    [DefaultLocalizeValueAttribute("Category wire control")]
    CategoryWireControl,
    [DefaultLocalizeValueAttribute("Category actions")]
    Category_Actions,
    [DefaultLocalizeValueAttribute("Category catalog")]
    Category_Catalog,
    [DefaultLocalizeValueAttribute("Category classificator")]
    Category_Classificator,
    [DefaultLocalizeValueAttribute("Category common")]
    Category_Common,
    [DefaultLocalizeValueAttribute("Category dimension")]
    Category_Dimension,
    [DefaultLocalizeValueAttribute("Category dimensions")]
    Category_Dimensions,
    [DefaultLocalizeValueAttribute("Category key params")]
    Category_KeyParams,
    [DefaultLocalizeValueAttribute("Cclqb")]
    Cclqb,
    [DefaultLocalizeValueAttribute("Check status column")]
    CheckStatusColumn,
    [DefaultLocalizeValueAttribute("Choose")]
    Choose,
    [DefaultLocalizeValueAttribute("Class parameters")]
    ClassParameters,
    [DefaultLocalizeValueAttribute("Classif cat classification")]
    ClassifCat_Classification,
    [DefaultLocalizeValueAttribute("Classif cat common")]
    ClassifCat_Common,
    [DefaultLocalizeValueAttribute("Classif cat electricity")]
    ClassifCat_Electricity,
    [DefaultLocalizeValueAttribute("Classif cat specification")]
    ClassifCat_Specification,
    [DefaultLocalizeValueAttribute("Classification")]
    Classification,
    [DefaultLocalizeValueAttribute("Classification code cap")]
    ClassificationCodeCap,
    [DefaultLocalizeValueAttribute("Classification properties")]
    ClassificationProperties,
    [DefaultLocalizeValueAttribute("Classificator")]
    Classificator,
    [DefaultLocalizeValueAttribute("Classificator category")]
    ClassificatorCategory,
    [DefaultLocalizeValueAttribute("Classificator code")]
    ClassificatorCode,
    [DefaultLocalizeValueAttribute("Classifier code")]
    ClassifierCode,
    [DefaultLocalizeValueAttribute("Classifiers")]
    Classifiers,
    [DefaultLocalizeValueAttribute("Cloneable filter name")]
    CloneableFilterName,
    [DefaultLocalizeValueAttribute("Cnv db data title")]
    CnvDbDataTitle,
    /// <summary>
    /// CodeEtm differs from CodeETM only in the case of two letters, yet they are distinct members.
    /// CodeETM holds Код ЭТМ and CodeEtm holds Code etm.
    /// </summary>
    [DefaultLocalizeValueAttribute("Code etm")]
    CodeEtm,
    [DefaultLocalizeValueAttribute("Column E name")]
    ColumnEName,
    [DefaultLocalizeValueAttribute("Column marking title")]
    ColumnMarkingTitle,
    [DefaultLocalizeValueAttribute("Commands")]
    Commands,
    [DefaultLocalizeValueAttribute("Comment")]
    Comment,
    [DefaultLocalizeValueAttribute("Comments")]
    Comments,
    [DefaultLocalizeValueAttribute("Commmands set cat")]
    CommmandsSetCat,
    [DefaultLocalizeValueAttribute("Common")]
    Common,
    [DefaultLocalizeValueAttribute("Common category name")]
    CommonCategoryName,
    [DefaultLocalizeValueAttribute("Common message")]
    CommonMessage,
    [DefaultLocalizeValueAttribute("Common name")]
    CommonName,
    [DefaultLocalizeValueAttribute("Common code from database")]
    Common_CodeFromDatabase,
    [DefaultLocalizeValueAttribute("Common data base")]
    Common_DataBase,
    [DefaultLocalizeValueAttribute("Common database")]
    Common_Database,
    [DefaultLocalizeValueAttribute("Common description")]
    Common_Description,
    [DefaultLocalizeValueAttribute("Common do marking")]
    Common_DoMarking,
    [DefaultLocalizeValueAttribute("Common general")]
    Common_General,
    [DefaultLocalizeValueAttribute("Common MISC")]
    Common_MISC,
    [DefaultLocalizeValueAttribute("Common marking")]
    Common_Marking,
    [DefaultLocalizeValueAttribute("Common relatives")]
    Common_Relatives,
    [DefaultLocalizeValueAttribute("Common technical")]
    Common_Technical,
    [DefaultLocalizeValueAttribute("Commutation wire channel")]
    CommutationWireChannel,
    [DefaultLocalizeValueAttribute("Component")]
    Component,
    [DefaultLocalizeValueAttribute("Composite graphic")]
    CompositeGraphic,
    [DefaultLocalizeValueAttribute("Connection")]
    Connection,
    [DefaultLocalizeValueAttribute("Context menu")]
    ContextMenu,
    [DefaultLocalizeValueAttribute("Control")]
    Control,
    [DefaultLocalizeValueAttribute("Copy fider context menu")]
    CopyFiderContextMenu,
    [DefaultLocalizeValueAttribute("Count")]
    Count,
    [DefaultLocalizeValueAttribute("Count add")]
    CountAdd,
    [DefaultLocalizeValueAttribute("Count in spec")]
    CountInSpec,
    [DefaultLocalizeValueAttribute("Count type count")]
    CountTypeCount,
    [DefaultLocalizeValueAttribute("Cs category general")]
    CsCategoryGeneral,
    [DefaultLocalizeValueAttribute("Cs category misc")]
    CsCategoryMisc,
    [DefaultLocalizeValueAttribute("Cs category readonly")]
    CsCategoryReadonly,
    [DefaultLocalizeValueAttribute("Cs comment")]
    CsComment,
    [DefaultLocalizeValueAttribute("Cw db")]
    CwDb,
    [DefaultLocalizeValueAttribute("Cw delete")]
    CwDelete,
    [DefaultLocalizeValueAttribute("Cw is spec")]
    CwIsSpec,
    [DefaultLocalizeValueAttribute("Cw property category db")]
    CwPropertyCategory_Db,
    [DefaultLocalizeValueAttribute("Cw property category general")]
    CwPropertyCategory_General,
    [DefaultLocalizeValueAttribute("Cw property category specification")]
    CwPropertyCategory_Specification,
    /// <summary>
    /// DATA_BASE and DataBase carry the same text Data base, while Database and Common_Database
    /// hold Database as one word.
    /// </summary>
    [DefaultLocalizeValueAttribute("Data base")]
    DATA_BASE,
    /// <summary>
    /// DBName and DbName differ only in the case of one letter, and their texts, DB name and Db
    /// name, differ in the same way. They are two members with different values.
    /// </summary>
    [DefaultLocalizeValueAttribute("DB name")]
    DBName,
    [DefaultLocalizeValueAttribute("DB value")]
    DBValue,
    /// <summary>
    /// DB_OBJECT holds DB object, and DbObject holds Db object.
    /// </summary>
    [DefaultLocalizeValueAttribute("DB object")]
    DB_OBJECT,
    /// <summary>
    /// DESCRIPTION and _Description carry the English Description, while Description holds the
    /// Russian Описание. All three are separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Description")]
    DESCRIPTION,
    /// <summary>
    /// DEVICE and Device share the text Device, and DeviceStr, DeviceId and DeviceMass extend it.
    /// </summary>
    [DefaultLocalizeValueAttribute("Device")]
    DEVICE,
    [DefaultLocalizeValueAttribute("Document number")]
    DOCUMENT_NUMBER,
    [DefaultLocalizeValueAttribute("Data")]
    Data,
    [DefaultLocalizeValueAttribute("Data base")]
    DataBase,
    [DefaultLocalizeValueAttribute("Data base ref label")]
    DataBaseRefLabel,
    [DefaultLocalizeValueAttribute("Data base sql catalog")]
    DataBase_SqlCatalog,
    [DefaultLocalizeValueAttribute("Data base sql edit multiple")]
    DataBase_SqlEditMultiple,
    [DefaultLocalizeValueAttribute("Data base sql hide empty tables")]
    DataBase_SqlHideEmptyTables,
    [DefaultLocalizeValueAttribute("Data object")]
    DataObject,
    [DefaultLocalizeValueAttribute("Database")]
    Database,
    [DefaultLocalizeValueAttribute("Database 18")]
    Database18,
    [DefaultLocalizeValueAttribute("Database 19")]
    Database19,
    [DefaultLocalizeValueAttribute("Db")]
    Db,
    [DefaultLocalizeValueAttribute("Db code")]
    DbCode,
    [DefaultLocalizeValueAttribute("Db depth")]
    DbDepth,
    [DefaultLocalizeValueAttribute("Db description")]
    DbDescription,
    [DefaultLocalizeValueAttribute("Db device info id")]
    DbDeviceInfoId,
    [DefaultLocalizeValueAttribute("Db document")]
    DbDocument,
    [DefaultLocalizeValueAttribute("Db ETM code")]
    DbETMCode,
    [DefaultLocalizeValueAttribute("Db graphic description")]
    DbGraphicDescription,
    [DefaultLocalizeValueAttribute("Db graphic number of faces")]
    DbGraphicNumberOfFaces,
    [DefaultLocalizeValueAttribute("Db graphic number of vertices")]
    DbGraphicNumberOfVertices,
    [DefaultLocalizeValueAttribute("Db graphic ref")]
    DbGraphicRef,
    [DefaultLocalizeValueAttribute("Db id")]
    DbId,
    [DefaultLocalizeValueAttribute("Db id info")]
    DbIdInfo,
    [DefaultLocalizeValueAttribute("Db id plc")]
    DbIdPlc,
    [DefaultLocalizeValueAttribute("Db image")]
    DbImage,
    [DefaultLocalizeValueAttribute("Db invoice")]
    DbInvoice,
    [DefaultLocalizeValueAttribute("Db manufacturer")]
    DbManufacturer,
    [DefaultLocalizeValueAttribute("Db mass")]
    DbMass,
    [DefaultLocalizeValueAttribute("Db material category")]
    DbMaterialCategory,
    [DefaultLocalizeValueAttribute("Db model")]
    DbModel,
    [DefaultLocalizeValueAttribute("Db name")]
    DbName,
    [DefaultLocalizeValueAttribute("Db naming")]
    DbNaming,
    [DefaultLocalizeValueAttribute("Db object")]
    DbObject,
    [DefaultLocalizeValueAttribute("Db object spec field")]
    DbObjectSpecField,
    [DefaultLocalizeValueAttribute("Db part")]
    DbPart,
    [DefaultLocalizeValueAttribute("Db pos name")]
    DbPosName,
    [DefaultLocalizeValueAttribute("Db ref")]
    DbRef,
    [DefaultLocalizeValueAttribute("Db section description")]
    DbSectionDescription,
    [DefaultLocalizeValueAttribute("Db series")]
    DbSeries,
    [DefaultLocalizeValueAttribute("Db size D")]
    DbSizeD,
    [DefaultLocalizeValueAttribute("Db size H")]
    DbSizeH,
    [DefaultLocalizeValueAttribute("Db size W")]
    DbSizeW,
    [DefaultLocalizeValueAttribute("Db socket id")]
    DbSocketId,
    [DefaultLocalizeValueAttribute("Db spec description")]
    DbSpecDescription,
    /// <summary>
    /// DbSpecDescriptionOrDbName holds an English phrase, while DbSpecDescription_DbName in the
    /// cross-schema section holds a Russian one.
    /// </summary>
    [DefaultLocalizeValueAttribute("Db spec description or db name")]
    DbSpecDescriptionOrDbName,
    [DefaultLocalizeValueAttribute("Db type")]
    DbType,
    [DefaultLocalizeValueAttribute("Db user category")]
    DbUserCategory,
    [DefaultLocalizeValueAttribute("Db width")]
    DbWidth,
    [DefaultLocalizeValueAttribute("Dbm 3 D ref")]
    Dbm3DRef,
    [DefaultLocalizeValueAttribute("Decision")]
    Decision,
    [DefaultLocalizeValueAttribute("Default button close")]
    DefaultButtonClose,
    [DefaultLocalizeValueAttribute("Delete")]
    Delete,
    [DefaultLocalizeValueAttribute("Delete selected object")]
    DeleteSelectedObject,
    [DefaultLocalizeValueAttribute("Delete title")]
    DeleteTitle,
    [DefaultLocalizeValueAttribute("Departmentnal description cap")]
    DepartmentnalDescriptionCap,
    [DefaultLocalizeValueAttribute("Depth")]
    Depth,
    [DefaultLocalizeValueAttribute("Depth cap")]
    DepthCap,
    [DefaultLocalizeValueAttribute("Depth or length")]
    DepthOrLength,
    [DefaultLocalizeValueAttribute("Desc url")]
    DescUrl,
    [DefaultLocalizeValueAttribute("Descr 2")]
    Descr2,
    [DefaultLocalizeValueAttribute("Description canal")]
    DescriptionCanal,
    [DefaultLocalizeValueAttribute("Description tm")]
    DescriptionTm,
    [DefaultLocalizeValueAttribute("Design")]
    Design,
    [DefaultLocalizeValueAttribute("Designation property")]
    DesignationProperty,
    [DefaultLocalizeValueAttribute("Device")]
    Device,
    [DefaultLocalizeValueAttribute("Device id")]
    DeviceId,
    [DefaultLocalizeValueAttribute("Device mass")]
    DeviceMass,
    [DefaultLocalizeValueAttribute("Device property el complex consumer scheme ugo name")]
    DeviceProperty_ElComplexConsumerSchemeUgoName,
    [DefaultLocalizeValueAttribute("Device property el dd consumer scheme ugo name")]
    DeviceProperty_ElDdConsumerSchemeUgoName,
    [DefaultLocalizeValueAttribute("Device property el engine scheme ugo name")]
    DeviceProperty_ElEngineSchemeUgoName,
    [DefaultLocalizeValueAttribute("Device property el heater scheme ugo name")]
    DeviceProperty_ElHeaterSchemeUgoName,
    [DefaultLocalizeValueAttribute("Device property el socket scheme ugo name")]
    DeviceProperty_ElSocketSchemeUgoName,
    [DefaultLocalizeValueAttribute("Device str")]
    DeviceStr,
    [DefaultLocalizeValueAttribute("Diameter C")]
    DiameterC,
    [DefaultLocalizeValueAttribute("Dimension")]
    Dimension,
    [DefaultLocalizeValueAttribute("Dimensions cat")]
    DimensionsCat,
    [DefaultLocalizeValueAttribute("Dimensions category")]
    DimensionsCategory,
    [DefaultLocalizeValueAttribute("Dimensions properties")]
    DimensionsProperties,
    [DefaultLocalizeValueAttribute("Dimensions S")]
    DimensionsS,
    [DefaultLocalizeValueAttribute("Disp firm")]
    DispFirm,
    /// <summary>
    /// The name does not mark it, but the text ends in {0}, so formatting needs one argument. With
    /// 50 the result is Distance between tubes 50.
    /// </summary>
    [DefaultLocalizeValueAttribute("Distance between tubes {0}")]
    DistanceBetweenTubes,
    [DefaultLocalizeValueAttribute("Do marking")]
    DoMarking,
    [DefaultLocalizeValueAttribute("Document")]
    Document,
    [DefaultLocalizeValueAttribute("Document code")]
    DocumentCode,
    [DefaultLocalizeValueAttribute("Document type")]
    DocumentType,
    [DefaultLocalizeValueAttribute("Down size")]
    DownSize,
    [DefaultLocalizeValueAttribute("Draw position")]
    DrawPosition,
    [DefaultLocalizeValueAttribute("Drawing")]
    Drawing,
    [DefaultLocalizeValueAttribute("Ds tm set fid")]
    Ds_tm_set_fid,
    [DefaultLocalizeValueAttribute("Dto size")]
    DtoSize,
    /// <summary>
    /// DwgФайл starts with Latin letters and ends with Cyrillic ones, so it sorts among the D
    /// names. Ifc_Файл further on mixes scripts in the same way.
    /// </summary>
    [DefaultLocalizeValueAttribute("Dwg файл")]
    DwgФайл,
    [DefaultLocalizeValueAttribute("Edit window title")]
    EDIT_WINDOW_TITLE,
    [DefaultLocalizeValueAttribute("Edizm")]
    EDIZM,
    /// <summary>
    /// ELECTRIC and Electric share the text Electric, and ELECTRO and Electro are separate members:
    /// ELECTRO holds Electro in English and Electro holds Электро.
    /// </summary>
    [DefaultLocalizeValueAttribute("Electric")]
    ELECTRIC,
    [DefaultLocalizeValueAttribute("Electro")]
    ELECTRO,
    [DefaultLocalizeValueAttribute("ES operating")]
    ES_Operating,
    [DefaultLocalizeValueAttribute("ETM")]
    ETM,
    [DefaultLocalizeValueAttribute("ETM code")]
    ETM_Code,
    [DefaultLocalizeValueAttribute("ET power calc")]
    ET_PowerCalc,
    [DefaultLocalizeValueAttribute("ET TCP marks")]
    ET_TCP_Marks,
    /// <summary>
    /// EXECUTION and Execution differ only in case and carry the same text Execution.
    /// </summary>
    [DefaultLocalizeValueAttribute("Execution")]
    EXECUTION,
    [DefaultLocalizeValueAttribute("Edit properties")]
    EditProperties,
    [DefaultLocalizeValueAttribute("El board scheme ugo name")]
    ElBoardSchemeUgoName,
    [DefaultLocalizeValueAttribute("El complex consumer scheme ugo name")]
    ElComplexConsumerSchemeUgoName,
    [DefaultLocalizeValueAttribute("El engine scheme ugo name")]
    ElEngineSchemeUgoName,
    [DefaultLocalizeValueAttribute("El heater scheme ugo name")]
    ElHeaterSchemeUgoName,
    [DefaultLocalizeValueAttribute("El socket scheme ugo name")]
    ElSocketSchemeUgoName,
    [DefaultLocalizeValueAttribute("Electric")]
    Electric,
    [DefaultLocalizeValueAttribute("Electrical")]
    Electrical,
    [DefaultLocalizeValueAttribute("Electrical characteristics")]
    ElectricalCharacteristics,
    [DefaultLocalizeValueAttribute("Electricity common")]
    ElectricityCommon,
    [DefaultLocalizeValueAttribute("Electrotechnical")]
    Electrotechnical,
    [DefaultLocalizeValueAttribute("Element categorii")]
    ElementCategorii,
    [DefaultLocalizeValueAttribute("Element not set")]
    ElementNotSet,
    [DefaultLocalizeValueAttribute("Enter link")]
    EnterLink,
    [DefaultLocalizeValueAttribute("Entire group will be shown with this command")]
    EntireGroupWillBeShownWithThisCommand,
    [DefaultLocalizeValueAttribute("Environment")]
    Environment,
    [DefaultLocalizeValueAttribute("Environment above floor")]
    EnvironmentAboveFloor,
    [DefaultLocalizeValueAttribute("Environment properties")]
    EnvironmentProperties,
    [DefaultLocalizeValueAttribute("Environmental")]
    Environmental,
    [DefaultLocalizeValueAttribute("Error caption")]
    ErrorCaption,
    /// <summary>
    /// EtmCode holds Etm code, ETM_Code holds ETM code and CodeEtm holds Code etm. The three names
    /// use the same words in different arrangements and are separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Etm code")]
    EtmCode,
    [DefaultLocalizeValueAttribute("Etm code prop")]
    EtmCodeProp,
    [DefaultLocalizeValueAttribute("Etm name")]
    EtmName,
    [DefaultLocalizeValueAttribute("Evos demonstration")]
    EvosDemonstration,
    [DefaultLocalizeValueAttribute("Evos demonstration platform")]
    EvosDemonstrationPlatform,
    [DefaultLocalizeValueAttribute("Ex mom development")]
    ExMomDevelopment,
    [DefaultLocalizeValueAttribute("Execution")]
    Execution,
    [DefaultLocalizeValueAttribute("Export document")]
    ExportDocument,
    [DefaultLocalizeValueAttribute("Extentions text")]
    ExtentionsText,
    [DefaultLocalizeValueAttribute("Eyfrq")]
    Eyfrq,
    [DefaultLocalizeValueAttribute("Eyir")]
    Eyir,
    [DefaultLocalizeValueAttribute("Field global ID")]
    FIELD_GLOBAL_ID,
    [DefaultLocalizeValueAttribute("Field layer")]
    FIELD_LAYER,
    [DefaultLocalizeValueAttribute("Field marking")]
    FIELD_MARKING,
    [DefaultLocalizeValueAttribute("Fbknq")]
    Fbknq,
    [DefaultLocalizeValueAttribute("Fider do marking")]
    FiderDoMarking,
    [DefaultLocalizeValueAttribute("Fider label")]
    FiderLabel,
    [DefaultLocalizeValueAttribute("Fiders")]
    Fiders,
    [DefaultLocalizeValueAttribute("Field type")]
    Field_Type,
    [DefaultLocalizeValueAttribute("Fire resistance limit C")]
    FireResistanceLimitC,
    [DefaultLocalizeValueAttribute("Full name")]
    FullName,
    [DefaultLocalizeValueAttribute("Full name C")]
    FullNameC,
    [DefaultLocalizeValueAttribute("General category")]
    GENERAL_CATEGORY,
    [DefaultLocalizeValueAttribute("Generic DB")]
    GENERIC_DB,
    [DefaultLocalizeValueAttribute("Group device")]
    GROUP_DEVICE,
    [DefaultLocalizeValueAttribute("Group flags")]
    GROUP_FLAGS,
    [DefaultLocalizeValueAttribute("Group material")]
    GROUP_MATERIAL,
    [DefaultLocalizeValueAttribute("Gabarit")]
    Gabarit,
    [DefaultLocalizeValueAttribute("Gabarit sm")]
    GabaritSm,
    [DefaultLocalizeValueAttribute("Gd db name")]
    GdDbName,
    [DefaultLocalizeValueAttribute("Gd description")]
    GdDescription,
    /// <summary>
    /// General and general differ only in the case of the first letter and share the text General.
    /// </summary>
    [DefaultLocalizeValueAttribute("General")]
    General,
    [DefaultLocalizeValueAttribute("Geometric data")]
    GeometricData,
    [DefaultLocalizeValueAttribute("Geometry")]
    Geometry,
    [DefaultLocalizeValueAttribute("Geometry parameters")]
    GeometryParameters,
    [DefaultLocalizeValueAttribute("Graphic")]
    Graphic,
    [DefaultLocalizeValueAttribute("Graphic in bytes")]
    GraphicInBytes,
    [DefaultLocalizeValueAttribute("Graphic model")]
    GraphicModel,
    [DefaultLocalizeValueAttribute("Group basic")]
    GroupBasic,
    [DefaultLocalizeValueAttribute("Group form data base")]
    GroupFormDataBase,
    [DefaultLocalizeValueAttribute("Group name")]
    GroupName,
    [DefaultLocalizeValueAttribute("Group of box")]
    GroupOfBox,
    [DefaultLocalizeValueAttribute("Group additional")]
    Group_Additional,
    [DefaultLocalizeValueAttribute("Group base")]
    Group_Base,
    /// <summary>
    /// HEIGHT and HeightGabaritProp near the end both hold Height. Height, early in the enum, holds
    /// the Russian Высота.
    /// </summary>
    [DefaultLocalizeValueAttribute("Height")]
    HEIGHT,
    [DefaultLocalizeValueAttribute("Height C")]
    HeightC,
    [DefaultLocalizeValueAttribute("Height cap")]
    HeightCap,
    [DefaultLocalizeValueAttribute("Height down")]
    HeightDown,
    [DefaultLocalizeValueAttribute("Height type down mode")]
    HeightType_DownMode,
    [DefaultLocalizeValueAttribute("Height type up mode")]
    HeightType_UpMode,
    [DefaultLocalizeValueAttribute("Height up")]
    HeightUp,
    [DefaultLocalizeValueAttribute("Height mm")]
    Height_mm,
    [DefaultLocalizeValueAttribute("House view")]
    HouseView,
    [DefaultLocalizeValueAttribute("Http")]
    Http,
    /// <summary>
    /// The IDS_* members sit together by name order. Double underscores inside names such as
    /// IDS_PAGE_ADDRESS__URL are part of the identifier and must be kept when referring to them.
    /// </summary>
    [DefaultLocalizeValueAttribute("IDS ALL")]
    IDS_ALL,
    [DefaultLocalizeValueAttribute("IDS articul ETM")]
    IDS_ARTICUL_ETM,
    [DefaultLocalizeValueAttribute("IDS articul PDM")]
    IDS_ARTICUL_PDM,
    [DefaultLocalizeValueAttribute("IDS classification")]
    IDS_CLASSIFICATION,
    [DefaultLocalizeValueAttribute("IDS classificator code")]
    IDS_CLASSIFICATOR_CODE,
    [DefaultLocalizeValueAttribute("IDS description")]
    IDS_DESCRIPTION,
    [DefaultLocalizeValueAttribute("IDS desc site page address URL")]
    IDS_DESC_SITE_PAGE_ADDRESS__URL,
    [DefaultLocalizeValueAttribute("IDS desc specification")]
    IDS_DESC_SPECIFICATION,
    [DefaultLocalizeValueAttribute("IDS dimensions")]
    IDS_DIMENSIONS,
    [DefaultLocalizeValueAttribute("IDS document")]
    IDS_DOCUMENT,
    [DefaultLocalizeValueAttribute("IDS electro")]
    IDS_ELECTRO,
    [DefaultLocalizeValueAttribute("IDS ENV conditions")]
    IDS_ENV_CONDITIONS,
    [DefaultLocalizeValueAttribute("IDS general")]
    IDS_GENERAL,
    [DefaultLocalizeValueAttribute("IDS height MM")]
    IDS_HEIGHT_MM,
    [DefaultLocalizeValueAttribute("IDS length MM")]
    IDS_LENGTH_MM,
    [DefaultLocalizeValueAttribute("IDS manufacturer")]
    IDS_MANUFACTURER,
    [DefaultLocalizeValueAttribute("IDS name")]
    IDS_NAME,
    [DefaultLocalizeValueAttribute("IDS name image")]
    IDS_NAME_IMAGE,
    [DefaultLocalizeValueAttribute("IDS name image 3 D")]
    IDS_NAME_IMAGE_3_D,
    [DefaultLocalizeValueAttribute("IDS page address URL")]
    IDS_PAGE_ADDRESS__URL,
    [DefaultLocalizeValueAttribute("IDS purpose")]
    IDS_PURPOSE,
    [DefaultLocalizeValueAttribute("IDS series")]
    IDS_SERIES,
    [DefaultLocalizeValueAttribute("IDS spec text")]
    IDS_SPEC_TEXT,
    [DefaultLocalizeValueAttribute("IDS width MM")]
    IDS_WIDTH_MM,
    [DefaultLocalizeValueAttribute("Infotext category")]
    INFOTEXT_CATEGORY,
    [DefaultLocalizeValueAttribute("Info category")]
    INFO_CATEGORY,
    [DefaultLocalizeValueAttribute("IS DO marking text")]
    IS_DO_MARKING_TEXT,
    [DefaultLocalizeValueAttribute("IS spec text")]
    IS_SPEC_TEXT,
    [DefaultLocalizeValueAttribute("Id")]
    Id,
    [DefaultLocalizeValueAttribute("Id in db")]
    IdInDb,
    [DefaultLocalizeValueAttribute("Identification")]
    Identification,
    [DefaultLocalizeValueAttribute("Identifier")]
    Identifier,
    [DefaultLocalizeValueAttribute("Identity properties")]
    IdentityProperties,
    [DefaultLocalizeValueAttribute("Ifc файл")]
    Ifc_Файл,
    [DefaultLocalizeValueAttribute("Image container")]
    ImageContainer,
    [DefaultLocalizeValueAttribute("Image ref")]
    ImageRef,
    [DefaultLocalizeValueAttribute("Image visibility")]
    ImageVisibility,
    [DefaultLocalizeValueAttribute("In mm")]
    InMm,
    [DefaultLocalizeValueAttribute("In specification")]
    InSpecification,
    /// <summary>
    /// IncludeInSpec, IncludeInSpecification and IncludeToSpecification hold three different
    /// English texts, and InSpecification, LeaveInSpecification and SpecUse hold further ones.
    /// </summary>
    [DefaultLocalizeValueAttribute("Include in spec")]
    IncludeInSpec,
    [DefaultLocalizeValueAttribute("Include in specification")]
    IncludeInSpecification,
    [DefaultLocalizeValueAttribute("Include to specification")]
    IncludeToSpecification,
    [DefaultLocalizeValueAttribute("Indicators")]
    Indicators,
    [DefaultLocalizeValueAttribute("Info")]
    Info,
    [DefaultLocalizeValueAttribute("Information")]
    Information,
    [DefaultLocalizeValueAttribute("Information category")]
    InformationCategory,
    [DefaultLocalizeValueAttribute("Input output data")]
    InputOutputData,
    [DefaultLocalizeValueAttribute("Insert te number")]
    InsertTeNumber,
    [DefaultLocalizeValueAttribute("Installation cat")]
    InstallationCat,
    [DefaultLocalizeValueAttribute("Installation conditions")]
    InstallationConditions,
    [DefaultLocalizeValueAttribute("Installation properties")]
    InstallationProperties,
    [DefaultLocalizeValueAttribute("Instance db C")]
    InstanceDbC,
    [DefaultLocalizeValueAttribute("Integration graphic db id")]
    IntegrationGraphicDbId,
    [DefaultLocalizeValueAttribute("Is do marking")]
    IsDoMarking,
    [DefaultLocalizeValueAttribute("Is do marking title")]
    IsDoMarkingTitle,
    [DefaultLocalizeValueAttribute("Is part")]
    IsPart,
    [DefaultLocalizeValueAttribute("Is spec")]
    IsSpec,
    [DefaultLocalizeValueAttribute("Is spec name")]
    IsSpecName,
    [DefaultLocalizeValueAttribute("Item url")]
    ItemUrl,
    [DefaultLocalizeValueAttribute("KIT name text")]
    KIT_NAME_TEXT,
    [DefaultLocalizeValueAttribute("K types")]
    KTypes,
    [DefaultLocalizeValueAttribute("Ky len")]
    Ky_Len,
    [DefaultLocalizeValueAttribute("Ky name")]
    Ky_Name,
    [DefaultLocalizeValueAttribute("Label text")]
    LABEL_TEXT,
    [DefaultLocalizeValueAttribute("Layer name text")]
    LAYER_NAME_TEXT,
    [DefaultLocalizeValueAttribute("Layer position text")]
    LAYER_POSITION_TEXT,
    [DefaultLocalizeValueAttribute("LOCALIZATION DICTIONARY TEXT pgohkcpsalvwrlvgmgluzgazumcfmfolhqcmcozl")]
    LOCALIZATION_DICTIONARY_TEXT_pgohkcpsalvwrlvgmgluzgazumcfmfolhqcmcozl,
    [DefaultLocalizeValueAttribute("Label")]
    Label,
    [DefaultLocalizeValueAttribute("Label comment")]
    LabelComment,
    [DefaultLocalizeValueAttribute("Label count")]
    LabelCount,
    [DefaultLocalizeValueAttribute("Label mounting")]
    LabelMounting,
    /// <summary>
    /// LabelName and labelName differ only in the case of the first letter and carry the same text
    /// Label name.
    /// </summary>
    [DefaultLocalizeValueAttribute("Label name")]
    LabelName,
    [DefaultLocalizeValueAttribute("Layout")]
    Layout,
    [DefaultLocalizeValueAttribute("Leave in specification")]
    LeaveInSpecification,
    [DefaultLocalizeValueAttribute("Length")]
    Length,
    [DefaultLocalizeValueAttribute("Length 2")]
    Length2,
    [DefaultLocalizeValueAttribute("Length C")]
    LengthC,
    [DefaultLocalizeValueAttribute("Length or depth")]
    LengthOrDepth,
    [DefaultLocalizeValueAttribute("Length or depth C")]
    LengthOrDepthC,
    [DefaultLocalizeValueAttribute("Length mm")]
    Length_mm,
    [DefaultLocalizeValueAttribute("Levels")]
    Levels,
    [DefaultLocalizeValueAttribute("License expiration date")]
    LicenseExpirationDate,
    [DefaultLocalizeValueAttribute("License infinity")]
    LicenseInfinity,
    [DefaultLocalizeValueAttribute("License serial number")]
    LicenseSerialNumber,
    [DefaultLocalizeValueAttribute("License server name")]
    LicenseServerName,
    [DefaultLocalizeValueAttribute("Link")]
    Link,
    [DefaultLocalizeValueAttribute("Link description")]
    LinkDescription,
    [DefaultLocalizeValueAttribute("Link to db")]
    LinkToDb,
    [DefaultLocalizeValueAttribute("Linked to db")]
    LinkedToDb,
    [DefaultLocalizeValueAttribute("List")]
    List,
    [DefaultLocalizeValueAttribute("Localize common 00004 none")]
    LocalizeCommon_00004_None,
    [DefaultLocalizeValueAttribute("Logic")]
    Logic,
    [DefaultLocalizeValueAttribute("Ls do marking")]
    LsDoMarking,
    [DefaultLocalizeValueAttribute("Ls label")]
    LsLabel,
    /// <summary>
    /// The text ends in {0}, so formatting needs one argument; with 1200 the result is Ls mounting
    /// height mm 1200.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ls mounting height mm {0}")]
    LsMountingHeightMm,
    [DefaultLocalizeValueAttribute("Ls spec")]
    LsSpec,
    /// <summary>
    /// MAIN and Main share the text Main, and MAIN_NAME, MainCat and MainCategory hold longer
    /// texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Main")]
    MAIN,
    [DefaultLocalizeValueAttribute("Main name")]
    MAIN_NAME,
    [DefaultLocalizeValueAttribute("Manufacturer")]
    MANUFACTURER,
    [DefaultLocalizeValueAttribute("Manufacturer text")]
    MANUFACTURER_TEXT,
    [DefaultLocalizeValueAttribute("Marking")]
    MARKING,
    /// <summary>
    /// MARKING_TEXT and MarkingText differ in case and underscore and share the text Marking text.
    /// </summary>
    [DefaultLocalizeValueAttribute("Marking text")]
    MARKING_TEXT,
    [DefaultLocalizeValueAttribute("Mass text")]
    MASS_TEXT,
    [DefaultLocalizeValueAttribute("Main")]
    Main,
    [DefaultLocalizeValueAttribute("Main cat")]
    MainCat,
    [DefaultLocalizeValueAttribute("Main category")]
    MainCategory,
    [DefaultLocalizeValueAttribute("Main image")]
    MainImage,
    [DefaultLocalizeValueAttribute("Main properties")]
    MainProperties,
    [DefaultLocalizeValueAttribute("Manufactor url descr")]
    ManufactorUrlDescr,
    [DefaultLocalizeValueAttribute("Marked by mask")]
    MarkedByMask,
    [DefaultLocalizeValueAttribute("Marker count field text")]
    MarkerCountFieldText,
    [DefaultLocalizeValueAttribute("Markers provider usage")]
    MarkersProvider_Usage,
    [DefaultLocalizeValueAttribute("Marking enable")]
    MarkingEnable,
    [DefaultLocalizeValueAttribute("Marking property")]
    MarkingProperty,
    [DefaultLocalizeValueAttribute("Marking text")]
    MarkingText,
    [DefaultLocalizeValueAttribute("Markings")]
    Markings,
    [DefaultLocalizeValueAttribute("Markup")]
    Markup,
    [DefaultLocalizeValueAttribute("Mass in kg cap")]
    MassInKgCap,
    [DefaultLocalizeValueAttribute("Mass kg")]
    MassKg,
    [DefaultLocalizeValueAttribute("Mechanical characteristics")]
    MechanicalCharacteristics,
    [DefaultLocalizeValueAttribute("Men refresh")]
    MenRefresh,
    [DefaultLocalizeValueAttribute("Metalware EX weight")]
    Metalware_EX_Weight,
    [DefaultLocalizeValueAttribute("Microsoft excel не установлен")]
    MicrosoftExcelНеУстановлен,
    [DefaultLocalizeValueAttribute("Misc")]
    Misc,
    [DefaultLocalizeValueAttribute("Miscellaneous")]
    Miscellaneous,
    [DefaultLocalizeValueAttribute("Miscellaneously")]
    Miscellaneously,
    [DefaultLocalizeValueAttribute("Mode")]
    Mode,
    [DefaultLocalizeValueAttribute("Model")]
    Model,
    [DefaultLocalizeValueAttribute("Mount type")]
    MountType,
    [DefaultLocalizeValueAttribute("Mounting height")]
    MountingHeight,
    [DefaultLocalizeValueAttribute("Mounting height mm")]
    MountingHeight_Mm,
    /// <summary>
    /// NAME, Name_ and name all carry the English Name, while Name holds the Russian Имя. Name_NAME
    /// holds Name NAME.
    /// </summary>
    [DefaultLocalizeValueAttribute("Name")]
    NAME,
    [DefaultLocalizeValueAttribute("NFR")]
    NFR,
    [DefaultLocalizeValueAttribute("NO")]
    NO,
    [DefaultLocalizeValueAttribute("Nomenclature name")]
    NOMENCLATURE_NAME,
    /// <summary>
    /// NONE and None differ only in case and carry the same text None.
    /// </summary>
    [DefaultLocalizeValueAttribute("None")]
    NONE,
    [DefaultLocalizeValueAttribute("Notation category")]
    NOTATION_CATEGORY,
    [DefaultLocalizeValueAttribute("Note")]
    NOTE,
    [DefaultLocalizeValueAttribute("Name 402")]
    Name402,
    [DefaultLocalizeValueAttribute("Name 5012")]
    Name5012,
    [DefaultLocalizeValueAttribute("Name 5015")]
    Name5015,
    [DefaultLocalizeValueAttribute("Name 6615")]
    Name6615,
    [DefaultLocalizeValueAttribute("Name 6617")]
    Name6617,
    [DefaultLocalizeValueAttribute("Name category")]
    NameCategory,
    [DefaultLocalizeValueAttribute("Name constant")]
    NameConstant,
    [DefaultLocalizeValueAttribute("Name is empty")]
    NameIsEmpty,
    [DefaultLocalizeValueAttribute("Name of klassificator")]
    NameOfKlassificator,
    [DefaultLocalizeValueAttribute("Name property")]
    NameProperty,
    [DefaultLocalizeValueAttribute("Name property text")]
    NamePropertyText,
    [DefaultLocalizeValueAttribute("Name pub bn")]
    NamePubBn,
    [DefaultLocalizeValueAttribute("Name")]
    Name_,
    [DefaultLocalizeValueAttribute("Name NAME")]
    Name_NAME,
    [DefaultLocalizeValueAttribute("Nd info")]
    Nd_Info,
    [DefaultLocalizeValueAttribute("Need make marking")]
    NeedMakeMarking,
    [DefaultLocalizeValueAttribute("New column")]
    NewColumn,
    [DefaultLocalizeValueAttribute("Njlhc")]
    Njlhc,
    [DefaultLocalizeValueAttribute("Nomenclature name")]
    NomenclatureName,
    [DefaultLocalizeValueAttribute("Nominal")]
    Nominal,
    [DefaultLocalizeValueAttribute("None")]
    None,
    [DefaultLocalizeValueAttribute("Not active license")]
    NotActiveLicense,
    [DefaultLocalizeValueAttribute("Not defined")]
    NotDefined,
    [DefaultLocalizeValueAttribute("Not set")]
    NotSet,
    /// <summary>
    /// NoteLayerRuleAsIs, NoteLayerRuleFromAnnotatedObject,
    /// NoteLayerRuleFromAnnotatedObjectWithPostfix and NoteLayerRuleFromProjectSettings are ordered
    /// by name, not in the order of the four Russian layer options. Nothing in this enum pairs them
    /// with those options.
    /// </summary>
    [DefaultLocalizeValueAttribute("Note layer rule as is")]
    NoteLayerRuleAsIs,
    [DefaultLocalizeValueAttribute("Note layer rule from annotated object")]
    NoteLayerRuleFromAnnotatedObject,
    [DefaultLocalizeValueAttribute("Note layer rule from annotated object with postfix")]
    NoteLayerRuleFromAnnotatedObjectWithPostfix,
    [DefaultLocalizeValueAttribute("Note layer rule from project settings")]
    NoteLayerRuleFromProjectSettings,
    [DefaultLocalizeValueAttribute("Note mode type incline view")]
    NoteModeTypeInclineView,
    [DefaultLocalizeValueAttribute("Note mode type mline view")]
    NoteModeTypeMlineView,
    [DefaultLocalizeValueAttribute("Note mode type mnd view")]
    NoteModeTypeMndView,
    [DefaultLocalizeValueAttribute("Note S")]
    NoteS,
    [DefaultLocalizeValueAttribute("Note window title")]
    NoteWindowTitle,
    /// <summary>
    /// OK holds OK, _Ok holds Ok and Ok holds ОК. Ок, further down in the Cyrillic part of the
    /// sorted block, is a fourth member.
    /// </summary>
    [DefaultLocalizeValueAttribute("OK")]
    OK,
    [DefaultLocalizeValueAttribute("O sn")]
    OSn,
    /// <summary>
    /// OTHER and Other differ only in case and carry the same text Other.
    /// </summary>
    [DefaultLocalizeValueAttribute("Other")]
    OTHER,
    [DefaultLocalizeValueAttribute("OX")]
    OX,
    [DefaultLocalizeValueAttribute("OY")]
    OY,
    [DefaultLocalizeValueAttribute("Obj 3 d view")]
    Obj3dView,
    [DefaultLocalizeValueAttribute("Ok button label")]
    OkButtonLabel,
    [DefaultLocalizeValueAttribute("Other")]
    Other,
    [DefaultLocalizeValueAttribute("Other cat")]
    OtherCat,
    [DefaultLocalizeValueAttribute("Other category")]
    OtherCategory,
    [DefaultLocalizeValueAttribute("Other objects folder S")]
    OtherObjectsFolderS,
    [DefaultLocalizeValueAttribute("Other parameters")]
    OtherParameters,
    [DefaultLocalizeValueAttribute("Panel down height IN MM")]
    PANEL_DOWN_HEIGHT_IN_MM,
    [DefaultLocalizeValueAttribute("Panel UP height IN MM")]
    PANEL_UP_HEIGHT_IN_MM,
    [DefaultLocalizeValueAttribute("Parameter group mount")]
    PARAMETER_GROUP_MOUNT,
    [DefaultLocalizeValueAttribute("Particle height text")]
    PARTICLE_HEIGHT_TEXT,
    [DefaultLocalizeValueAttribute("PD common")]
    PD_Common,
    [DefaultLocalizeValueAttribute("Plan schema IS broken")]
    PLAN_SCHEMA_IS_BROKEN,
    [DefaultLocalizeValueAttribute("Plan schema IS broken title")]
    PLAN_SCHEMA_IS_BROKEN_TITLE,
    [DefaultLocalizeValueAttribute("Position OF group")]
    POSITION_OF_GROUP,
    [DefaultLocalizeValueAttribute("Position text")]
    POSITION_TEXT,
    [DefaultLocalizeValueAttribute("Project CAE propgrid category cable fitting")]
    PROJECT_CAE_PROPGRID_CATEGORY_CABLE_FITTING,
    [DefaultLocalizeValueAttribute("Properties")]
    PROPERTIES,
    /// <summary>
    /// PROPERTY and Property share the text Property, while PROPERTIES holds Properties.
    /// </summary>
    [DefaultLocalizeValueAttribute("Property")]
    PROPERTY,
    [DefaultLocalizeValueAttribute("Prop highest point height")]
    PROP_HIGHEST_POINT_HEIGHT,
    [DefaultLocalizeValueAttribute("Prop lowest point height")]
    PROP_LOWEST_POINT_HEIGHT,
    [DefaultLocalizeValueAttribute("Prop pointer thread ID")]
    PROP_POINTER_THREAD_ID,
    [DefaultLocalizeValueAttribute("Param")]
    Param,
    [DefaultLocalizeValueAttribute("Param cat")]
    ParamCat,
    [DefaultLocalizeValueAttribute("Parameters category")]
    ParametersCategory,
    [DefaultLocalizeValueAttribute("Pattern svc")]
    PatternSvc,
    [DefaultLocalizeValueAttribute("Place in the scheme")]
    PlaceInTheScheme,
    [DefaultLocalizeValueAttribute("Placement")]
    Placement,
    [DefaultLocalizeValueAttribute("Platform core 00005")]
    PlatformCore00005,
    [DefaultLocalizeValueAttribute("Platform core 00007")]
    PlatformCore00007,
    /// <summary>
    /// This member has the same name as the enum itself, so outside the enum it is written
    /// PlatformLocalizationDictionary.PlatformLocalizationDictionary.
    /// </summary>
    [DefaultLocalizeValueAttribute("Platform localization dictionary")]
    PlatformLocalizationDictionary,
    [DefaultLocalizeValueAttribute("Platform name")]
    PlatformName,
    /// <summary>
    /// The С in PlatformСode is the Cyrillic letter, and the text repeats it. A name typed in Latin
    /// letters does not match this member.
    /// </summary>
    [DefaultLocalizeValueAttribute("Platform сode")]
    PlatformСode,
    [DefaultLocalizeValueAttribute("Port category")]
    PortCategory,
    [DefaultLocalizeValueAttribute("Position category")]
    PositionCategory,
    [DefaultLocalizeValueAttribute("Power")]
    Power,
    [DefaultLocalizeValueAttribute("Predefined utility")]
    PredefinedUtility,
    /// <summary>
    /// The seven Primitive_* members are adjacent because of the name order. Their texts are
    /// English, while Text, Integer, Real, Boolean and Enum early in the enum carry Russian texts.
    /// </summary>
    [DefaultLocalizeValueAttribute("Primitive enumerated")]
    Primitive_Enumerated,
    [DefaultLocalizeValueAttribute("Primitive file")]
    Primitive_File,
    [DefaultLocalizeValueAttribute("Primitive float")]
    Primitive_Float,
    [DefaultLocalizeValueAttribute("Primitive image")]
    Primitive_Image,
    [DefaultLocalizeValueAttribute("Primitive integer")]
    Primitive_Integer,
    [DefaultLocalizeValueAttribute("Primitive logical")]
    Primitive_Logical,
    [DefaultLocalizeValueAttribute("Primitive string")]
    Primitive_String,
    [DefaultLocalizeValueAttribute("Producer website")]
    ProducerWebsite,
    [DefaultLocalizeValueAttribute("Product category")]
    ProductCategory,
    [DefaultLocalizeValueAttribute("Product code")]
    ProductCode,
    [DefaultLocalizeValueAttribute("Product information")]
    ProductInformation,
    [DefaultLocalizeValueAttribute("Prop category name")]
    PropCategoryName,
    [DefaultLocalizeValueAttribute("Prop label")]
    PropLabel,
    [DefaultLocalizeValueAttribute("Prop mounting height")]
    PropMountingHeight,
    [DefaultLocalizeValueAttribute("Prop page")]
    PropPage,
    [DefaultLocalizeValueAttribute("Properties category")]
    PropertiesCategory,
    [DefaultLocalizeValueAttribute("Property")]
    Property,
    [DefaultLocalizeValueAttribute("Property article")]
    PropertyArticle,
    [DefaultLocalizeValueAttribute("Property category")]
    PropertyCategory,
    [DefaultLocalizeValueAttribute("Property category common data")]
    PropertyCategoryCommonData,
    [DefaultLocalizeValueAttribute("Property category technical spec")]
    PropertyCategoryTechnicalSpec,
    [DefaultLocalizeValueAttribute("Property class")]
    PropertyClass,
    [DefaultLocalizeValueAttribute("Property classifier code")]
    PropertyClassifierCode,
    [DefaultLocalizeValueAttribute("Property db comments")]
    PropertyDbComments,
    [DefaultLocalizeValueAttribute("Property db linked object")]
    PropertyDbLinkedObject,
    [DefaultLocalizeValueAttribute("Property description")]
    PropertyDescription,
    [DefaultLocalizeValueAttribute("Property grid")]
    PropertyGrid,
    [DefaultLocalizeValueAttribute("Property image")]
    PropertyImage,
    [DefaultLocalizeValueAttribute("Property manufacturer")]
    PropertyManufacturer,
    [DefaultLocalizeValueAttribute("Property manufacturer website")]
    PropertyManufacturerWebsite,
    [DefaultLocalizeValueAttribute("Property manufacturer website description")]
    PropertyManufacturerWebsiteDescription,
    [DefaultLocalizeValueAttribute("Property model")]
    PropertyModel,
    [DefaultLocalizeValueAttribute("Property name")]
    PropertyName,
    [DefaultLocalizeValueAttribute("Property other document")]
    PropertyOtherDocument,
    [DefaultLocalizeValueAttribute("Property spec description")]
    PropertySpecDescription,
    [DefaultLocalizeValueAttribute("Props comment")]
    Props_Comment,
    [DefaultLocalizeValueAttribute("Props db name")]
    Props_DbName,
    [DefaultLocalizeValueAttribute("Props is do marking")]
    Props_IsDoMarking,
    [DefaultLocalizeValueAttribute("Props is spec")]
    Props_IsSpec,
    [DefaultLocalizeValueAttribute("Props label")]
    Props_Label,
    [DefaultLocalizeValueAttribute("Protective degree electro")]
    ProtectiveDegreeElectro,
    [DefaultLocalizeValueAttribute("Prp")]
    Prp,
    [DefaultLocalizeValueAttribute("Quantity")]
    QUANTITY,
    [DefaultLocalizeValueAttribute("Question")]
    Question,
    [DefaultLocalizeValueAttribute("Quickly actions")]
    QuicklyActions,
    [DefaultLocalizeValueAttribute("Remove trace vertex label")]
    REMOVE_TRACE_VERTEX_LABEL,
    [DefaultLocalizeValueAttribute("Reset rotation command label")]
    RESET_ROTATION_COMMAND_LABEL,
    [DefaultLocalizeValueAttribute("Read only")]
    ReadOnly,
    [DefaultLocalizeValueAttribute("Reading file")]
    ReadingFile,
    [DefaultLocalizeValueAttribute("Record")]
    Record,
    [DefaultLocalizeValueAttribute("Ref classificator")]
    RefClassificator,
    [DefaultLocalizeValueAttribute("Ref classificator code")]
    RefClassificatorCode,
    [DefaultLocalizeValueAttribute("Ref code")]
    RefCode,
    [DefaultLocalizeValueAttribute("Ref component")]
    RefComponent,
    [DefaultLocalizeValueAttribute("Ref description")]
    RefDescription,
    [DefaultLocalizeValueAttribute("Ref document")]
    RefDocument,
    [DefaultLocalizeValueAttribute("Ref image")]
    RefImage,
    [DefaultLocalizeValueAttribute("Ref lib name")]
    RefLibName,
    [DefaultLocalizeValueAttribute("Ref lib series")]
    RefLibSeries,
    [DefaultLocalizeValueAttribute("Ref manufacturer")]
    RefManufacturer,
    [DefaultLocalizeValueAttribute("Ref mass")]
    RefMass,
    [DefaultLocalizeValueAttribute("Ref property")]
    RefProperty,
    [DefaultLocalizeValueAttribute("Ref spec count")]
    RefSpecCount,
    [DefaultLocalizeValueAttribute("Ref spec description")]
    RefSpecDescription,
    [DefaultLocalizeValueAttribute("Ref tech info")]
    RefTechInfo,
    [DefaultLocalizeValueAttribute("Ref URL")]
    RefURL,
    [DefaultLocalizeValueAttribute("Ref URL info")]
    RefURLInfo,
    [DefaultLocalizeValueAttribute("References")]
    References,
    [DefaultLocalizeValueAttribute("Refs")]
    Refs,
    [DefaultLocalizeValueAttribute("Relations")]
    Relations,
    [DefaultLocalizeValueAttribute("Reset")]
    Reset,
    [DefaultLocalizeValueAttribute("Reset to default")]
    ResetToDefault,
    [DefaultLocalizeValueAttribute("Rgknm")]
    Rgknm,
    [DefaultLocalizeValueAttribute("Root category")]
    RootCategory,
    [DefaultLocalizeValueAttribute("Rqhpa")]
    Rqhpa,
    [DefaultLocalizeValueAttribute("Schematic page export specification")]
    SCHEMATIC_PAGE_EXPORT_SPECIFICATION,
    [DefaultLocalizeValueAttribute("SG output")]
    SG_Output,
    /// <summary>
    /// SPECIAL and Special differ only in case and carry the same text Special.
    /// </summary>
    [DefaultLocalizeValueAttribute("Special")]
    SPECIAL,
    [DefaultLocalizeValueAttribute("Specification")]
    SPECIFICATION,
    [DefaultLocalizeValueAttribute("Spec text")]
    SPEC_TEXT,
    [DefaultLocalizeValueAttribute("Statistic category")]
    STATISTIC_CATEGORY,
    [DefaultLocalizeValueAttribute("Schema")]
    Schema,
    [DefaultLocalizeValueAttribute("Schema on plan")]
    SchemaOnPlan,
    [DefaultLocalizeValueAttribute("Scheme view category")]
    SchemeViewCategory,
    [DefaultLocalizeValueAttribute("Scs additional")]
    ScsAdditional,
    [DefaultLocalizeValueAttribute("Scs shell category")]
    ScsShellCategory,
    [DefaultLocalizeValueAttribute("Section images")]
    Section_Images,
    [DefaultLocalizeValueAttribute("Security ip")]
    SecurityIp,
    [DefaultLocalizeValueAttribute("Select equipment menu")]
    SelectEquipmentMenu,
    [DefaultLocalizeValueAttribute("Select level transfer")]
    SelectLevelTransfer,
    [DefaultLocalizeValueAttribute("Select mount system")]
    SelectMountSystem,
    [DefaultLocalizeValueAttribute("Series cap")]
    SeriesCap,
    [DefaultLocalizeValueAttribute("Service category")]
    ServiceCategory,
    [DefaultLocalizeValueAttribute("Settings")]
    Settings,
    [DefaultLocalizeValueAttribute("Short name C")]
    ShortNameC,
    [DefaultLocalizeValueAttribute("Site reference A")]
    SiteReferenceA,
    [DefaultLocalizeValueAttribute("Sizes")]
    Sizes,
    [DefaultLocalizeValueAttribute("Sizes and mass")]
    SizesAndMass,
    [DefaultLocalizeValueAttribute("Sm filter open file name")]
    SmFilterOpenFile_Name,
    [DefaultLocalizeValueAttribute("Sort count category")]
    SortCountCategory,
    [DefaultLocalizeValueAttribute("Source")]
    Source,
    [DefaultLocalizeValueAttribute("Space name")]
    SpaceName,
    [DefaultLocalizeValueAttribute("Spec")]
    Spec,
    [DefaultLocalizeValueAttribute("Spec count")]
    SpecCount,
    [DefaultLocalizeValueAttribute("Spec data")]
    SpecData,
    [DefaultLocalizeValueAttribute("Spec description")]
    SpecDescription,
    [DefaultLocalizeValueAttribute("Spec description or db description or db name")]
    SpecDescriptionOrDbDescriptionOrDbName,
    [DefaultLocalizeValueAttribute("Spec description or name")]
    SpecDescriptionOrName,
    [DefaultLocalizeValueAttribute("Spec or description")]
    SpecOrDescription,
    [DefaultLocalizeValueAttribute("Special")]
    Special,
    [DefaultLocalizeValueAttribute("Specification description")]
    SpecificationDescription,
    [DefaultLocalizeValueAttribute("Specifieble")]
    Specifieble,
    [DefaultLocalizeValueAttribute("Stamp")]
    Stamp,
    [DefaultLocalizeValueAttribute("Standart cad menu vertex menu note point")]
    Standart_CadMenu_VertexMenu_NotePoint,
    /// <summary>
    /// Both Standart_* names mix a Latin prefix with a Cyrillic remainder. The two members are
    /// neighbours because of the name order and differ only in their last word.
    /// </summary>
    [DefaultLocalizeValueAttribute("Standart уровень квадратного меню каркас добавить точку")]
    Standart_УровеньКвадратногоМеню_КаркасДобавитьТочку,
    [DefaultLocalizeValueAttribute("Standart уровень квадратного меню каркас удалить точку")]
    Standart_УровеньКвадратногоМеню_КаркасУдалитьТочку,
    [DefaultLocalizeValueAttribute("String properties")]
    StringProperties,
    [DefaultLocalizeValueAttribute("Stub 98")]
    Stub98,
    [DefaultLocalizeValueAttribute("Subname")]
    Subname,
    [DefaultLocalizeValueAttribute("Supplier")]
    Supplier,
    [DefaultLocalizeValueAttribute("Switch group cad command name")]
    Switch_group_cad_command_name,
    [DefaultLocalizeValueAttribute("System")]
    System,
    [DefaultLocalizeValueAttribute("Tech characteristics")]
    TECH_CHARACTERISTICS,
    [DefaultLocalizeValueAttribute("TID device name")]
    TID_DEVICE_NAME,
    [DefaultLocalizeValueAttribute("TID general information category name")]
    TID_GENERAL_INFORMATION_CATEGORY_NAME,
    [DefaultLocalizeValueAttribute("TID name")]
    TID_NAME,
    [DefaultLocalizeValueAttribute("Type")]
    TYPE,
    [DefaultLocalizeValueAttribute("Tech 3 D view")]
    Tech3DView,
    [DefaultLocalizeValueAttribute("Technical parameters")]
    TechnicalParameters,
    [DefaultLocalizeValueAttribute("Text property")]
    TextProperty,
    [DefaultLocalizeValueAttribute("Theoher")]
    Theoher,
    [DefaultLocalizeValueAttribute("Tip size format")]
    Tip_SizeFormat,
    [DefaultLocalizeValueAttribute("Title name")]
    TitleName,
    [DefaultLocalizeValueAttribute("Title count")]
    Title_Count,
    [DefaultLocalizeValueAttribute("Topic")]
    Topic,
    [DefaultLocalizeValueAttribute("Tov ábbi")]
    További,
    /// <summary>
    /// The name does not mark it, but the text takes two arguments separated by a space. Formatting
    /// with A and B gives Type is not inherited exception message A B.
    /// </summary>
    [DefaultLocalizeValueAttribute("Type is not inherited exception message {0} {1}")]
    TypeIsNotInheritedExceptionMessage,
    [DefaultLocalizeValueAttribute("Type sizes")]
    Type_Sizes,
    [DefaultLocalizeValueAttribute("UI presentation")]
    UI_Presentation,
    [DefaultLocalizeValueAttribute("USE this localization figure 212 211 41 42 43 44 46 48 52 53 54 55 drawing editor 1 2 FOR purchase subsection IN executive installation figures platform save IFC 1 2 save IFC segments export TO navis works multidisciplinary")]
    USE_THIS_LOCALIZATION_FIGURE_212_211_41_42_43_44_46_48_52_53_54_55_DRAWING_EDITOR_1_2_FOR_PURCHASE_SUBSECTION_IN_EXECUTIVE_INSTALLATION_FIGURES_PLATFORM_SAVE_IFC_1_2_SAVE_IFC_SEGMENTS_EXPORT_TO_NAVIS_WORKS_MULTIDISCIPLINARY,
    [DefaultLocalizeValueAttribute("Ugo category")]
    UgoCategory,
    [DefaultLocalizeValueAttribute("Ugo el name")]
    UgoElName,
    [DefaultLocalizeValueAttribute("Ugo object category packet info")]
    UgoObject_Category_PacketInfo,
    [DefaultLocalizeValueAttribute("Ugo prop category default")]
    UgoPropCategoryDefault,
    [DefaultLocalizeValueAttribute("Ugo prop category other")]
    UgoPropCategoryOther,
    /// <summary>
    /// The text ends in {0}, so formatting needs one argument.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ugo unavailable {0}")]
    UgoUnavailable,
    [DefaultLocalizeValueAttribute("Units")]
    Units,
    [DefaultLocalizeValueAttribute("Unsorted pips tag name")]
    UnsortedPipsTagName,
    [DefaultLocalizeValueAttribute("Up size")]
    UpSize,
    [DefaultLocalizeValueAttribute("Url")]
    Url,
    /// <summary>
    /// UrlDescription and urlDescription differ only in the case of the first letter and carry the
    /// same text Url description. urlDescription2 holds its own text.
    /// </summary>
    [DefaultLocalizeValueAttribute("Url description")]
    UrlDescription,
    [DefaultLocalizeValueAttribute("Url prompt")]
    UrlPrompt,
    [DefaultLocalizeValueAttribute("Url property description")]
    UrlPropertyDescription,
    [DefaultLocalizeValueAttribute("Url text")]
    UrlText,
    [DefaultLocalizeValueAttribute("Url to catalog web")]
    UrlToCatalogWeb,
    [DefaultLocalizeValueAttribute("Url описание")]
    UrlОписание,
    [DefaultLocalizeValueAttribute("Use socket")]
    UseSocket,
    [DefaultLocalizeValueAttribute("User description")]
    UserDescription,
    [DefaultLocalizeValueAttribute("Utility collecion")]
    UtilityCollecion,
    [DefaultLocalizeValueAttribute("Value name")]
    ValueName,
    [DefaultLocalizeValueAttribute("Vendor")]
    Vendor,
    [DefaultLocalizeValueAttribute("Vendor code")]
    VendorCode,
    [DefaultLocalizeValueAttribute("Vertical segment length M")]
    VerticalSegmentLengthM,
    [DefaultLocalizeValueAttribute("View")]
    View,
    [DefaultLocalizeValueAttribute("View 3 D")]
    View3D,
    [DefaultLocalizeValueAttribute("Visibility")]
    Visibility,
    [DefaultLocalizeValueAttribute("Warning title")]
    WARNING_TITLE,
    [DefaultLocalizeValueAttribute("WC db cable name")]
    WCDbCableName,
    [DefaultLocalizeValueAttribute("Width")]
    WIDTH,
    [DefaultLocalizeValueAttribute("Wrecml general")]
    WRECML_GENERAL,
    [DefaultLocalizeValueAttribute("Wrecml section size")]
    WRECML_SECTION_SIZE,
    [DefaultLocalizeValueAttribute("WWW")]
    WWW,
    [DefaultLocalizeValueAttribute("WWW address")]
    WWWAddress,
    [DefaultLocalizeValueAttribute("Wait or interrupt task")]
    WaitOrInterruptTask,
    /// <summary>
    /// The text ends in {0}, so formatting needs one argument; with a.txt the result is Warning
    /// message file not found a.txt.
    /// </summary>
    [DefaultLocalizeValueAttribute("Warning message file not found {0}")]
    WarningMessageFileNotFound,
    [DefaultLocalizeValueAttribute("Water systems")]
    WaterSystems,
    [DefaultLocalizeValueAttribute("Web link")]
    WebLink,
    [DefaultLocalizeValueAttribute("Web link description")]
    WebLinkDescription,
    [DefaultLocalizeValueAttribute("Web link name")]
    WebLinkName,
    [DefaultLocalizeValueAttribute("Weight")]
    Weight,
    [DefaultLocalizeValueAttribute("Weight property")]
    WeightProperty,
    [DefaultLocalizeValueAttribute("Width C")]
    WidthC,
    [DefaultLocalizeValueAttribute("Width cap")]
    WidthCap,
    [DefaultLocalizeValueAttribute("Width mm")]
    Width_mm,
    [DefaultLocalizeValueAttribute("Workspace save title")]
    WorkspaceSaveTitle,
    /// <summary>
    /// YES holds YES, while Yes holds Да and yes holds Yes.
    /// </summary>
    [DefaultLocalizeValueAttribute("YES")]
    YES,
    [DefaultLocalizeValueAttribute("Zнч")]
    Zнч,
    /// <summary>
    /// C# identifiers cannot begin with a digit, so these names start with an underscore while
    /// their texts keep only the digits.
    /// </summary>
    [DefaultLocalizeValueAttribute("000011")]
    _000011,
    [DefaultLocalizeValueAttribute("000018")]
    _000018,
    [DefaultLocalizeValueAttribute("000023")]
    _000023,
    [DefaultLocalizeValueAttribute("000030")]
    _000030,
    [DefaultLocalizeValueAttribute("0041 удалить")]
    _0041_Удалить,
    [DefaultLocalizeValueAttribute("0232 параметры")]
    _0232_Параметры,
    /// <summary>
    /// _3D and _3D_представление start with an underscore because of the leading digit, and their
    /// texts put a space between 3 and D. Graphic3dView near the end holds 3D view without that
    /// space.
    /// </summary>
    [DefaultLocalizeValueAttribute("3 D")]
    _3D,
    [DefaultLocalizeValueAttribute("3 D представление")]
    _3D_представление,
    /// <summary>
    /// _Cancel and _Catalog repeat English texts found under other names, Cancel for one and
    /// Catalog for the other, and are separate members.
    /// </summary>
    [DefaultLocalizeValueAttribute("Cancel")]
    _Cancel,
    [DefaultLocalizeValueAttribute("Catalog")]
    _Catalog,
    [DefaultLocalizeValueAttribute("Command line for run")]
    _CommandLineForRun,
    [DefaultLocalizeValueAttribute("Document name")]
    _DOCUMENT_NAME_,
    [DefaultLocalizeValueAttribute("Document title")]
    _DOCUMENT_TITLE_,
    [DefaultLocalizeValueAttribute("Description")]
    _Description,
    [DefaultLocalizeValueAttribute("Ok")]
    _Ok,
    [DefaultLocalizeValueAttribute("Unselected")]
    _UNSELECTED_,
    /// <summary>
    /// The name is three underscores and the text is the same three characters.
    /// </summary>
    [DefaultLocalizeValueAttribute("___")]
    ___,
    /// <summary>
    /// __Наименование carries the same text as Nomination and Наименование.
    /// </summary>
    [DefaultLocalizeValueAttribute("Наименование")]
    __Наименование,
    /// <summary>
    /// _Левый and _Правый repeat the texts of Left and Right.
    /// </summary>
    [DefaultLocalizeValueAttribute("Левый")]
    _Левый,
    [DefaultLocalizeValueAttribute("Правый")]
    _Правый,
    [DefaultLocalizeValueAttribute("C common")]
    cCommon,
    [DefaultLocalizeValueAttribute("Digital view")]
    digital_view,
    [DefaultLocalizeValueAttribute("Frames drawing schemas are missing")]
    frames_drawing_schemas_are_missing,
    [DefaultLocalizeValueAttribute("G db graphic ref text")]
    g_DbGraphicRef_Text,
    [DefaultLocalizeValueAttribute("General")]
    general,
    [DefaultLocalizeValueAttribute("L field alfa string")]
    l_FieldAlfaString,
    [DefaultLocalizeValueAttribute("L field data category value")]
    l_FieldDataCategoryValue,
    [DefaultLocalizeValueAttribute("L field note")]
    l_FieldNote,
    [DefaultLocalizeValueAttribute("L field search name")]
    l_FieldSearchName,
    [DefaultLocalizeValueAttribute("L field spec count")]
    l_Field_SpecCount,
    [DefaultLocalizeValueAttribute("L image")]
    l_Image,
    [DefaultLocalizeValueAttribute("L main context menu add element")]
    l_MainContextMenu_AddElement,
    [DefaultLocalizeValueAttribute("L main context menu remove element")]
    l_MainContextMenu_RemoveElement,
    [DefaultLocalizeValueAttribute("L new")]
    l_New,
    [DefaultLocalizeValueAttribute("L product accounting")]
    l_ProductAccounting,
    [DefaultLocalizeValueAttribute("L sect main")]
    l_SectMain,
    [DefaultLocalizeValueAttribute("Label name")]
    labelName,
    /// <summary>
    /// mainWindow_emptyObjNamePattern and mainWindow_floorNamePattern each end in {0} and need one
    /// argument.
    /// </summary>
    [DefaultLocalizeValueAttribute("Main window empty obj name pattern {0}")]
    mainWindow_emptyObjNamePattern,
    [DefaultLocalizeValueAttribute("Main window floor name pattern {0}")]
    mainWindow_floorNamePattern,
    [DefaultLocalizeValueAttribute("Message box window title error")]
    message_box_window_title_error,
    [DefaultLocalizeValueAttribute("Name")]
    name,
    /// <summary>
    /// no holds No, while No holds Нет and NO holds NO.
    /// </summary>
    [DefaultLocalizeValueAttribute("No")]
    no,
    [DefaultLocalizeValueAttribute("Obj")]
    obj,
    [DefaultLocalizeValueAttribute("Ru db series")]
    ruDbSeries,
    [DefaultLocalizeValueAttribute("Ru name")]
    ruName,
    [DefaultLocalizeValueAttribute("Sheet")]
    sheet,
    [DefaultLocalizeValueAttribute("Sheet quantity")]
    sheetQuantity,
    [DefaultLocalizeValueAttribute("Standard")]
    standard,
    [DefaultLocalizeValueAttribute("Sys platform global default category")]
    sysPlatformGlobalDefaultCategory,
    [DefaultLocalizeValueAttribute("Text warning")]
    text_warning,
    [DefaultLocalizeValueAttribute("Url description")]
    urlDescription,
    [DefaultLocalizeValueAttribute("Url description 2")]
    urlDescription2,
    [DefaultLocalizeValueAttribute("X меню")]
    xМеню,
    /// <summary>
    /// yes holds Yes, the same English word as the text of YES in different case.
    /// </summary>
    [DefaultLocalizeValueAttribute("Yes")]
    yes,
    [DefaultLocalizeValueAttribute("Z column description")]
    zColumn_Description,
    [DefaultLocalizeValueAttribute("Z column marking")]
    zColumn_Marking,
    [DefaultLocalizeValueAttribute("Z column name")]
    zColumn_Name,
    /// <summary>
    /// From here to текст the names start with Cyrillic letters and keep the same ordinal order:
    /// uppercase forms sort first, so ВЕРТИКАЛЬНЫЙ precedes ВСостав and Варианты, and текст, with a
    /// lowercase first letter, comes last. Many of these members repeat the text of an earlier
    /// Latin-named member, such as Да, Нет and Сохранить.
    /// </summary>
    [DefaultLocalizeValueAttribute("Адрес В интернет")]
    АдресВИнтернет,
    [DefaultLocalizeValueAttribute("Андроид")]
    Андроид,
    [DefaultLocalizeValueAttribute("Арматура")]
    Арматура,
    [DefaultLocalizeValueAttribute("Артикул")]
    Артикул,
    [DefaultLocalizeValueAttribute("Атрибутная надпись")]
    АтрибутнаяНадпись,
    [DefaultLocalizeValueAttribute("База")]
    База,
    [DefaultLocalizeValueAttribute("База данных")]
    База_данных,
    /// <summary>
    /// База_данных and БазаДанных carry the same text База данных.
    /// </summary>
    [DefaultLocalizeValueAttribute("База данных")]
    БазаДанных,
    [DefaultLocalizeValueAttribute("Без имени")]
    БезИмени,
    [DefaultLocalizeValueAttribute("Больше не")]
    БольшеНе,
    /// <summary>
    /// ВЕРТИКАЛЬНЫЙ and ГОРИЗОНТАЛЬНЫЙ hold the masculine forms, while Вертикальное and
    /// Горизонтальное earlier hold the neuter forms.
    /// </summary>
    [DefaultLocalizeValueAttribute("Вертикальный")]
    ВЕРТИКАЛЬНЫЙ,
    [DefaultLocalizeValueAttribute("В состав")]
    ВСостав,
    [DefaultLocalizeValueAttribute("В спецификации")]
    ВСпецификации,
    [DefaultLocalizeValueAttribute("Варианты исполнения")]
    ВариантыИсполнения,
    [DefaultLocalizeValueAttribute("Ввод")]
    Ввод,
    [DefaultLocalizeValueAttribute("Веб ссылка")]
    ВебСсылка,
    [DefaultLocalizeValueAttribute("Веб ссылка на поле производителя")]
    ВебСсылкаНаПолеПроизводителя,
    [DefaultLocalizeValueAttribute("Ведомость документов")]
    ВедомостьДокументов,
    [DefaultLocalizeValueAttribute("Ведомость рабочих чертежей основного комплекта")]
    ВедомостьРабочихЧертежейОсновногоКомплекта,
    [DefaultLocalizeValueAttribute("Ведомость эскизных проектов")]
    ВедомостьЭскизныхПроектов,
    [DefaultLocalizeValueAttribute("Ведомостьобъемовработ")]
    Ведомостьобъемовработ,
    [DefaultLocalizeValueAttribute("Величина")]
    Величина,
    [DefaultLocalizeValueAttribute("Вентиляция")]
    Вентиляция,
    [DefaultLocalizeValueAttribute("Версия клиента")]
    ВерсияКлиента,
    [DefaultLocalizeValueAttribute("Вертикальные объекты")]
    ВертикальныеОбъекты,
    [DefaultLocalizeValueAttribute("Верх")]
    Верх,
    [DefaultLocalizeValueAttribute("Верхняя отметка")]
    ВерхняяОтметка,
    [DefaultLocalizeValueAttribute("Верхняя точка места выпуска стояка")]
    ВерхняяТочкаМестаВыпускаСтояка,
    [DefaultLocalizeValueAttribute("Вес")]
    Вес,
    [DefaultLocalizeValueAttribute("Вид 3 D pascal")]
    Вид3DPascal,
    [DefaultLocalizeValueAttribute("Вид node")]
    ВидNode,
    [DefaultLocalizeValueAttribute("Включать В спецификацию")]
    ВключатьВСпецификацию,
    [DefaultLocalizeValueAttribute("Включить В работу")]
    ВключитьВРаботу,
    [DefaultLocalizeValueAttribute("Включить В спецификацию")]
    ВключитьВСпецификацию,
    [DefaultLocalizeValueAttribute("Вместе С выгрузкой спецификаций")]
    ВместеСВыгрузкойСпецификаций,
    [DefaultLocalizeValueAttribute("Внешние месторасположения")]
    Внешние_месторасположения,
    [DefaultLocalizeValueAttribute("Внимание как")]
    ВниманиеКак__,
    [DefaultLocalizeValueAttribute("Внутренние месторасположения")]
    Внутренние_месторасположения,
    [DefaultLocalizeValueAttribute("Вопрос")]
    Вопрос,
    [DefaultLocalizeValueAttribute("Вставить точку В контур")]
    ВставитьТочкуВКонтур,
    [DefaultLocalizeValueAttribute("Второстепенные свойства")]
    ВторостепенныеСвойства,
    [DefaultLocalizeValueAttribute("Входит в спецификацию")]
    Входит_в_спецификацию,
    [DefaultLocalizeValueAttribute("Вы действительно желаете очистить комплект")]
    Вы_действительно_желаете_очистить_комплект,
    [DefaultLocalizeValueAttribute("Вы хотите заменить существующие модули на новые")]
    Вы_хотите_заменить_существующие_модули_на_новые,
    [DefaultLocalizeValueAttribute("Выбернтесь тип области формирования")]
    Выбернтесь_тип_области_формирования,
    /// <summary>
    /// Выбрать repeats the text of Select.
    /// </summary>
    [DefaultLocalizeValueAttribute("Выбрать")]
    Выбрать,
    [DefaultLocalizeValueAttribute("Выбрать OK")]
    ВыбратьOK,
    [DefaultLocalizeValueAttribute("Выводить на печать")]
    Выводить_на_печать,
    [DefaultLocalizeValueAttribute("Выгрузка выполнена успешно документ не может быть открыт")]
    ВыгрузкаВыполненаУспешно_ДокументНеМожетБытьОткрыт,
    [DefaultLocalizeValueAttribute("Выгрузка выполнена успешно открыть документ")]
    ВыгрузкаВыполненаУспешно_ОткрытьДокумент,
    [DefaultLocalizeValueAttribute("Выделять по маске")]
    ВыделятьПоМаске,
    [DefaultLocalizeValueAttribute("Выйти из программы")]
    ВыйтиИзПрограммы,
    [DefaultLocalizeValueAttribute("Выноска")]
    Выноска,
    [DefaultLocalizeValueAttribute("Высота")]
    Высота,
    [DefaultLocalizeValueAttribute("Высота mm")]
    ВысотаMm,
    [DefaultLocalizeValueAttribute("Высота pascal")]
    ВысотаPascal,
    /// <summary>
    /// Высота_Мм holds Высота мм, while ВысотаMm mixes a Cyrillic word with Latin Mm and holds
    /// Высота mm.
    /// </summary>
    [DefaultLocalizeValueAttribute("Высота мм")]
    Высота_Мм,
    [DefaultLocalizeValueAttribute("Высота текста")]
    Высота_текста,
    [DefaultLocalizeValueAttribute("Высота верхнего конца")]
    ВысотаВерхнегоКонца,
    [DefaultLocalizeValueAttribute("Высота нижнего конца")]
    ВысотаНижнегоКонца,
    [DefaultLocalizeValueAttribute("Высота от родителя")]
    ВысотаОтРодителя,
    [DefaultLocalizeValueAttribute("Высота подвеса мм")]
    ВысотаПодвесаМм,
    [DefaultLocalizeValueAttribute("Высота текста")]
    ВысотаТекста,
    [DefaultLocalizeValueAttribute("Высота установки мм")]
    ВысотаУстановкиМм,
    [DefaultLocalizeValueAttribute("Высотные отметки")]
    ВысотныеОтметки,
    [DefaultLocalizeValueAttribute("Горизонтальный")]
    ГОРИЗОНТАЛЬНЫЙ,
    [DefaultLocalizeValueAttribute("Габаритно весовые параметры")]
    Габаритно_весовые_параметры,
    [DefaultLocalizeValueAttribute("Габаритныеразмеры")]
    Габаритныеразмеры,
    [DefaultLocalizeValueAttribute("Габариты")]
    Габариты,
    [DefaultLocalizeValueAttribute("Габариты pascal")]
    ГабаритыPascal,
    [DefaultLocalizeValueAttribute("Геометрия")]
    Геометрия,
    [DefaultLocalizeValueAttribute("Геометрия 02")]
    Геометрия_02,
    [DefaultLocalizeValueAttribute("Гидравлика")]
    Гидравлика,
    [DefaultLocalizeValueAttribute("Гл")]
    Гл,
    [DefaultLocalizeValueAttribute("Главная")]
    Главная,
    [DefaultLocalizeValueAttribute("Глубина")]
    Глубина,
    /// <summary>
    /// Глубина_Мм and Глубина_мм differ only in the case of one letter and carry the same text
    /// Глубина мм.
    /// </summary>
    [DefaultLocalizeValueAttribute("Глубина мм")]
    Глубина_Мм,
    [DefaultLocalizeValueAttribute("Глубина мм")]
    Глубина_мм,
    [DefaultLocalizeValueAttribute("Граница ext")]
    ГраницаExt,
    [DefaultLocalizeValueAttribute("Граф 3 Д вид")]
    Граф3ДВид,
    [DefaultLocalizeValueAttribute("Группа команды блока")]
    ГруппаКомандыБлока,
    /// <summary>
    /// Да repeats the text of Yes.
    /// </summary>
    [DefaultLocalizeValueAttribute("Да")]
    Да,
    [DefaultLocalizeValueAttribute("Данные")]
    Данные,
    [DefaultLocalizeValueAttribute("Данные проекта")]
    ДанныеПроекта,
    [DefaultLocalizeValueAttribute("Дб")]
    Дб,
    [DefaultLocalizeValueAttribute("Девелоперские")]
    Девелоперские,
    [DefaultLocalizeValueAttribute("Действие")]
    Действие,
    [DefaultLocalizeValueAttribute("Действие добавить")]
    Действие_Добавить,
    [DefaultLocalizeValueAttribute("Действие удалить")]
    Действие_Удалить,
    [DefaultLocalizeValueAttribute("Дек авто номер документа")]
    ДекАвтоНомерДокумента,
    [DefaultLocalizeValueAttribute("Демарк спец Т")]
    ДемаркСпецТ,
    [DefaultLocalizeValueAttribute("Деталировка")]
    Деталировка,
    [DefaultLocalizeValueAttribute("Деталь")]
    Деталь,
    [DefaultLocalizeValueAttribute("Диаметр")]
    Диаметр,
    [DefaultLocalizeValueAttribute("Динамичнаяемкость")]
    Динамичнаяемкость,
    [DefaultLocalizeValueAttribute("Длина")]
    Длина,
    [DefaultLocalizeValueAttribute("Длина pascal")]
    ДлинаPascal,
    /// <summary>
    /// Длина_М, Длина_Метры, Длина_Миллиметры and Длина_мм hold four different texts. Длина_М and
    /// Длина_мм differ in both the letter after the underscore and its case.
    /// </summary>
    [DefaultLocalizeValueAttribute("Длина М")]
    Длина_М,
    [DefaultLocalizeValueAttribute("Длина метры")]
    Длина_Метры,
    [DefaultLocalizeValueAttribute("Длина миллиметры")]
    Длина_Миллиметры,
    [DefaultLocalizeValueAttribute("Длина мм")]
    Длина_мм,
    [DefaultLocalizeValueAttribute("До соединителя")]
    ДоСоединителя,
    [DefaultLocalizeValueAttribute("Добавить")]
    Добавить,
    [DefaultLocalizeValueAttribute("Добавить вершину трассы")]
    Добавить_вершину_трассы,
    [DefaultLocalizeValueAttribute("Документ")]
    Документ,
    [DefaultLocalizeValueAttribute("Документация")]
    Документация,
    [DefaultLocalizeValueAttribute("Доп")]
    Доп,
    [DefaultLocalizeValueAttribute("Дополнительно")]
    Дополнительно,
    [DefaultLocalizeValueAttribute("Дополнительные атрибуты")]
    ДополнительныеАтрибуты,
    [DefaultLocalizeValueAttribute("Допустимые значения")]
    ДопустимыеЗначения,
    [DefaultLocalizeValueAttribute("Доступно только В коммерческой версии программного")]
    ДоступноТолькоВКоммерческойВерсииПрограммного,
    [DefaultLocalizeValueAttribute("Другое")]
    Другое,
    [DefaultLocalizeValueAttribute("Другое обозначение поспецификации")]
    ДругоеОбозначениеПоспецификации,
    [DefaultLocalizeValueAttribute("Дублировать")]
    Дублировать,
    [DefaultLocalizeValueAttribute("Единицы измерений")]
    ЕдиницыИзмерений,
    [DefaultLocalizeValueAttribute("Есть рамка")]
    ЕстьРамка,
    [DefaultLocalizeValueAttribute("Есть рамка вокруг надписи")]
    ЕстьРамкаВокругНадписи,
    [DefaultLocalizeValueAttribute("Жигг")]
    Жигг,
    [DefaultLocalizeValueAttribute("Заводская информация")]
    ЗаводскаяИнформация_,
    [DefaultLocalizeValueAttribute("Заголовок")]
    Заголовок,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров габариты")]
    ЗаголовокГруппыПараметров_Габариты,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров классификационные")]
    ЗаголовокГруппыПараметров_Классификационные,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров мехсвойства")]
    ЗаголовокГруппыПараметров_Мехсвойства,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров общее")]
    ЗаголовокГруппыПараметров_Общее,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров отключаемая цепь")]
    ЗаголовокГруппыПараметров_ОтключаемаяЦепь,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров размещение")]
    ЗаголовокГруппыПараметров_Размещение,
    [DefaultLocalizeValueAttribute("Заголовок группы параметров технические")]
    ЗаголовокГруппыПараметров_Технические,
    [DefaultLocalizeValueAttribute("Заголовок документа")]
    ЗаголовокДокумента,
    [DefaultLocalizeValueAttribute("Задавать высоту прокладки из исходного объекта")]
    ЗадаватьВысотуПрокладкиИзИсходногоОбъекта,
    [DefaultLocalizeValueAttribute("Закрыть окно")]
    ЗакрытьОкно,
    [DefaultLocalizeValueAttribute("Заметка")]
    Заметка,
    [DefaultLocalizeValueAttribute("Замыкать помещения из IFC файла")]
    ЗамыкатьПомещенияИзIFCФайла,
    [DefaultLocalizeValueAttribute("Замыкать помещения из revit")]
    ЗамыкатьПомещенияИзRevit,
    [DefaultLocalizeValueAttribute("Замыкать помещения из revit трубой")]
    ЗамыкатьПомещенияИзRevitТрубой,
    [DefaultLocalizeValueAttribute("Замыкать помещения из контуров EVOS")]
    ЗамыкатьПомещенияИзКонтуровEVOS,
    [DefaultLocalizeValueAttribute("Зарегистрирована")]
    Зарегистрирована,
    [DefaultLocalizeValueAttribute("Значение")]
    Значение,
    [DefaultLocalizeValueAttribute("ИД базы данных")]
    ИД_базы_данных,
    [DefaultLocalizeValueAttribute("Идентификатор")]
    Идентификатор,
    [DefaultLocalizeValueAttribute("Идентификатор БД")]
    ИдентификаторБД,
    [DefaultLocalizeValueAttribute("Идентификаторы")]
    Идентификаторы,
    [DefaultLocalizeValueAttribute("Идентификация")]
    Идентификация,
    [DefaultLocalizeValueAttribute("Иерархический просмотр нескольких деревьев")]
    ИерархическийПросмотрНесколькихДеревьев,
    [DefaultLocalizeValueAttribute("Из эвос коммуникации")]
    Из_Эвос_Коммуникации,
    [DefaultLocalizeValueAttribute("Изготовитель")]
    Изготовитель,
    [DefaultLocalizeValueAttribute("Изменить")]
    Изменить,
    [DefaultLocalizeValueAttribute("Изменить ориентацию трасс на команда быстрого меню")]
    ИзменитьОриентациюТрасс_НаКомандаБыстрогоМеню,
    [DefaultLocalizeValueAttribute("Изображение")]
    Изображение,
    [DefaultLocalizeValueAttribute("Изображение pascal")]
    ИзображениеPascal,
    [DefaultLocalizeValueAttribute("Изображения")]
    Изображения,
    [DefaultLocalizeValueAttribute("Имя")]
    Имя,
    [DefaultLocalizeValueAttribute("Имя категория")]
    Имя_Категория,
    /// <summary>
    /// Имя_слоя and ИмяСлоя both repeat the text of LayerName.
    /// </summary>
    [DefaultLocalizeValueAttribute("Имя слоя")]
    Имя_слоя,
    [DefaultLocalizeValueAttribute("Имя графического")]
    ИмяГрафического,
    [DefaultLocalizeValueAttribute("Имя инструмента")]
    ИмяИнструмента,
    [DefaultLocalizeValueAttribute("Имя каталога")]
    ИмяКаталога,
    [DefaultLocalizeValueAttribute("Имя листа")]
    ИмяЛиста,
    [DefaultLocalizeValueAttribute("Имя матрицы вставки")]
    ИмяМатрицыВставки,
    [DefaultLocalizeValueAttribute("Имя наполнения")]
    ИмяНаполнения,
    [DefaultLocalizeValueAttribute("Имя объекта")]
    ИмяОбъекта,
    [DefaultLocalizeValueAttribute("Имя поля")]
    ИмяПоля,
    [DefaultLocalizeValueAttribute("Имя приложения")]
    ИмяПриложения,
    [DefaultLocalizeValueAttribute("Имя сборки")]
    ИмяСборки,
    [DefaultLocalizeValueAttribute("Имя слоя")]
    ИмяСлоя,
    [DefaultLocalizeValueAttribute("Имя типа")]
    ИмяТипа,
    [DefaultLocalizeValueAttribute("Имя фидера")]
    ИмяФидера,
    [DefaultLocalizeValueAttribute("Имя элемента на чертеже")]
    ИмяЭлементаНаЧертеже,
    [DefaultLocalizeValueAttribute("Инструменты подключения проводников")]
    ИнструментыПодключенияПроводников,
    [DefaultLocalizeValueAttribute("Интернет С сылка на info версию отдела И заменяемого компонента")]
    ИнтернетССылкаНаInfoВерсиюОтделаИЗаменяемогоКомпонента,
    [DefaultLocalizeValueAttribute("Информация")]
    Информация,
    [DefaultLocalizeValueAttribute("Информация pascal")]
    ИнформацияPascal,
    [DefaultLocalizeValueAttribute("Информация об объекте")]
    ИнформацияОбОбъекте,
    [DefaultLocalizeValueAttribute("Исключить точку из контура")]
    ИсключитьТочкуИзКонтура,
    [DefaultLocalizeValueAttribute("Исполнение")]
    Исполнение,
    [DefaultLocalizeValueAttribute("Исполнение И защита")]
    ИсполнениеИЗащита,
    [DefaultLocalizeValueAttribute("Использовать В спецификации")]
    ИспользоватьВСпецификации,
    [DefaultLocalizeValueAttribute("Исходные данные")]
    ИсходныеДанные,
    [DefaultLocalizeValueAttribute("К базе данных")]
    КБазеДанных,
    [DefaultLocalizeValueAttribute("Кабель провод новый")]
    КабельПроводНовый,
    [DefaultLocalizeValueAttribute("Картинка")]
    Картинка,
    [DefaultLocalizeValueAttribute("Карточки")]
    Карточки,
    [DefaultLocalizeValueAttribute("Каталог")]
    Каталог,
    [DefaultLocalizeValueAttribute("Категория")]
    Категория,
    [DefaultLocalizeValueAttribute("Категория 0 общие")]
    Категория0_Общие,
    [DefaultLocalizeValueAttribute("Категория 3 параметры")]
    Категория3_Параметры,
    /// <summary>
    /// Категория_ repeats the text of Категория and of Category.
    /// </summary>
    [DefaultLocalizeValueAttribute("Категория")]
    Категория_,
    [DefaultLocalizeValueAttribute("Категория внешний вид слоя")]
    Категория_Внешний_вид_слоя,
    [DefaultLocalizeValueAttribute("Категория высота")]
    Категория_Высота,
    [DefaultLocalizeValueAttribute("Категория глубина")]
    Категория_Глубина,
    [DefaultLocalizeValueAttribute("Категория графика")]
    Категория_Графика,
    [DefaultLocalizeValueAttribute("Категория имя слоя")]
    Категория_Имя_слоя,
    [DefaultLocalizeValueAttribute("Категория общие свойства")]
    Категория_ОбщиеСвойства,
    [DefaultLocalizeValueAttribute("Категория общие свойства 0")]
    Категория_ОбщиеСвойства0,
    [DefaultLocalizeValueAttribute("Категория общие свойства 1")]
    Категория_ОбщиеСвойства1,
    [DefaultLocalizeValueAttribute("Категория разрешить печать этого слоя")]
    Категория_Разрешить_печать_этого_слоя,
    [DefaultLocalizeValueAttribute("Категория расположение")]
    Категория_Расположение,
    [DefaultLocalizeValueAttribute("Категория толщина линии на слое")]
    Категория_Толщина_линии_на_слое,
    [DefaultLocalizeValueAttribute("Категория ширина")]
    Категория_Ширина,
    [DefaultLocalizeValueAttribute("Кдф под картинку")]
    КдфПодКартинку,
    [DefaultLocalizeValueAttribute("Класификатор код")]
    КласификаторКод,
    [DefaultLocalizeValueAttribute("Класс средства измерений")]
    КлассСредстваИзмерений,
    [DefaultLocalizeValueAttribute("Классификатор pascal")]
    КлассификаторPascal,
    [DefaultLocalizeValueAttribute("Классификаторы")]
    Классификаторы,
    [DefaultLocalizeValueAttribute("Классификационный код")]
    КлассификационныйКод,
    [DefaultLocalizeValueAttribute("Классификация")]
    Классификация,
    [DefaultLocalizeValueAttribute("Кнопка закрыть LTTT закрыть Т закрыть закрыть")]
    Кнопка___Закрыть_LTTT___Закрыть_ТЗакрыть___Закрыть_,
    [DefaultLocalizeValueAttribute("Код")]
    Код,
    [DefaultLocalizeValueAttribute("Код ETM")]
    КодETM,
    [DefaultLocalizeValueAttribute("Код pascal")]
    КодPascal,
    [DefaultLocalizeValueAttribute("Код для синхронизации с ЭТМ")]
    Код_для_синхронизации_с_ЭТМ,
    [DefaultLocalizeValueAttribute("Код изготовителя")]
    Код_изготовителя,
    [DefaultLocalizeValueAttribute("Код классификатора")]
    Код_классификатора,
    [DefaultLocalizeValueAttribute("Код для автоматической спецификации")]
    КодДляАвтоматическойСпецификации,
    [DefaultLocalizeValueAttribute("Код завода")]
    КодЗавода,
    [DefaultLocalizeValueAttribute("Код из базы данных")]
    КодИзБазыДанных,
    [DefaultLocalizeValueAttribute("Код классификатора")]
    КодКлассификатора,
    [DefaultLocalizeValueAttribute("Код ксему компас")]
    КодКсему_Компас,
    [DefaultLocalizeValueAttribute("Код материала")]
    КодМатериала,
    [DefaultLocalizeValueAttribute("Код разработки")]
    КодРазработки,
    [DefaultLocalizeValueAttribute("Код ЭМ")]
    КодЭМ,
    [DefaultLocalizeValueAttribute("Код этм")]
    КодЭтм,
    [DefaultLocalizeValueAttribute("Коды И локализация")]
    КодыИЛокализация,
    [DefaultLocalizeValueAttribute("Коды классификаторов")]
    КодыКлассификаторов,
    [DefaultLocalizeValueAttribute("Количество")]
    Количество,
    [DefaultLocalizeValueAttribute("Количество объектов")]
    Количество_объектов_,
    [DefaultLocalizeValueAttribute("Комментарий")]
    Комментарий,
    [DefaultLocalizeValueAttribute("Коммутационное оборудование 1")]
    КоммутационноеОборудование1,
    [DefaultLocalizeValueAttribute("Коммутация")]
    Коммутация,
    [DefaultLocalizeValueAttribute("Компас студия")]
    КомпасСтудия,
    [DefaultLocalizeValueAttribute("Компасна заголовок редактора {0}")]
    КомпаснаЗаголовокРедактора,
    [DefaultLocalizeValueAttribute("Комплект")]
    Комплект,
    [DefaultLocalizeValueAttribute("Комплектации шкафов")]
    КомплектацииШкафов,
    [DefaultLocalizeValueAttribute("Комплектация")]
    Комплектация,
    [DefaultLocalizeValueAttribute("Компьютерный объект")]
    КомпьютерныйОбъект,
    [DefaultLocalizeValueAttribute("Конструктив обозначение")]
    КонструктивОбозначение,
    [DefaultLocalizeValueAttribute("Конструктивная информация")]
    КонструктивнаяИнформация_,
    [DefaultLocalizeValueAttribute("Конструктивные")]
    Конструктивные,
    [DefaultLocalizeValueAttribute("Конструкторский документ")]
    КонструкторскийДокумент,
    [DefaultLocalizeValueAttribute("Конструкция")]
    Конструкция,
    [DefaultLocalizeValueAttribute("Контур помещения")]
    КонтурПомещения,
    [DefaultLocalizeValueAttribute("Копировать")]
    Копировать,
    [DefaultLocalizeValueAttribute("Корректно")]
    Корректно,
    [DefaultLocalizeValueAttribute("Крепление")]
    Крепление,
    [DefaultLocalizeValueAttribute("Линии полки")]
    ЛинииПолки,
    [DefaultLocalizeValueAttribute("Лицензия не соответствует требованиям команды")]
    ЛицензияНеСоответствуетТребованиямКоманды,
    [DefaultLocalizeValueAttribute("Локальное правило слоя")]
    ЛокальноеПравилоСлоя,
    [DefaultLocalizeValueAttribute("Макромодель")]
    Макромодель,
    [DefaultLocalizeValueAttribute("Марка")]
    Марка,
    [DefaultLocalizeValueAttribute("Маркирована маской")]
    МаркированаМаской,
    [DefaultLocalizeValueAttribute("Маркировать")]
    Маркировать,
    [DefaultLocalizeValueAttribute("Маркировка")]
    Маркировка,
    [DefaultLocalizeValueAttribute("Маршрутизатор")]
    Маршрутизатор,
    [DefaultLocalizeValueAttribute("Масса")]
    Масса,
    [DefaultLocalizeValueAttribute("Масса pascal")]
    МассаPascal,
    /// <summary>
    /// Масса_Кг and Масса_кг differ only in the case of one letter and share the text Масса кг.
    /// </summary>
    [DefaultLocalizeValueAttribute("Масса кг")]
    Масса_Кг,
    [DefaultLocalizeValueAttribute("Масса кг")]
    Масса_кг,
    [DefaultLocalizeValueAttribute("Мастер подключения")]
    МастерПодключения,
    [DefaultLocalizeValueAttribute("Места")]
    Места,
    [DefaultLocalizeValueAttribute("Механические параметры")]
    МеханическиеПараметры,
    [DefaultLocalizeValueAttribute("Мин покрытие")]
    МинПокрытие,
    [DefaultLocalizeValueAttribute("Миниатюра")]
    Миниатюра,
    [DefaultLocalizeValueAttribute("Многострочная")]
    Многострочная,
    [DefaultLocalizeValueAttribute("Модель")]
    Модель,
    [DefaultLocalizeValueAttribute("Монтажная высота мм")]
    МонтажнаяВысота_Мм,
    [DefaultLocalizeValueAttribute("Н контроль")]
    НКонтроль,
    [DefaultLocalizeValueAttribute("Надпись сайт")]
    НадписьСайт,
    [DefaultLocalizeValueAttribute("Название")]
    Название,
    [DefaultLocalizeValueAttribute("Название не задано")]
    НазваниеНеЗадано,
    [DefaultLocalizeValueAttribute("Наименование")]
    Наименование,
    [DefaultLocalizeValueAttribute("Наименование pascal")]
    НаименованиеPascal,
    [DefaultLocalizeValueAttribute("Наименование документа")]
    НаименованиеДокумента,
    [DefaultLocalizeValueAttribute("Наименование документа В штампе")]
    НаименованиеДокументаВШтампе,
    [DefaultLocalizeValueAttribute("Наименованиеобъекта")]
    Наименованиеобъекта,
    [DefaultLocalizeValueAttribute("Например 1 5")]
    Например_1_5,
    [DefaultLocalizeValueAttribute("Настройки")]
    Настройки,
    [DefaultLocalizeValueAttribute("Настройки нет путь")]
    НастройкиНетПуть,
    [DefaultLocalizeValueAttribute("Не зарегистрирована")]
    НеЗарегистрирована,
    [DefaultLocalizeValueAttribute("Не корректно")]
    НеКорректно,
    /// <summary>
    /// The text ends in {0} and needs one argument.
    /// НеНайденФайлШаблона_0___НеобходимоПроверитьКорректностьВыбранногоШаблонаИОбновитьДокумент
    /// takes the same argument inside quotes and adds a second line.
    /// </summary>
    [DefaultLocalizeValueAttribute("Не найден шаблон {0}")]
    НеНайденШаблон_0_,
    [DefaultLocalizeValueAttribute("Неактивный")]
    Неактивный,
    /// <summary>
    /// The name does not mark it, but the text contains {0} before its end, so formatting needs one
    /// argument.
    /// </summary>
    [DefaultLocalizeValueAttribute("Невозможно добавить модуль в позицию {0}")]
    Невозможно_добавить_модуль_в_позицию,
    /// <summary>
    /// Нет repeats the text of No.
    /// </summary>
    [DefaultLocalizeValueAttribute("Нет")]
    Нет,
    [DefaultLocalizeValueAttribute("Нет LTTT нет Т нет нет")]
    Нет_LTTT___Нет_ТНет___Нет_,
    [DefaultLocalizeValueAttribute("Нет потребителей")]
    Нет_потребителей,
    [DefaultLocalizeValueAttribute("Ниженняя точка места выпуска стояка")]
    НиженняяТочкаМестаВыпускаСтояка,
    [DefaultLocalizeValueAttribute("Нижняя отметка верхнего")]
    НижняяОтметкаВерхнего,
    [DefaultLocalizeValueAttribute("Низ")]
    Низ,
    [DefaultLocalizeValueAttribute("Номер")]
    Номер,
    [DefaultLocalizeValueAttribute("Номер документа")]
    НомерДокумента,
    [DefaultLocalizeValueAttribute("Номер изделия")]
    НомерИзделия,
    [DefaultLocalizeValueAttribute("Номер модуля")]
    НомерМодуля,
    [DefaultLocalizeValueAttribute("Номер сертификата")]
    НомерСертификата,
    [DefaultLocalizeValueAttribute("Нормативн тех документ")]
    НормативнТехДокумент,
    /// <summary>
    /// Нормативный_документ and НормативныйДокумент both repeat the text of NormativeDocument.
    /// </summary>
    [DefaultLocalizeValueAttribute("Нормативный документ")]
    Нормативный_документ,
    [DefaultLocalizeValueAttribute("Нормативный документ")]
    НормативныйДокумент,
    [DefaultLocalizeValueAttribute("Нормативный документ pascal")]
    НормативныйДокументPascal,
    [DefaultLocalizeValueAttribute("Нормативный контроль")]
    НормативныйКонтроль,
    /// <summary>
    /// ОБНОВЛЕНИЕ_ОТЧЕТА is written in capitals, so it sorts before the names that begin Об.
    /// </summary>
    [DefaultLocalizeValueAttribute("Обновление отчета")]
    ОБНОВЛЕНИЕ_ОТЧЕТА,
    [DefaultLocalizeValueAttribute("Общие")]
    ОБЩИЕ,
    [DefaultLocalizeValueAttribute("Обозначение")]
    Обозначение,
    [DefaultLocalizeValueAttribute("Обозначение ETM")]
    ОбозначениеETM,
    [DefaultLocalizeValueAttribute("Обозначение pascal")]
    ОбозначениеPascal,
    [DefaultLocalizeValueAttribute("Обозначение tm")]
    Обозначение_Tm,
    [DefaultLocalizeValueAttribute("Обозначение документации")]
    Обозначение_документации,
    [DefaultLocalizeValueAttribute("Обозначение В проекте")]
    ОбозначениеВПроекте,
    [DefaultLocalizeValueAttribute("Обозначение высоты места установки")]
    ОбозначениеВысотыМестаУстановки,
    [DefaultLocalizeValueAttribute("Обозначение для ETM pascal")]
    ОбозначениеДляETMPascal,
    [DefaultLocalizeValueAttribute("Обозначение для спецификации")]
    ОбозначениеДляСпецификации,
    [DefaultLocalizeValueAttribute("Обозначение документа")]
    ОбозначениеДокумента,
    [DefaultLocalizeValueAttribute("Обозначение слоя")]
    ОбозначениеСлоя,
    [DefaultLocalizeValueAttribute("Обозначение условного")]
    ОбозначениеУсловного,
    [DefaultLocalizeValueAttribute("Обозначения")]
    Обозначения,
    [DefaultLocalizeValueAttribute("Оборудование")]
    Оборудование,
    [DefaultLocalizeValueAttribute("Обою общие")]
    Обою_общие,
    [DefaultLocalizeValueAttribute("Образ 3 D")]
    Образ3D,
    [DefaultLocalizeValueAttribute("Общая")]
    Общая,
    [DefaultLocalizeValueAttribute("Общая информация")]
    ОбщаяИнформация,
    [DefaultLocalizeValueAttribute("Общее")]
    Общее,
    /// <summary>
    /// Общие and Общие_ share the text Общие, as does the capitalized ОБЩИЕ.
    /// </summary>
    [DefaultLocalizeValueAttribute("Общие")]
    Общие,
    [DefaultLocalizeValueAttribute("Общие pascal")]
    ОбщиеPascal,
    [DefaultLocalizeValueAttribute("Общие")]
    Общие_,
    /// <summary>
    /// ОбщиеПараметры and ОбщиеПараметры_ repeat the text of GeneralParameters.
    /// </summary>
    [DefaultLocalizeValueAttribute("Общие параметры")]
    ОбщиеПараметры,
    [DefaultLocalizeValueAttribute("Общие параметры")]
    ОбщиеПараметры_,
    [DefaultLocalizeValueAttribute("Общие св")]
    ОбщиеСв,
    [DefaultLocalizeValueAttribute("Общие свойства")]
    ОбщиеСвойства,
    [DefaultLocalizeValueAttribute("Общие характеристики радиатора")]
    ОбщиеХарактеристикиРадиатора,
    [DefaultLocalizeValueAttribute("Общие элементы интерфейса имя")]
    ОбщиеЭлементыИнтерфейса_Имя,
    [DefaultLocalizeValueAttribute("Объект")]
    Объект,
    [DefaultLocalizeValueAttribute("Объект определяет локальные правила автоматического выбора слоя")]
    ОбъектОпределяетЛокальныеПравилаАвтоматическогоВыбораСлоя,
    [DefaultLocalizeValueAttribute("Объект схемы УГО элемент")]
    ОбъектСхемыУГО_Элемент,
    [DefaultLocalizeValueAttribute("Объекты")]
    Объекты,
    [DefaultLocalizeValueAttribute("Одиночный")]
    Одиночный,
    [DefaultLocalizeValueAttribute("Ок")]
    Ок,
    [DefaultLocalizeValueAttribute("Окружающая среда")]
    Окружающая_Среда,
    [DefaultLocalizeValueAttribute("Операция не выполнена")]
    ОперацияНеВыполнена,
    [DefaultLocalizeValueAttribute("Описание")]
    Описание,
    [DefaultLocalizeValueAttribute("Описание pascal")]
    ОписаниеPascal,
    [DefaultLocalizeValueAttribute("Описание компонента")]
    Описание_компонента,
    [DefaultLocalizeValueAttribute("Описание В спецификации")]
    ОписаниеВСпецификации,
    [DefaultLocalizeValueAttribute("Описание для спецификации pascal")]
    ОписаниеДляСпецификацииPascal,
    [DefaultLocalizeValueAttribute("Описание изделия")]
    ОписаниеИзделия,
    [DefaultLocalizeValueAttribute("Описание или наименование")]
    ОписаниеИлиНаименование,
    [DefaultLocalizeValueAttribute("Описание определяет видимость служебных слоев повышенной детализации")]
    ОписаниеОпределяетВидимостьСлужебныхСлоевПовышеннойДетализации,
    [DefaultLocalizeValueAttribute("Описание сайт")]
    ОписаниеСайт,
    [DefaultLocalizeValueAttribute("Описание свойств габариты")]
    ОписаниеСвойств_Габариты,
    [DefaultLocalizeValueAttribute("Описание соспецификации")]
    ОписаниеСоспецификации,
    [DefaultLocalizeValueAttribute("Описание спецификации")]
    ОписаниеСпецификации,
    /// <summary>
    /// Основное and Основное_ share the text Основное, and Основные_параметры and ОсновныеПараметры
    /// share Основные параметры.
    /// </summary>
    [DefaultLocalizeValueAttribute("Основное")]
    Основное,
    [DefaultLocalizeValueAttribute("Основное")]
    Основное_,
    [DefaultLocalizeValueAttribute("Основные")]
    Основные,
    [DefaultLocalizeValueAttribute("Основные параметры")]
    Основные_параметры,
    [DefaultLocalizeValueAttribute("Основные атрибуты")]
    ОсновныеАтрибуты,
    [DefaultLocalizeValueAttribute("Основные параметры")]
    ОсновныеПараметры,
    [DefaultLocalizeValueAttribute("Основные свойства")]
    ОсновныеСвойства,
    [DefaultLocalizeValueAttribute("Осноные параметры")]
    ОсноныеПараметры,
    [DefaultLocalizeValueAttribute("Особенности работы")]
    ОсобенностиРаботы,
    [DefaultLocalizeValueAttribute("Особые условия примениения")]
    ОсобыеУсловияПримениения,
    [DefaultLocalizeValueAttribute("От соединителя")]
    ОтСоединителя,
    [DefaultLocalizeValueAttribute("От соединителя марка")]
    ОтСоединителяМарка,
    [DefaultLocalizeValueAttribute("Открыть")]
    Открыть,
    /// <summary>
    /// Отмена repeats the text of Cancel.
    /// </summary>
    [DefaultLocalizeValueAttribute("Отмена")]
    Отмена,
    [DefaultLocalizeValueAttribute("Отмена cancel")]
    ОтменаCancel,
    [DefaultLocalizeValueAttribute("Отменить")]
    Отменить,
    [DefaultLocalizeValueAttribute("Отметки")]
    Отметки,
    [DefaultLocalizeValueAttribute("Отображать В бо М")]
    ОтображатьВБоМ,
    [DefaultLocalizeValueAttribute("Отображение")]
    Отображение,
    [DefaultLocalizeValueAttribute("Отсутствует")]
    Отсутствует,
    [DefaultLocalizeValueAttribute("Отчеты")]
    Отчеты,
    [DefaultLocalizeValueAttribute("Очистить все")]
    ОчиститьВсе,
    [DefaultLocalizeValueAttribute("Очистка")]
    Очистка,
    [DefaultLocalizeValueAttribute("Ошибка добавления модулей")]
    Ошибка_добавления_модулей,
    [DefaultLocalizeValueAttribute("Ошибка во время работы приложения")]
    ОшибкаВоВремяРаботыПриложения,
    [DefaultLocalizeValueAttribute("Ошибка возникшая во время выполнения запроса К базе")]
    ОшибкаВозникшаяВоВремяВыполненияЗапросаКБазе,
    [DefaultLocalizeValueAttribute("Ошибка заголовок")]
    ОшибкаЗаголовок,
    [DefaultLocalizeValueAttribute("ПСК ссылка")]
    ПСКСсылка,
    [DefaultLocalizeValueAttribute("Панель")]
    Панель,
    [DefaultLocalizeValueAttribute("Параметры")]
    Параметры,
    [DefaultLocalizeValueAttribute("Параметры расчета")]
    Параметры_расчета,
    [DefaultLocalizeValueAttribute("Параметры проверки")]
    ПараметрыПроверки,
    [DefaultLocalizeValueAttribute("Параметры проекта")]
    ПараметрыПроекта,
    [DefaultLocalizeValueAttribute("Паспорт")]
    Паспорт,
    [DefaultLocalizeValueAttribute("Перейти на сайт изготовителя")]
    Перейти_на_Сайт_Изготовителя,
    [DefaultLocalizeValueAttribute("Перемещение")]
    Перемещение,
    [DefaultLocalizeValueAttribute("По левому краю")]
    ПоЛевомуКраю,
    [DefaultLocalizeValueAttribute("По правому краю")]
    ПоПравомуКраю,
    [DefaultLocalizeValueAttribute("Повернуть")]
    Повернуть,
    [DefaultLocalizeValueAttribute("Повернуть вокруг оси Z")]
    Повернуть_Вокруг_Оси_Z,
    [DefaultLocalizeValueAttribute("Повернуть вдоль оси X")]
    Повернуть_вдоль_оси_X,
    [DefaultLocalizeValueAttribute("Повернуть вдоль оси Y")]
    Повернуть_вдоль_оси_Y,
    [DefaultLocalizeValueAttribute("Повернуть по оси X")]
    Повернуть_по_оси_X,
    [DefaultLocalizeValueAttribute("Повернуть по оси Y")]
    Повернуть_по_оси_Y,
    [DefaultLocalizeValueAttribute("Погонный метр")]
    ПогонныйМетр,
    [DefaultLocalizeValueAttribute("Подгруппа")]
    Подгруппа,
    [DefaultLocalizeValueAttribute("Подложка")]
    Подложка,
    [DefaultLocalizeValueAttribute("Подробный опыт ссылка")]
    ПодробныйОпыт_Ссылка,
    [DefaultLocalizeValueAttribute("Подстановка")]
    Подстановка,
    [DefaultLocalizeValueAttribute("Подстановка поля егобеззначений")]
    ПодстановкаПоляЕгобеззначений,
    [DefaultLocalizeValueAttribute("Подтверждение")]
    Подтверждение,
    [DefaultLocalizeValueAttribute("Подчеркивание")]
    Подчеркивание,
    [DefaultLocalizeValueAttribute("Позиционирование")]
    Позиционирование,
    [DefaultLocalizeValueAttribute("Позиция")]
    Позиция,
    [DefaultLocalizeValueAttribute("Позиция В спецификации")]
    ПозицияВСпецификации,
    [DefaultLocalizeValueAttribute("Поле")]
    Поле,
    [DefaultLocalizeValueAttribute("Полное наименование текст")]
    ПолноеНаименованиеТекст,
    [DefaultLocalizeValueAttribute("Положение")]
    Положение,
    [DefaultLocalizeValueAttribute("Поля ИОС ви В")]
    ПоляИОСВиВ,
    [DefaultLocalizeValueAttribute("Поменять направление")]
    Поменять_направление,
    [DefaultLocalizeValueAttribute("Правила рассчитанные на размещение видимой части надписи")]
    ПравилаРассчитанныеНаРазмещениеВидимойЧастиНадписи_,
    [DefaultLocalizeValueAttribute("Правила рассчитанные на размещение видимой части надписи В пространстве листа или модели И находящейся В слое надписи программы")]
    ПравилаРассчитанныеНаРазмещениеВидимойЧастиНадписиВПространствеЛистаИлиМоделиИНаходящейсяВСлое_НадписиПрограммы_,
    [DefaultLocalizeValueAttribute("Предупреждение")]
    Предупреждение,
    [DefaultLocalizeValueAttribute("При двойном нажатии открывается ссылка")]
    ПриДвойномНажатииОткрываетсяСсылка,
    [DefaultLocalizeValueAttribute("При установке")]
    ПриУстановке,
    [DefaultLocalizeValueAttribute("Прибор")]
    Прибор,
    [DefaultLocalizeValueAttribute("Приборы")]
    Приборы,
    [DefaultLocalizeValueAttribute("Приемник не предназначен для сохранения выбранных данных")]
    ПриемникНеПредназначенДляСохраненияВыбранныхДанных,
    [DefaultLocalizeValueAttribute("Признак печати слоя")]
    ПризнакПечатиСлоя,
    [DefaultLocalizeValueAttribute("Приложение pascal")]
    ПриложениеPascal,
    [DefaultLocalizeValueAttribute("Применить команду")]
    Применить_Команду,
    [DefaultLocalizeValueAttribute("Примечания")]
    Примечания,
    [DefaultLocalizeValueAttribute("Проверил")]
    Проверил,
    [DefaultLocalizeValueAttribute("Программа")]
    Программа,
    [DefaultLocalizeValueAttribute("Проект по ОПС")]
    ПроектПоОПС,
    [DefaultLocalizeValueAttribute("Производитель")]
    Производитель,
    [DefaultLocalizeValueAttribute("Производитель pascal")]
    ПроизводительPascal,
    [DefaultLocalizeValueAttribute("Производитель сайт")]
    Производитель_Сайт,
    [DefaultLocalizeValueAttribute("Производитель поставщик")]
    ПроизводительПоставщик,
    [DefaultLocalizeValueAttribute("Проставлять позицию В спец")]
    ПроставлятьПозициюВСпец,
    [DefaultLocalizeValueAttribute("Прочие")]
    Прочие,
    [DefaultLocalizeValueAttribute("Прочие команды")]
    ПрочиеКоманды,
    [DefaultLocalizeValueAttribute("Пусто")]
    Пусто,
    [DefaultLocalizeValueAttribute("Путь")]
    Путь,
    [DefaultLocalizeValueAttribute("Разбивка каталога pascal")]
    РазбивкаКаталогаPascal,
    [DefaultLocalizeValueAttribute("Разбить вершину")]
    Разбить_вершину,
    [DefaultLocalizeValueAttribute("Раздел")]
    Раздел,
    [DefaultLocalizeValueAttribute("Разделительные линии")]
    РазделительныеЛинии,
    [DefaultLocalizeValueAttribute("Размер")]
    Размер,
    [DefaultLocalizeValueAttribute("Размер шрифта")]
    РазмерШрифта,
    [DefaultLocalizeValueAttribute("Размеры")]
    Размеры,
    [DefaultLocalizeValueAttribute("Размеры для заказа")]
    РазмерыДляЗаказа,
    [DefaultLocalizeValueAttribute("Разметить по маске")]
    РазметитьПоМаске,
    [DefaultLocalizeValueAttribute("Размещать в слое типа зависимости по умолчанию с учетом его типа")]
    Размещать_в_слое_типа_зависимости_по_умолчанию_с_учетом_его_типа,
    [DefaultLocalizeValueAttribute("Размещение")]
    Размещение,
    [DefaultLocalizeValueAttribute("Разработал")]
    Разработал,
    [DefaultLocalizeValueAttribute("Разработчик")]
    Разработчик,
    [DefaultLocalizeValueAttribute("Расположение")]
    Расположение,
    [DefaultLocalizeValueAttribute("Расчет")]
    Расчет,
    [DefaultLocalizeValueAttribute("Расчетные параметры")]
    РасчетныеПараметры,
    [DefaultLocalizeValueAttribute("Расчетныепараметры")]
    Расчетныепараметры,
    [DefaultLocalizeValueAttribute("Расчеты")]
    Расчеты,
    /// <summary>
    /// Расчёт contains ё, whose code point is higher than that of е, so it sorts after Расчеты. The
    /// two names are distinct identifiers.
    /// </summary>
    [DefaultLocalizeValueAttribute("Расчёт")]
    Расчёт,
    [DefaultLocalizeValueAttribute("Расширенные настройки")]
    Расширенные_настройки,
    [DefaultLocalizeValueAttribute("Реверс")]
    Реверс,
    [DefaultLocalizeValueAttribute("Редактирование")]
    Редактирование,
    [DefaultLocalizeValueAttribute("Реквизиты")]
    Реквизиты,
    [DefaultLocalizeValueAttribute("Реквизиты шаблона не заполнены")]
    РеквизитыШаблонаНеЗаполнены,
    [DefaultLocalizeValueAttribute("Релиз клиента")]
    РелизКлиента,
    [DefaultLocalizeValueAttribute("СКС")]
    СКС,
    [DefaultLocalizeValueAttribute("Созданный В конструкторе")]
    СОЗДАННЫЙ_В_КОНСТРУКТОРЕ,
    [DefaultLocalizeValueAttribute("Сайт производителя")]
    СайтПроизводителя,
    [DefaultLocalizeValueAttribute("Свойства")]
    Свойства,
    [DefaultLocalizeValueAttribute("Свойства элемента")]
    СвойстваЭлемента,
    [DefaultLocalizeValueAttribute("Связать С базой данных")]
    СвязатьСБазойДанных,
    [DefaultLocalizeValueAttribute("Сервер WEB")]
    СерверWEB,
    [DefaultLocalizeValueAttribute("Серия")]
    Серия,
    [DefaultLocalizeValueAttribute("Серия pascal")]
    СерияPascal,
    [DefaultLocalizeValueAttribute("Серия П")]
    СерияП,
    [DefaultLocalizeValueAttribute("Сетевая среда")]
    Сетевая_среда,
    [DefaultLocalizeValueAttribute("Сеть")]
    Сеть,
    [DefaultLocalizeValueAttribute("Система")]
    Система,
    [DefaultLocalizeValueAttribute("Системны слои")]
    Системны_слои,
    [DefaultLocalizeValueAttribute("Скопировать")]
    Скопировать,
    [DefaultLocalizeValueAttribute("Скрывать фон")]
    СкрыватьФон,
    [DefaultLocalizeValueAttribute("Словарь истина")]
    Словарь_Истина,
    [DefaultLocalizeValueAttribute("Словарь ложь")]
    Словарь_Ложь,
    [DefaultLocalizeValueAttribute("Слои с типом зависимости от объекта")]
    Слои_с_типом_зависимости_от_объекта,
    [DefaultLocalizeValueAttribute("Слой")]
    Слой,
    [DefaultLocalizeValueAttribute("Слой корпуса")]
    СлойКорпуса,
    [DefaultLocalizeValueAttribute("Слой печатается на бумаге")]
    СлойПечатаетсяНаБумаге,
    [DefaultLocalizeValueAttribute("Слой трассы тиса")]
    СлойТрассыТиса,
    [DefaultLocalizeValueAttribute("Служебные")]
    Служебные,
    [DefaultLocalizeValueAttribute("Служебные слои выноски повышенной детализации")]
    СлужебныеСлоиВыноскиПовышеннойДетализации,
    [DefaultLocalizeValueAttribute("Служебный")]
    Служебный,
    [DefaultLocalizeValueAttribute("Смещение")]
    Смещение,
    [DefaultLocalizeValueAttribute("Согласования С другими организациями")]
    СогласованияСДругимиОрганизациями,
    [DefaultLocalizeValueAttribute("Содержимое")]
    Содержимое,
    [DefaultLocalizeValueAttribute("Создать новый элемент")]
    СоздатьНовыйЭлемент_,
    [DefaultLocalizeValueAttribute("Создать объект")]
    СоздатьОбъект,
    [DefaultLocalizeValueAttribute("Сообщение")]
    Сообщение,
    [DefaultLocalizeValueAttribute("Сортамент")]
    Сортамент,
    [DefaultLocalizeValueAttribute("Сортировка элементов")]
    Сортировка_элементов,
    [DefaultLocalizeValueAttribute("Состав")]
    Состав,
    [DefaultLocalizeValueAttribute("Состояние")]
    Состояние,
    /// <summary>
    /// Сохранить repeats the text of Save.
    /// </summary>
    [DefaultLocalizeValueAttribute("Сохранить")]
    Сохранить,
    [DefaultLocalizeValueAttribute("Специф")]
    Специф,
    [DefaultLocalizeValueAttribute("Спецификационное наименование")]
    СпецификационноеНаименование,
    [DefaultLocalizeValueAttribute("Спецификационное описание")]
    СпецификационноеОписание,
    [DefaultLocalizeValueAttribute("Спецификационное описание описание или наименование")]
    СпецификационноеОписаниеОписаниеИлиНаименование,
    [DefaultLocalizeValueAttribute("Спецификация")]
    Спецификация,
    [DefaultLocalizeValueAttribute("Специфицирование")]
    Специфицирование,
    [DefaultLocalizeValueAttribute("Специфичные после упаковки")]
    Специфичные_после_упаковки,
    [DefaultLocalizeValueAttribute("Список объектов удалить")]
    СписокОбъектовУдалить,
    [DefaultLocalizeValueAttribute("Способ выбора слоев линий носителей")]
    СпособВыбораСлоевЛинийНосителей,
    [DefaultLocalizeValueAttribute("Способ выбора слоев линий носителей описание")]
    СпособВыбораСлоевЛинийНосителейОписание,
    [DefaultLocalizeValueAttribute("Справочник")]
    Справочник,
    [DefaultLocalizeValueAttribute("Справочники группа управляющих памятью")]
    Справочники_ГруппаУправляющихПамятью,
    [DefaultLocalizeValueAttribute("Справочно")]
    Справочно,
    [DefaultLocalizeValueAttribute("Срабатывание")]
    Срабатывание,
    [DefaultLocalizeValueAttribute("Срокислужбы")]
    Срокислужбы,
    [DefaultLocalizeValueAttribute("Ссылка")]
    Ссылка,
    [DefaultLocalizeValueAttribute("Ссылка на сайт производителя")]
    Ссылка_на_сайт_производителя,
    [DefaultLocalizeValueAttribute("Ссылка на продукт")]
    СсылкаНаПродукт,
    [DefaultLocalizeValueAttribute("Ссылка на продукт описание")]
    СсылкаНаПродукт_Описание,
    [DefaultLocalizeValueAttribute("Ссылочные")]
    Ссылочные,
    [DefaultLocalizeValueAttribute("Стандарт")]
    Стандарт,
    [DefaultLocalizeValueAttribute("Стандартные команды")]
    СтандартныеКоманды,
    [DefaultLocalizeValueAttribute("Статичный текст")]
    Статичный_текст,
    [DefaultLocalizeValueAttribute("Стиль")]
    Стиль,
    [DefaultLocalizeValueAttribute("Стиль текста")]
    Стиль_текста,
    [DefaultLocalizeValueAttribute("Строение и свойства")]
    Строение_и_свойства,
    [DefaultLocalizeValueAttribute("Строка")]
    Строка,
    [DefaultLocalizeValueAttribute("Структура")]
    Структура,
    [DefaultLocalizeValueAttribute("Субэлементы И модули")]
    СубэлементыИМодули,
    [DefaultLocalizeValueAttribute("Схема")]
    Схема,
    [DefaultLocalizeValueAttribute("Схемы")]
    Схемы,
    [DefaultLocalizeValueAttribute("Сценарный объект")]
    СценарныйОбъект,
    [DefaultLocalizeValueAttribute("ТРАССЫ команды")]
    ТРАССЫ_Команды,
    [DefaultLocalizeValueAttribute("Таблица")]
    Таблица,
    [DefaultLocalizeValueAttribute("Тек раздел рыдактора базы данных значения хранятся В базе данных редакт")]
    ТекРазделРыдактораБазыДанныхЗначенияХранятсяВБазеДанныхРедакт,
    [DefaultLocalizeValueAttribute("Текст")]
    Текст,
    [DefaultLocalizeValueAttribute("Текст из базы данных")]
    Текст_из_базы_данных,
    [DefaultLocalizeValueAttribute("Тепловые")]
    Тепловые,
    [DefaultLocalizeValueAttribute("Теплопотери И зимний период эксплуатации")]
    ТеплопотериИЗимнийПериодЭксплуатации,
    [DefaultLocalizeValueAttribute("Технические")]
    Технические,
    [DefaultLocalizeValueAttribute("Технические характеристики")]
    Технические_характеристики,
    [DefaultLocalizeValueAttribute("Тип")]
    Тип,
    [DefaultLocalizeValueAttribute("Тип ext")]
    ТипExt,
    [DefaultLocalizeValueAttribute("Тип установки")]
    Тип_установки,
    [DefaultLocalizeValueAttribute("Тип графического обозначения")]
    ТипГрафическогоОбозначения,
    [DefaultLocalizeValueAttribute("Тип И наименование обозначения")]
    ТипИНаименованиеОбозначения,
    [DefaultLocalizeValueAttribute("Тип надписи")]
    ТипНадписи,
    [DefaultLocalizeValueAttribute("Тип объекта")]
    ТипОбъекта,
    [DefaultLocalizeValueAttribute("Тип стрелки")]
    ТипСтрелки,
    [DefaultLocalizeValueAttribute("Тип толщины линии")]
    ТипТолщиныЛинии,
    [DefaultLocalizeValueAttribute("Тип устройства")]
    ТипУстройства,
    [DefaultLocalizeValueAttribute("Толщина")]
    Толщина,
    [DefaultLocalizeValueAttribute("Толщина линий")]
    Толщина_линий,
    [DefaultLocalizeValueAttribute("Толщина линии")]
    ТолщинаЛинии,
    [DefaultLocalizeValueAttribute("Толщина линии слоя")]
    ТолщинаЛинииСлоя,
    [DefaultLocalizeValueAttribute("Точка 3 D X")]
    Точка3D_X,
    [DefaultLocalizeValueAttribute("Точка 3 D Y")]
    Точка3D_Y,
    [DefaultLocalizeValueAttribute("Точка 3 D Z")]
    Точка3D_Z,
    [DefaultLocalizeValueAttribute("Трасса")]
    Трасса,
    [DefaultLocalizeValueAttribute("Трехмерный вид")]
    Трехмерный_вид,
    [DefaultLocalizeValueAttribute("Трубопроводы")]
    Трубопроводы,
    [DefaultLocalizeValueAttribute("УРЛ иконке")]
    УРЛИконке,
    [DefaultLocalizeValueAttribute("Угол")]
    Угол,
    [DefaultLocalizeValueAttribute("Угол поворота В долях С часовой стрелки")]
    УголПоворотаВДоляхСЧасовойСтрелки,
    [DefaultLocalizeValueAttribute("Удалить")]
    Удалить,
    /// <summary>
    /// The text ends in {0} and needs one argument.
    /// </summary>
    [DefaultLocalizeValueAttribute("Укажите номер позиции или диапазон позиций для добавления {0}")]
    Укажите_номер_позиции_или_диапазон_позиций_для_добавления,
    [DefaultLocalizeValueAttribute("Укажите значения")]
    УкажитеЗначения,
    [DefaultLocalizeValueAttribute("Указатель по классификации")]
    УказательПоКлассификации,
    [DefaultLocalizeValueAttribute("Уклон")]
    Уклон,
    [DefaultLocalizeValueAttribute("Уклон трубопровода")]
    УклонТрубопровода,
    [DefaultLocalizeValueAttribute("Условия")]
    Условия,
    [DefaultLocalizeValueAttribute("Условия работы")]
    Условия_работы,
    [DefaultLocalizeValueAttribute("Условия эксплуатации")]
    УсловияЭксплуатации,
    [DefaultLocalizeValueAttribute("Условияэксплуатации")]
    Условияэксплуатации,
    [DefaultLocalizeValueAttribute("Утвердил")]
    Утвердил,
    [DefaultLocalizeValueAttribute("Учет в спецификации")]
    Учет_в_спецификации,
    [DefaultLocalizeValueAttribute("Учитывать в спецификации")]
    Учитывать_в_спецификации,
    [DefaultLocalizeValueAttribute("Учитывать В отчете")]
    УчитыватьВОтчете,
    [DefaultLocalizeValueAttribute("Учитывать В спецификации")]
    УчитыватьВСпецификации,
    [DefaultLocalizeValueAttribute("Файл")]
    Файл,
    [DefaultLocalizeValueAttribute("Файл не скопирован")]
    ФайлНеСкопирован,
    [DefaultLocalizeValueAttribute("Файл уже существует")]
    ФайлУжеСуществует,
    [DefaultLocalizeValueAttribute("Фидер вход")]
    ФидерВход,
    [DefaultLocalizeValueAttribute("Физические свойства")]
    ФизическиеСвойства,
    [DefaultLocalizeValueAttribute("Фильтровать")]
    Фильтровать,
    [DefaultLocalizeValueAttribute("Фитинги")]
    Фитинги,
    [DefaultLocalizeValueAttribute("Формат")]
    Формат,
    [DefaultLocalizeValueAttribute("Формат значения")]
    ФорматЗначения,
    [DefaultLocalizeValueAttribute("Функционал незагружен")]
    ФункционалНезагружен,
    [DefaultLocalizeValueAttribute("Функционал незагружен заголовок")]
    ФункционалНезагруженЗаголовок,
    [DefaultLocalizeValueAttribute("Характеристика")]
    Характеристика,
    [DefaultLocalizeValueAttribute("Характеристики")]
    Характеристики,
    [DefaultLocalizeValueAttribute("Характеристики pascal")]
    ХарактеристикиPascal,
    [DefaultLocalizeValueAttribute("Цвет")]
    Цвет,
    [DefaultLocalizeValueAttribute("Цвет на фасаде")]
    ЦветНаФасаде,
    [DefaultLocalizeValueAttribute("Цвет слоя")]
    ЦветСлоя,
    [DefaultLocalizeValueAttribute("Цвз описание свойства параметры веб ссылка i evos web link для описания веб ссылки")]
    ЦвзОписаниеСвойстваПараметрыВеб_Ссылка_iEvosWebLink_ДляОписанияВеб_Ссылки,
    [DefaultLocalizeValueAttribute("Число строк В колонке")]
    ЧислоСтрокВКолонке,
    [DefaultLocalizeValueAttribute("Шаблон")]
    Шаблон,
    [DefaultLocalizeValueAttribute("Шаблоны контекстных меню")]
    ШаблоныКонтекстныхМеню,
    [DefaultLocalizeValueAttribute("Ширина")]
    Ширина,
    [DefaultLocalizeValueAttribute("Ширина pascal")]
    ШиринаPascal,
    /// <summary>
    /// Ширина_Мм and Ширина_мм differ only in the case of one letter and share the text Ширина мм.
    /// </summary>
    [DefaultLocalizeValueAttribute("Ширина мм")]
    Ширина_Мм,
    [DefaultLocalizeValueAttribute("Ширина мм")]
    Ширина_мм,
    [DefaultLocalizeValueAttribute("Ширина линии")]
    ШиринаЛинии,
    [DefaultLocalizeValueAttribute("Шифр")]
    Шифр,
    [DefaultLocalizeValueAttribute("Шрифт")]
    Шрифт,
    [DefaultLocalizeValueAttribute("Щит")]
    Щит,
    [DefaultLocalizeValueAttribute("Экспортирование")]
    Экспортирование,
    [DefaultLocalizeValueAttribute("Электрика")]
    Электрика_,
    [DefaultLocalizeValueAttribute("Электрические")]
    Электрические,
    [DefaultLocalizeValueAttribute("Электрические параметры")]
    ЭлектрическиеПараметры,
    [DefaultLocalizeValueAttribute("Электрические свойства")]
    ЭлектрическиеСвойства,
    [DefaultLocalizeValueAttribute("Электроаппарат")]
    Электроаппарат,
    [DefaultLocalizeValueAttribute("Электроприемники расчет дополнительная информация")]
    ЭлектроприемникиРасчетДополнительнаяИнформация,
    [DefaultLocalizeValueAttribute("Электротехника")]
    Электротехника,
    [DefaultLocalizeValueAttribute("Электрошкаф для установки электротехнического оборудования")]
    ЭлектрошкафДляУстановкиЭлектротехническогоОборудования,
    [DefaultLocalizeValueAttribute("Элемент")]
    Элемент,
    [DefaultLocalizeValueAttribute("Элемент схемы")]
    Элемент_схемы,
    [DefaultLocalizeValueAttribute("Элемет картограммы или диаграммы")]
    ЭлеметКартограммыИлиДиаграммы,
    [DefaultLocalizeValueAttribute("Этаж")]
    Этаж,
    [DefaultLocalizeValueAttribute("Этаж абонента")]
    ЭтажАбонента,
    [DefaultLocalizeValueAttribute("Этажная отметка")]
    ЭтажнаяОтметка,
    [DefaultLocalizeValueAttribute("Этажный лист")]
    Этажный_лист,
    /// <summary>
    /// текст begins with a lowercase Cyrillic letter, which sorts last, and it repeats the text of
    /// Text and Текст.
    /// </summary>
    [DefaultLocalizeValueAttribute("Текст")]
    текст,
    /// <summary>
    /// From CatalogCode to the end, members are not in name order. They continue the implicit count
    /// after текст, so their values are the highest in the enum.
    /// </summary>
    [DefaultLocalizeValueAttribute("Catalog code")]
    CatalogCode,
    [DefaultLocalizeValueAttribute("Common parameters")]
    CommonParameters_Category,
    [DefaultLocalizeValueAttribute("Electrical")]
    Electrical_Category,
    /// <summary>
    /// Graphic3dView holds 3D view without a space, unlike _3D.
    /// </summary>
    [DefaultLocalizeValueAttribute("3D view")]
    Graphic3dView,
    /// <summary>
    /// HeightGabaritProp and WidthGabaritProp repeat the texts of HEIGHT and WIDTH.
    /// </summary>
    [DefaultLocalizeValueAttribute("Height")]
    HeightGabaritProp,
    /// <summary>
    /// InformationTab repeats the text of Information.
    /// </summary>
    [DefaultLocalizeValueAttribute("Information")]
    InformationTab,
    [DefaultLocalizeValueAttribute("Manufacturer site")]
    ManufacturerSite,
    [DefaultLocalizeValueAttribute("Manufacturer web site")]
    ManufacturerSiteDescription,
    [DefaultLocalizeValueAttribute("Width")]
    WidthGabaritProp,
    /// <summary>
    /// Безопасность is the only Cyrillic name among the English-texted members of this tail.
    /// </summary>
    [DefaultLocalizeValueAttribute("Безопасность")]
    Безопасность,
    [DefaultLocalizeValueAttribute("Additional information")]
    AdditionalInformation,
    [DefaultLocalizeValueAttribute("Specification attributes")]
    SpecAttribute,
    [DefaultLocalizeValueAttribute("Use in specification")]
    SpecUse,
    [DefaultLocalizeValueAttribute("User comment")]
    UserComment,
    [DefaultLocalizeValueAttribute("Display")]
    Display,
    [DefaultLocalizeValueAttribute("Video camera name")]
    VideoCameraName,
    [DefaultLocalizeValueAttribute("Characteristic")]
    Characteristic,
    [DefaultLocalizeValueAttribute("Classificator gessn")]
    ClassificatorGessn,
    [DefaultLocalizeValueAttribute("Commons")]
    Commons,
    [DefaultLocalizeValueAttribute("Hi res images")]
    HiResImages,
    [DefaultLocalizeValueAttribute("Manufacturer name")]
    ManufacturerName,
    [DefaultLocalizeValueAttribute("Manufacturer part number")]
    ManufacturerPartNumber,
    [DefaultLocalizeValueAttribute("Other information")]
    OtherInformation,
    [DefaultLocalizeValueAttribute("Overall dimensions")]
    OverallDimensions,
    [DefaultLocalizeValueAttribute("Series description")]
    SeriesDescription,
    [DefaultLocalizeValueAttribute("Short description")]
    ShortDescription,
    [DefaultLocalizeValueAttribute("Technical characteristics")]
    TechnicalCharacteristics,
    /// <summary>
    /// Правка is the last member and has the highest value. A trailing comma after the last member
    /// is allowed in C#, so a member appended below it takes the next number without any edit to
    /// this line.
    /// </summary>
    [DefaultLocalizeValueAttribute("Правка")]
    Правка,
  }
}
