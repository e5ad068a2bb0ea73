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
    [DefaultLocalizeValueAttribute("Запуск")]
    Запуск,
    [DefaultLocalizeValueAttribute("Да")]
    Yes,
    [DefaultLocalizeValueAttribute("Нет")]
    No,
    [DefaultLocalizeValueAttribute("Характеристики")]
    Characteristics,
    [DefaultLocalizeValueAttribute("Обновить")]
    Обновить,
    [DefaultLocalizeValueAttribute("Технические данные")]
    TechnicalData,
    [DefaultLocalizeValueAttribute("Свойства")]
    Properties,
    [DefaultLocalizeValueAttribute("Свойства объектов")]
    AllProperties,
    [DefaultLocalizeValueAttribute("Страница свойств")]
    PropertiesPage,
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
    [DefaultLocalizeValueAttribute("Общие параметры")]
    GeneralParameters,
    [DefaultLocalizeValueAttribute("Классификатор")]
    Сlassifier,
    [DefaultLocalizeValueAttribute("Механические данные")]
    MechanicalData,
    [DefaultLocalizeValueAttribute("Габариты")]
    Dimensions,
    [DefaultLocalizeValueAttribute("Монтаж")]
    Mounting,
    [DefaultLocalizeValueAttribute("Наименование")]
    Nomination,
    [DefaultLocalizeValueAttribute("Наименование (Тип)")]
    NominationType,
    [DefaultLocalizeValueAttribute("Имя")]
    Name,
    [DefaultLocalizeValueAttribute("Наименование выноски")]
    NoteNomination,
    [DefaultLocalizeValueAttribute("Название")]
    Title,
    [DefaultLocalizeValueAttribute("Обозначение")]
    Designation,
    [DefaultLocalizeValueAttribute("Примечание")]
    Remark,
    [DefaultLocalizeValueAttribute("Привязка к БД")]
    BindingToDb,
    [DefaultLocalizeValueAttribute("Проверка контрольных соединений")]
    ПроверкаКонтрольныхСоединений,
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
    [DefaultLocalizeValueAttribute("м^3")]
    M3,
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
    [DefaultLocalizeValueAttribute("Единица измерения")]
    UnitOfMeasurement,
    [DefaultLocalizeValueAttribute("Импорт")]
    Импорт = 94,
    [DefaultLocalizeValueAttribute("Завершить")]
    Завершить,
    [DefaultLocalizeValueAttribute("Закрыть")]
    Close,
    [DefaultLocalizeValueAttribute("Экспорт")]
    Export,
    [DefaultLocalizeValueAttribute("Отмена")]
    Cancel,
    [DefaultLocalizeValueAttribute("ОК")]
    Ok,
    [DefaultLocalizeValueAttribute("...")]
    SelectDots,
    [DefaultLocalizeValueAttribute("Обновить")]
    Update,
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
    [DefaultLocalizeValueAttribute("Имя слоя")]
    LayerName,
    [DefaultLocalizeValueAttribute("Толщина линий")]
    ThicknessOfLines,
    [DefaultLocalizeValueAttribute("Выводить на печать")]
    PrintToPrint,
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
    [DefaultLocalizeValueAttribute("УГО")]
    Ugo,
    [DefaultLocalizeValueAttribute("Потребители")]
    Consumers,
    [DefaultLocalizeValueAttribute("Структура")]
    Structure,
    [DefaultLocalizeValueAttribute("Менеджер проекта")]
    ProjectManager,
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
    [DefaultLocalizeValueAttribute("Высота текста")]
    TextHeight,
    [DefaultLocalizeValueAttribute("Размер текста")]
    TextSize,
    [DefaultLocalizeValueAttribute("Стиль текста")]
    TextStyle,
    [DefaultLocalizeValueAttribute("Текстовый стиль")]
    TextsStyle,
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
    [DefaultLocalizeValueAttribute("Влево (-90)")]
    RotateLeft90,
    [DefaultLocalizeValueAttribute("Вправо (+90)")]
    RotateRight90,
    [DefaultLocalizeValueAttribute("Перевернуть (180)")]
    Rotate180,
    [DefaultLocalizeValueAttribute("Сбросить угол поворота")]
    ResetRotation,
    [DefaultLocalizeValueAttribute("Отразить сверху вниз")]
    MirrorX,
    [DefaultLocalizeValueAttribute("Отразить слева направо")]
    MirrorY,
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
    [DefaultLocalizeValueAttribute("Н. контролер")]
    N_сontroller,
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
    [DefaultLocalizeValueAttribute("Продукт: {0}")]
    Продукт__0_,
    [DefaultLocalizeValueAttribute("Версия продукта: {0} {1}")]
    ВерсияПродукта__0__1_,
    [DefaultLocalizeValueAttribute("Версия ОС: {0} {1}")]
    ВерсияОС__0__1_,
    [DefaultLocalizeValueAttribute("Отказано в доступе")]
    ОтказаноВДоступе,
    [DefaultLocalizeValueAttribute("Всего использовано памяти: managed : {0} мб, unmanaged : {1} мб{2}Время с момента запуска: {3}")]
    ВсегоИспользованоПамяти_Managed__0_Мб_Unmanaged__1_Мб_2_ВремяСМоментаЗапуска__3_,
    [DefaultLocalizeValueAttribute("Размер массива должен быть четным числом")]
    РазмерМассиваДолженБытьЧетнымЧислом,
    [DefaultLocalizeValueAttribute("Ошибка(Prisarix.Assert)")]
    Ошибка_Prisarix_Assert_,
    [DefaultLocalizeValueAttribute("Вставка рамки")]
    ВставкаРамки,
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
    [DefaultLocalizeValueAttribute("Файлы {0} не найден")]
    ФайлНеНайден,
    [DefaultLocalizeValueAttribute("Тип связи")]
    ТипСвязи,
    [DefaultLocalizeValueAttribute("Высота установки (мм) [Выноска]")]
    ВысотаУстановки_мм__Выноска_,
    [DefaultLocalizeValueAttribute("Ошибка при попытке записи файла '{0}'")]
    ОшибкаПриПопыткеЗаписиФайла__0__,
    [DefaultLocalizeValueAttribute("Отзыв о программе от {0}")]
    ОтзывОПрограммеОт_0_,
    [DefaultLocalizeValueAttribute("Характеристики выноски")]
    CharacteristicsNote,
    [DefaultLocalizeValueAttribute("Содержание выноски")]
    ContentNote,
    [DefaultLocalizeValueAttribute("{0}(мм)")]
    _0__мм_,
    [DefaultLocalizeValueAttribute("Фильтровать по типу УГО")]
    ФильтроватьПоТипуУГО,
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
    [DefaultLocalizeValueAttribute("Тип {0} не является {1}")]
    Тип_0_НеЯвляется_1,

    // Начало RoomImport файла
    [DefaultLocalizeValueAttribute("Обновить помещения из IFC")]
    ImportRoomsFromIfc,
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
    [DefaultLocalizeValueAttribute("Не найдено УГО фиттинга [{0}] в базе УГО")]
    НеНайденУгоФиттинга_0_ВФайлеБазыУго,

    // Конец System.Design

    [DefaultLocalizeValueAttribute("Ошибка")]
    Ошибка,
    [DefaultLocalizeValueAttribute("Единица измерения")]
    ЕдиницаИзмерения,
    [DefaultLocalizeValueAttribute("м")]
    Метр,
    [DefaultLocalizeValueAttribute("м^2")]
    МетрКвадратный,
    [DefaultLocalizeValueAttribute("м^3")]
    МетрКубический,

    [DefaultLocalizeValueAttribute("Высоты")]
    Heightes,
    /// <summary>
    /// The literal contains \n, so the message splits into two lines after the quoted file name.
    /// {0} appears inside escaped double quotes.
    /// </summary>
    [DefaultLocalizeValueAttribute("Не найден файл шаблона \"{0}\"\nНеобходимо проверить корректность выбранного шаблона и обновить документ")]
    НеНайденФайлШаблона_0___НеобходимоПроверитьКорректностьВыбранногоШаблонаИОбновитьДокумент,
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
    [DefaultLocalizeValueAttribute("X")]
    X,
    [DefaultLocalizeValueAttribute("Y")]
    Y,
    [DefaultLocalizeValueAttribute("Z")]
    Z,
    [DefaultLocalizeValueAttribute("Редактировать на плане")]
    РедактироватьНаПлане,
    [DefaultLocalizeValueAttribute("Открыть созданный файл программой по умолчанию?")]
    ОткрытьСозданныйФайлПрограммойПоУмолчанию_,
    [DefaultLocalizeValueAttribute("Не удалось открыть файл, попробуйте сделать это вручную")]
    НеУдалосьОткрытьФайл_ПопробуйтеСделатьЭтоВручную,
    [DefaultLocalizeValueAttribute("Внимание")]
    Внимание,
    [DefaultLocalizeValueAttribute("Сортировать дочерние элементы")]
    СортироватьДочерниеЭлементы,
    [DefaultLocalizeValueAttribute("Обозначение на трассе")]
    ОбозначениеНаТрассе,

    [DefaultLocalizeValueAttribute("Забирать высоту объекта/трассы")]
    ЗабиратьВысотуОбъектаТрассы,

    [DefaultLocalizeValueAttribute("Диаметр, мм")]
    DiameterInMm,

    // Begin WelterenSynoptic
    [DefaultLocalizeValueAttribute("Вертикальное")]
    Вертикальное,
    [DefaultLocalizeValueAttribute("Горизонтальное")]
    Горизонтальное,
    [DefaultLocalizeValueAttribute("Ориентация")]
    Ориентация,
    [DefaultLocalizeValueAttribute("Использовать обратный порядок \"от\" \"куда\"")]
    ИспользоватьОбратныйПорядокОтКуда,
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
    [DefaultLocalizeValueAttribute("Комплектации материалов")]
    КомплектацииМатериалов,
    [DefaultLocalizeValueAttribute("Комплектация материалов")]
    КомплектацияМатериалов,
    [DefaultLocalizeValueAttribute("Не задано")]
    НеЗадано,
    [DefaultLocalizeValueAttribute("Группа материалов")]
    ГруппаМатериалов,
    [DefaultLocalizeValueAttribute("Кол-во в упаковке")]
    Кол_воВУпаковке,
    [DefaultLocalizeValueAttribute("Схемы подключений")]
    СхемыПодключений,

    // Начало WelterenEditor файла
    [DefaultLocalizeValueAttribute("Укажите точку вставки схемы")]
    УкажитеТочкуВставкиСхемы,
    [DefaultLocalizeValueAttribute("Не удалось установить схему на план.")]
    НеУдалосьУстановитьСхемуНаПлан_,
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
    [DefaultLocalizeValueAttribute("УГО")]
    УГО,
    [DefaultLocalizeValueAttribute("Назначение")]
    Назначение,
    [DefaultLocalizeValueAttribute("Предел огнестойкости")]
    ПределОгнестойкости,
    [DefaultLocalizeValueAttribute("№ этажа и № помещения")]
    НомерЭтажаИНомерПомещения,
    [DefaultLocalizeValueAttribute("Габариты, мм")]
    Dimensions_Mm,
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
    [DefaultLocalizeValueAttribute("Слой из объекта")]
    СлойИзОбъекта,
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
    [DefaultLocalizeValueAttribute("Правило назначения слоя выноски")]
    ПравилоНазначенияСлояВыносоки,
    // Конец WelterenDrawing -> OptionsEditor Forms
    // Начало панели дистрибутивов

    [DefaultLocalizeValueAttribute("Невозможно вставить в указанный диапазон. Перепроверьте диапазон.")]
    ОшибкаДиапазона,
    [DefaultLocalizeValueAttribute("Ошибка вставки")]
    ОшибкаВставки,
    [DefaultLocalizeValueAttribute("Невозможно вставить модуль в указанный слот {0}.")]
    ОшибкаВставкиМодуля_0_,

    [DefaultLocalizeValueAttribute("В диапазоне уже есть элементы. Заменить существующие?")]
    ДиапазонЗанят,
    [DefaultLocalizeValueAttribute("Подтверждение замены")]
    ПодтверждениеЗамены,

    [DefaultLocalizeValueAttribute("Очистить панель")]
    ОчиститьПанель,
    [DefaultLocalizeValueAttribute("Вы действительно хотите удалить все модули?")]
    ПодтверждениеОчистки,

    [DefaultLocalizeValueAttribute("Введите диапазон слотов для установки (например: 3-6). Доступно 1–{0}.")]
    ВведитеДиапазонСлотов_0_,
    [DefaultLocalizeValueAttribute("Установка модуля в диапазон")]
    УстановкаВДиапазон,
    [DefaultLocalizeValueAttribute("1-1")]
    ДиапазонПоУмолчанию,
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
    [DefaultLocalizeValueAttribute("Проверка наличия каналов в трассах")]
    ПроверкаНаличияКаналовВТрассах,
    [DefaultLocalizeValueAttribute("У трассы отсутствует канал")]
    УТрассыОтсутствуетКанал,

    // Конец WelterenDocStructures

    // Начало WelterenPanelDistributors

    [DefaultLocalizeValueAttribute("Обработка команды")]
    ОбработкаКоманды,

    [DefaultLocalizeValueAttribute("Закрыть")]
    Закрыть,
    // Конец WelterenPanelDistributors
    // Начало WelterenSpecification -> CrossSchemaForm

    [DefaultLocalizeValueAttribute("Описание в спецификации/Описание/Наименование (Тип)")]
    DbSpecDescription_DbDescription_DbName,
    [DefaultLocalizeValueAttribute("Описание в спецификации или короткое имя")]
    DbSpecDescription_DbName,

    // Конец WelterenSpecification -> CrossSchemaForm

    [DefaultLocalizeValueAttribute("Ширина/длина, мм")]
    Width_LengthInMm,
    [DefaultLocalizeValueAttribute("Глубина/ширина, мм")]
    Depth_WidthInMm,
    [DefaultLocalizeValueAttribute("Тип объекта")]
    ObjectType,
  }
}
