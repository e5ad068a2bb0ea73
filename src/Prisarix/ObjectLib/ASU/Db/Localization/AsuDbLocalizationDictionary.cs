/*
 * Gives the ASU database and editor texts their keys. The members come as a block with English
 * defaults in name order, then a block with Russian defaults in text order, then five appended
 * members. Several keys share a default text with another key, so two equal texts do not mean one
 * key.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("AsuDbLocalizationDictionary")]
    public enum AsuDbLocalizationDictionary
    {
        /// <summary>
        /// Address has value 0 and each member after it is one higher, so MarkingFieldAddress
        /// further down is 29. A number stored outside the program keeps its meaning only while no
        /// member is inserted above it.
        /// </summary>
        [DefaultLocalizeValue("Address")]
        Address,
        [DefaultLocalizeValue("Asu module")]
        AsuModule,
        [DefaultLocalizeValue("Cabinet")]
        Cabinet,
        [DefaultLocalizeValue("Cable line")]
        CableLine,
        [DefaultLocalizeValue("Cable marking")]
        CableMarking,
        [DefaultLocalizeValue("Code")]
        Code,
        [DefaultLocalizeValue("Connection")]
        Connection,
        [DefaultLocalizeValue("Contactor")]
        Contactor,
        [DefaultLocalizeValue("Controller")]
        Controller,
        /// <summary>
        /// The two ControllerHeader texts are separate keys from Controller, so each can be
        /// translated without changing the plain Controller caption.
        /// </summary>
        [DefaultLocalizeValue("Controller header cab type")]
        ControllerHeaderCabType,
        [DefaultLocalizeValue("Controller header catalog name")]
        ControllerHeaderCatalogName,
        [DefaultLocalizeValue("Device")]
        Device,
        [DefaultLocalizeValue("Device marking")]
        DeviceMarking,
        [DefaultLocalizeValue("Device name")]
        DeviceName,
        [DefaultLocalizeValue("Device position")]
        DevicePosition,
        [DefaultLocalizeValue("Device tag")]
        DeviceTag,
        [DefaultLocalizeValue("Devices")]
        Devices,
        [DefaultLocalizeValue("Element code")]
        ElementCode,
        [DefaultLocalizeValue("Functional subsystem")]
        FunctionalSubsystem,
        /// <summary>
        /// The default text mixes Latin and Cyrillic words, and the member name copies it letter
        /// for letter. C# accepts Cyrillic letters in identifiers, so the name must be typed with
        /// the same alphabet for every letter, or it will not compile.
        /// </summary>
        [DefaultLocalizeValue("Get номер шкафа CHAR технического средства")]
        GetНомерШкафаCHARТехническогоСредства,
        /// <summary>
        /// The name starts with Latin ID and continues in Cyrillic capitals, following the text.
        /// </summary>
        [DefaultLocalizeValue("ID контроллера")]
        ID_КОНТРОЛЛЕРА,
        [DefaultLocalizeValue("Io module")]
        IoModule,
        [DefaultLocalizeValue("Item number")]
        ItemNumber,
        [DefaultLocalizeValue("Kind")]
        Kind,
        [DefaultLocalizeValue("Line")]
        Line,
        [DefaultLocalizeValue("Line name")]
        LineName,
        [DefaultLocalizeValue("Lower limit")]
        LowerLimit,
        [DefaultLocalizeValue("Marking cabinet")]
        MarkingCabinet,
        [DefaultLocalizeValue("Marking device")]
        MarkingDevice,
        /// <summary>
        /// The MarkingField members from here through MarkingFieldSystem mostly repeat texts of
        /// shorter keys. This one and Address both read "Address", and Code, Line, Node, Number,
        /// Parent, Position and Span pair up the same way. Each is a separate key, so a translation
        /// given for one leaves its twin unchanged.
        /// </summary>
        [DefaultLocalizeValue("Address")]
        MarkingFieldAddress,
        [DefaultLocalizeValue("Marking cabinet")]
        MarkingFieldCabinet,
        /// <summary>
        /// Despite its name, MarkingFieldCabinetDevice has the same default text as MarkingDevice,
        /// "Marking device".
        /// </summary>
        [DefaultLocalizeValue("Marking device")]
        MarkingFieldCabinetDevice,
        [DefaultLocalizeValue("Code")]
        MarkingFieldCode,
        [DefaultLocalizeValue("Signal device")]
        MarkingFieldDevice,
        [DefaultLocalizeValue("Line")]
        MarkingFieldLine,
        [DefaultLocalizeValue("Node")]
        MarkingFieldNode,
        [DefaultLocalizeValue("Number")]
        MarkingFieldNumber,
        [DefaultLocalizeValue("Parent")]
        MarkingFieldParent,
        /// <summary>
        /// MarkingFieldPort has its own text, while MarkingFieldPortLabel below reads "Port", the
        /// same as Port.
        /// </summary>
        [DefaultLocalizeValue("Marking field port")]
        MarkingFieldPort,
        [DefaultLocalizeValue("Port")]
        MarkingFieldPortLabel,
        [DefaultLocalizeValue("Position")]
        MarkingFieldPosition,
        [DefaultLocalizeValue("Span")]
        MarkingFieldSpan,
        /// <summary>
        /// MarkingFieldSystem keeps a text of its own, unlike most MarkingField keys, and does not
        /// read "System".
        /// </summary>
        [DefaultLocalizeValue("Marking field system")]
        MarkingFieldSystem,
        [DefaultLocalizeValue("Module")]
        Module,
        [DefaultLocalizeValue("Name")]
        Name,
        [DefaultLocalizeValue("No host port")]
        NoHostPort,
        [DefaultLocalizeValue("Node")]
        Node,
        [DefaultLocalizeValue("Number")]
        Number,
        [DefaultLocalizeValue("Parent")]
        Parent,
        [DefaultLocalizeValue("Port")]
        Port,
        [DefaultLocalizeValue("Position")]
        Position,
        [DefaultLocalizeValue("Relay intermediate")]
        RelayIntermediate,
        [DefaultLocalizeValue("Relay time")]
        RelayTime,
        [DefaultLocalizeValue("Scheme")]
        Scheme,
        [DefaultLocalizeValue("Sensor")]
        Sensor,
        [DefaultLocalizeValue("Signal device")]
        SignalDevice,
        [DefaultLocalizeValue("Signal marking")]
        SignalMarking,
        /// <summary>
        /// SignalTagConnection has the same text as Connection, "Connection". SignalTagDevice below
        /// has the same text as TagDevice.
        /// </summary>
        [DefaultLocalizeValue("Connection")]
        SignalTagConnection,
        [DefaultLocalizeValue("Tag device")]
        SignalTagDevice,
        [DefaultLocalizeValue("Span")]
        Span,
        [DefaultLocalizeValue("Switch flow")]
        SwitchFlow,
        [DefaultLocalizeValue("Switch level")]
        SwitchLevel,
        [DefaultLocalizeValue("Switch pressure")]
        SwitchPressure,
        [DefaultLocalizeValue("Switch pressure differential")]
        SwitchPressureDifferential,
        [DefaultLocalizeValue("Switch temperature")]
        SwitchTemperature,
        [DefaultLocalizeValue("System")]
        System,
        [DefaultLocalizeValue("System branch")]
        SystemBranch,
        [DefaultLocalizeValue("System element")]
        SystemElement,
        [DefaultLocalizeValue("Tag device")]
        TagDevice,
        [DefaultLocalizeValue("Territorial block")]
        TerritorialBlock,
        [DefaultLocalizeValue("Title")]
        Title,
        [DefaultLocalizeValue("Unit")]
        Unit,
        [DefaultLocalizeValue("Upper limit")]
        UpperLimit,
        /// <summary>
        /// The Russian defaults start here, with БлокПитания at value 73, and run in text order
        /// through Элемент. Each member name is its text with the spaces removed or turned into
        /// underscores.
        /// </summary>
        [DefaultLocalizeValue("Блок питания")]
        БлокПитания,
        [DefaultLocalizeValue("Вертикальное расположение")]
        ВертикальноеРасположение,
        [DefaultLocalizeValue("Верхний предел")]
        ВерхнийПредел,
        [DefaultLocalizeValue("Верхний предел измерения")]
        ВерхнийПределИзмерения,
        /// <summary>
        /// The text has two composite-format items separated by a space. Arguments "A" and "B" give
        /// "Вместе спривязкой В A B", and formatting it with only one argument throws
        /// FormatException.
        /// </summary>
        [DefaultLocalizeValue("Вместе спривязкой В {0} {1}")]
        ВместеСпривязкойВ,
        [DefaultLocalizeValue("Встроенное устройство")]
        Встроенное_устройство,
        [DefaultLocalizeValue("Высота")]
        Высота,
        [DefaultLocalizeValue("Высота платы")]
        ВысотаПлаты,
        [DefaultLocalizeValue("Горизонтальное расположение")]
        ГоризонтальноеРасположение,
        [DefaultLocalizeValue("Длина")]
        Длина,
        [DefaultLocalizeValue("Добавить модуль")]
        ДобавитьМодуль,
        [DefaultLocalizeValue("Ед изм")]
        ЕдИзм,
        [DefaultLocalizeValue("Единица измерения")]
        ЕдиницаИзмерения,
        [DefaultLocalizeValue("Заголовок сигнала")]
        ЗаголовокСигнала,
        [DefaultLocalizeValue("Источник резервного электропитани")]
        Источник_резервного_электропитани,
        [DefaultLocalizeValue("Коммутирующее устройство")]
        КоммутирующееУстройство,
        /// <summary>
        /// Контактор and Contactor are different keys, one with a Russian default and one with an
        /// English default.
        /// </summary>
        [DefaultLocalizeValue("Контактор")]
        Контактор,
        /// <summary>
        /// Контроллер, at value 90, has the same default text as PrincipalController near the end.
        /// The two keys are translated on their own.
        /// </summary>
        [DefaultLocalizeValue("Контроллер")]
        Контроллер,
        [DefaultLocalizeValue("Контроллер В шкафу")]
        КонтроллерВШкафу,
        [DefaultLocalizeValue("Контроллер контура комплекса")]
        КонтроллерКонтураКомплекса,
        [DefaultLocalizeValue("Корпус")]
        Корпус,
        [DefaultLocalizeValue("Крепление")]
        Крепление,
        [DefaultLocalizeValue("Макромоделирование")]
        Макромоделирование,
        [DefaultLocalizeValue("Модули")]
        Модули,
        [DefaultLocalizeValue("Монтажные чертежи И файлы разметки")]
        МонтажныеЧертежиИФайлыРазметки,
        [DefaultLocalizeValue("Название")]
        Название,
        [DefaultLocalizeValue("Нет пути")]
        НетПути,
        [DefaultLocalizeValue("Нижний предел")]
        НижнийПредел,
        [DefaultLocalizeValue("Нижний предел измерения")]
        НижнийПределИзмерения,
        [DefaultLocalizeValue("Нумерация юнитов")]
        НумерацияЮнитов,
        [DefaultLocalizeValue("Обозначение сигнала")]
        ОбозначениеСигнала,
        [DefaultLocalizeValue("Отключить")]
        Отключить,
        [DefaultLocalizeValue("Отключить узел")]
        ОтключитьУзел,
        [DefaultLocalizeValue("По высоте")]
        ПоВысоте,
        [DefaultLocalizeValue("По колонне")]
        ПоКолонне,
        [DefaultLocalizeValue("По шкафу")]
        ПоШкафу,
        /// <summary>
        /// A long caption turned into one identifier. The capital В and С in the name follow the
        /// capitals of the text.
        /// </summary>
        [DefaultLocalizeValue("Позиций приборов В изделии С данных конфигурации")]
        ПозицийПриборовВИзделииСДанныхКонфигурации,
        [DefaultLocalizeValue("Позиция")]
        Позиция,
        [DefaultLocalizeValue("Позиция шкафа")]
        ПозицияШкафа,
        [DefaultLocalizeValue("Порт")]
        Порт,
        [DefaultLocalizeValue("Порт контроллера")]
        ПортКонтроллера,
        [DefaultLocalizeValue("Порт невыбран")]
        ПортНевыбран,
        [DefaultLocalizeValue("Прибор")]
        Прибор,
        [DefaultLocalizeValue("Промежуточное реле")]
        ПромежуточноеРеле,
        [DefaultLocalizeValue("Прямая характеристика")]
        ПрямаяХарактеристика,
        [DefaultLocalizeValue("Разъединить")]
        Разъединить,
        [DefaultLocalizeValue("Разъем")]
        Разъем,
        [DefaultLocalizeValue("Расположение")]
        Расположение,
        [DefaultLocalizeValue("Реледавление пороговое")]
        РеледавлениеПороговое,
        [DefaultLocalizeValue("Реледавления дифференциальное")]
        РеледавленияДифференциальное,
        [DefaultLocalizeValue("Релене времени")]
        РеленеВремени,
        [DefaultLocalizeValue("Релепотока пороговое")]
        РелепотокаПороговое,
        [DefaultLocalizeValue("Релетемпературы пороговое")]
        РелетемпературыПороговое,
        [DefaultLocalizeValue("Релеуровня пороговое")]
        РелеуровняПороговое,
        [DefaultLocalizeValue("Система")]
        Система,
        [DefaultLocalizeValue("Статическая характеристика")]
        СтатическаяХарактеристика,
        [DefaultLocalizeValue("Схема подключения")]
        СхемаПодключения,
        [DefaultLocalizeValue("Точка подключения")]
        ТочкаПодключения,
        [DefaultLocalizeValue("Установка")]
        Установка,
        [DefaultLocalizeValue("Устройства")]
        Устройства,
        [DefaultLocalizeValue("Устройство")]
        Устройство,
        [DefaultLocalizeValue("Шаблон узла")]
        ШаблонУзла,
        [DefaultLocalizeValue("Ширина платы")]
        ШиринаПлаты,
        [DefaultLocalizeValue("Шкаф")]
        Шкаф,
        [DefaultLocalizeValue("Элемент")]
        Элемент,
        /// <summary>
        /// The last five members come after the sorted Russian block rather than in their sorted
        /// place. AddModule_Tooltip is 138 and the list ends with ДействияСигнала_0 at 142, so
        /// appending keeps every earlier value unchanged.
        /// </summary>
        [DefaultLocalizeValue("Добавить модуль на контроллер")]
        AddModule_Tooltip,
        /// <summary>
        /// PrincipalController reads "Контроллер", like the key at value 90. PrincipalModule reads
        /// "Модуль", while Module reads the English "Module".
        /// </summary>
        [DefaultLocalizeValue("Контроллер")]
        PrincipalController,
        [DefaultLocalizeValue("Модуль")]
        PrincipalModule,
        [DefaultLocalizeValue("Тип действия")]
        ТипДействия,
        /// <summary>
        /// The text has one composite-format item, so argument 3 gives "Действия сигнала 3". The
        /// trailing comma after this member is legal C#, so a new member can be added below it
        /// without touching this line.
        /// </summary>
        [DefaultLocalizeValue("Действия сигнала {0}")]
        ДействияСигнала_0,
    }
}
