/*
 * Declares the add-in's localizable texts as enum members, each carrying a Russian default text
 * through DefaultLocalizeValue. The enum itself is marked as a localization dictionary keyed by
 * its own name. Members cover check titles with their descriptions and failure messages, report
 * and table captions, report parameter labels and equipment category names. Some texts hold
 * numbered placeholders such as {0} and {1}, which the code formatting them must supply. Member
 * names mostly transliterate the text but are only identifiers; the attribute string holds the
 * actual wording.
 */
using Prisarix.Platform.Localization;
namespace Prisarix.Heating.AddIn.Localization
{
    /// <summary>
    /// nameof ties the dictionary key to the enum's name, so renaming the enum also changes the key
    /// string the attribute carries.
    /// </summary>
    [LocalizationEnum(nameof(HtAddinLocalizationDictionary))]
    public enum HtAddinLocalizationDictionary
    {
        /// <summary>
        /// Members take implicit values in declaration order, starting at 0 with this one, so
        /// inserting or reordering entries shifts the numeric value of every entry after it.
        /// </summary>
        [DefaultLocalizeValue("Привязка арматуры")]
        ПривязкаАрматуры,
        /// <summary>
        /// Fittings check: its description says a fitting must have a type set and a database (БД)
        /// binding, followed by the failure message and a short check name.
        /// </summary>
        [DefaultLocalizeValue("Проверка, что у арматуры задан тип и есть привязка к БД")]
        Проверка_ЧтоУАрматурыЗаданТипИЕстьПривязкаКБД,
        [DefaultLocalizeValue("Не выбрана привязка к БД")]
        НеВыбранаПривязкаКБД,
        [DefaultLocalizeValue("Наличие привязки к БД")]
        НаличиеПривязкиКБД,
        /// <summary>
        /// Pipeline group caption, the pipeline check title, and the broader title for checks that
        /// objects are bound to the database.
        /// </summary>
        [DefaultLocalizeValue("Трубопроводы")]
        Трубопроводы,
        [DefaultLocalizeValue("Проверка трубопроводов")]
        ПроверкаТрубопроводов,
        [DefaultLocalizeValue("Проверки наличия привязок объектов к БД")]
        ПроверкиНаличияПривязокОбъектовКБД,
        [DefaultLocalizeValue("Привязка труб")]
        ПривязкаТруб,
        /// <summary>
        /// The two table kinds each pipeline needs: pressure-loss and velocity, and local
        /// resistance coefficients (КМС in later texts).
        /// </summary>
        [DefaultLocalizeValue("Таблица потерь давления и скоростей")]
        ТаблицаПотерьДавленияИСкоростей,
        [DefaultLocalizeValue("Таблица коэффициентов местных сопротивлений")]
        ТаблицаКоэффициентовМестныхСопротивлений,
        [DefaultLocalizeValue("Проверка, что у труб есть привязка к БД")]
        Проверка_ЧтоУТрубЕстьПривязкаКБД,
        /// <summary>
        /// Separate messages for a missing binding on an ordinary pipe and on a bypass pipe.
        /// </summary>
        [DefaultLocalizeValue("Не выбрана привязка трубы к БД")]
        НеВыбранаПривязкаТрубыКБД,
        [DefaultLocalizeValue("Не выбрана привязка трубы байпаса к БД")]
        НеВыбранаПривязкаТрубыБайпасаКБД,
        [DefaultLocalizeValue("Проверка, что у трубопроводов, выбрана таблица потерь давления и скоростей")]
        Проверка_ЧтоУТрубопроводовВыбранаТаблицаПотерьДавленияИСкоростей,
        [DefaultLocalizeValue("Проверка, что у трубопроводов, выбрана таблица коэффициентов местных сопротивлений")]
        Проверка_ЧтоУТрубопроводовВыбранаТаблицаКоэффициентовМестныхСопротивлений,
        /// <summary>
        /// The escaped quotes become literal double quotes, so the argument "Т1" gives: У "Т1" не
        /// выбрана таблица потерь давления и скоростей.
        /// </summary>
        [DefaultLocalizeValue("У \"{0}\" не выбрана таблица потерь давления и скоростей.")]
        У_0_НеВыбранаТаблицыПотерьДавленияИСкоростей,
        [DefaultLocalizeValue("У \"{0}\" не выбрана таблица коэффициентов местных сопротивлений.")]
        У_0_НеВыбранаТаблицаКоэффициентовМестныхСопротивлений,
        /// <summary>
        /// Radiator binding check; the last message covers a radiator whose database record has no
        /// volume.
        /// </summary>
        [DefaultLocalizeValue("Привязка радиаторов")]
        ПривязкаРадиаторов,
        [DefaultLocalizeValue("Проверка, что у радиаторов есть привязка к БД")]
        Проверка_ЧтоУРадиаторовЕстьПривязкаКБД,
        [DefaultLocalizeValue("Не выбрана привязка радиатора к БД")]
        НеВыбранаПривязкаРадиатораКБД,
        [DefaultLocalizeValue("У радиатора в БД не задан объем")]
        УРадиатораВБДНеЗаданОбъем,
        [DefaultLocalizeValue("Привязка труб регистра")]
        ПривязкаТрубРегистра,
        [DefaultLocalizeValue("Приборы отопления")]
        ПриборыОтопления,
        /// <summary>
        /// Register checks report three pipe roles separately: main register pipe, connecting pipe
        /// and bypass pipe.
        /// </summary>
        [DefaultLocalizeValue("У регистра не выбрана привязка основной трубы регистра к БД")]
        УРегистраНеВыбранаПривязкаОсновнойТрубыРегистраКБД,
        [DefaultLocalizeValue("У регистра не выбрана привязка трубы обвязки к БД")]
        УРегистраНеВыбранаПривязкаТрубыОбвязкиКБД,
        [DefaultLocalizeValue("У регистра не выбрана привязка трубы байпаса к БД")]
        УРегистраНеВыбранаПривязкаТрубыБайпасаКБД,

        /// <summary>
        /// The escaped quotes and the spaces inside and after them are part of the value, which
        /// reads: База данных " Отопление" with a trailing space.
        /// </summary>
        [DefaultLocalizeValue("База данных \" Отопление\" ")]
        БазаДанных_Отопление_,

        /// <summary>
        /// These two near-identical project captions are separate keys, each with its own wording.
        /// </summary>
        [DefaultLocalizeValue("Проект по отоплению")]
        ПроектПоОтоплению,
        [DefaultLocalizeValue("Проект отопления")]
        ПроектОтопления,
        [DefaultLocalizeValue("Системы отопления")]
        СистемыОтопления,
        /// <summary>
        /// Heading and content captions for the general design data section.
        /// </summary>
        [DefaultLocalizeValue("Расчетные (общие) данные: Заголовок")]
        Расчетные_общие_Данные_Заголовок,
        [DefaultLocalizeValue("Расчетные (общие) данные: Содержание")]
        Расчетные_общие_Данные_Содержание,
        [DefaultLocalizeValue("Запись таблицы узлов отопления")]
        ЗаписьТаблицыУзловОтопления,
        [DefaultLocalizeValue("Монтажная ведомость по приборам отопления")]
        МонтажнаяВедомостьПоПриборамОтопления,
        [DefaultLocalizeValue("Основные показатели по чертежам отопления и вентиляции")]
        ОсновныеПоказателиПоЧертежамОтопленияИВентиляции,
        [DefaultLocalizeValue("Основные показатели")]
        ОсновныеПоказатели,
        /// <summary>
        /// Hydraulic report captions: circulation ring schedule, report record, and calculations
        /// for a ring and for small rings.
        /// </summary>
        [DefaultLocalizeValue("Ведомость гидравлического расчета циркуляционных колец")]
        ВедомостьГидравлическогоРасчетаЦиркуляционныхКолец,
        [DefaultLocalizeValue("Ведомость циркуляционных колец")]
        ВедомостьЦиркуляционныхКолец,
        [DefaultLocalizeValue("Гидравлический расчет")]
        ГидравлическийРасчет,
        [DefaultLocalizeValue("Запись гидравлического отчета отопления")]
        ЗаписьГидравлическогоОтчетаОтопления,
        [DefaultLocalizeValue("Гидравлический расчет циркуляционного кольца")]
        ГидравлическийРасчетЦиркуляционногоКольца,
        [DefaultLocalizeValue("Гидравлический расчет малых колец")]
        ГидравлическийРасчетМалыхКолец,
        /// <summary>
        /// In a regular C# string \\ is one backslash, so arguments "A" and "1" give A\Сеть 1\,
        /// shaped like a path segment.
        /// </summary>
        [DefaultLocalizeValue("{0}\\Сеть {1}\\")]
        _0__Сеть_1_,

        /// <summary>
        /// The two placeholders sit side by side with no separator: arguments "1" and "a" give
        /// "Сеть 1a".
        /// </summary>
        [DefaultLocalizeValue("Сеть {0}{1}")]
        Сеть_0__1,
        /// <summary>
        /// Thermal report captions: schedule, calculation title and report record for heating
        /// devices.
        /// </summary>
        [DefaultLocalizeValue("Тепловой расчет")]
        ТепловойРасчет,
        [DefaultLocalizeValue("Ведомость теплового расчета приборов отопления")]
        ВедомостьТепловогоРасчетаПриборовОтопления,
        [DefaultLocalizeValue("Тепловой расчет приборов отопления")]
        ТепловойРасчетПриборовОтопления,
        [DefaultLocalizeValue("Запись теплового отчета отопления")]
        ЗаписьТепловогоОтчетаОтопления,

        /// <summary>
        /// Parameter-check titles; the messages that follow wrap their {0} argument in single
        /// quotes.
        /// </summary>
        [DefaultLocalizeValue("Настройки арматуры")]
        НастройкиАрматуры,
        [DefaultLocalizeValue("Расчетные параметры")]
        РасчетныеПараметры,
        [DefaultLocalizeValue("Проверки задания расчетных параметров в БД")]
        ПроверкиЗаданияРасчетныхПараметровВБД,
        [DefaultLocalizeValue("Установка КМС радиаторов в БД")]
        УстановкаКМСРадиаторовВБД,
        [DefaultLocalizeValue("Проверка задания КМС в базе данных для установленных на план радиаторов")]
        ПроверкаЗаданияКМСВБазеДанныхДляУстановленныхНаПланРадиаторов,
        [DefaultLocalizeValue("Установка габаритов радиаторов в БД")]
        УстановкаГабаритовРадиаторовВБД,
        [DefaultLocalizeValue("Не заданы габариты для '{0}'")]
        НеЗаданыГабаритыДля__0__,
        [DefaultLocalizeValue("Прибор отопления не подключен '{0}'")]
        ПриборОтопленияНеПодключен__0__,
        [DefaultLocalizeValue("Недостаточная мощность отопительных приборов для компенсации теплопотери помещения '{0}'")]
        ТеплопотеряПомещенияБольшеМощностиОтопительныхПриборов_0_,
        /// <summary>
        /// Valve messages cover two ranges: allowable pressures and flow capacity characteristics.
        /// </summary>
        [DefaultLocalizeValue("Некорректно задан диапазон допустимых давлений клапана '{0}'")]
        НекорректноЗаданДиапазонДопустимыхДавленийКлапана__0__,
        [DefaultLocalizeValue("Некорректно задан диапазон допустимых характеристик пропускной способности клапана '{0}'")]
        НекорректноЗаданДиапазонДопустимыхХарактеристикПропускнойСпособностиКлапана__0__,
        [DefaultLocalizeValue("Установка расчетных параметров клапанов в БД")]
        УстановкаРасчетныхПараметровКлапановВБД,
        [DefaultLocalizeValue("Проверка задания параметров, необходимых для автоматической балансировки")]
        ПроверкаЗаданияПараметровНеобходимыхДляАвтоматическойБалансировки,
        /// <summary>
        /// Pipe messages name the missing table for pipe '{0}', one text per table kind.
        /// </summary>
        [DefaultLocalizeValue("Не задана таблица коэффициентов местных сопротивлений для трубы '{0}'")]
        НеЗаданаТаблицаКоэффициентовМестныхСопротивленийДляТрубы__0__,
        [DefaultLocalizeValue("Не задана таблица потерь давления и скоростей для трубы '{0}'")]
        НеЗаданаТаблицаПотерьДавленияИСкоростейДляТрубы__0__,
        [DefaultLocalizeValue("Установка расчетных параметров труб в БД")]
        УстановкаРасчетныхПараметровТрубВБД,
        /// <summary>
        /// КМС setup checks for registers, with the matching pair for collectors further down.
        /// </summary>
        [DefaultLocalizeValue("Установка КМС регистров")]
        УстановкаКМСРегистров,

        [DefaultLocalizeValue("Проверка задания КМС установленных на план регистров")]
        ПроверкаЗаданияКМСУстановленныхНаПланРегистров,
        /// <summary>
        /// Check name and title for the presence of an inlet outlet.
        /// </summary>
        [DefaultLocalizeValue("Наличие выхода для ввода")]
        НаличиеВыходаДляВвода,
        [DefaultLocalizeValue("Проверка наличия выхода для ввода")]
        ПроверкаНаличияВыходаДляВвода,
        [DefaultLocalizeValue("Наименование cистем")]
        НаименованиеСистемы,
        /// <summary>
        /// Check title for duplicate system names.
        /// </summary>
        [DefaultLocalizeValue("Проверка дублирования имен систем")]
        ПроверкаДублированияИмениСистемы,

        [DefaultLocalizeValue("Температура")]
        Температура,
        [DefaultLocalizeValue("Проверка корректности задания температуры")]
        ПроверкаКорректностиЗаданияТемпературы,

        [DefaultLocalizeValue("Установка КМС коллекторов")]
        УстановкаКМСКоллекторов,
        [DefaultLocalizeValue("Проверка задания КМС установленных на план коллекторов")]
        ПроверкаЗаданияКМСУстановленныхНаПланКоллекторов,

        /// <summary>
        /// General report captions and the record name used when writing it.
        /// </summary>
        [DefaultLocalizeValue("Общий отчет")]
        ОбщийОтчет,
        [DefaultLocalizeValue("Запись общего теплового отчета отопления")]
        ЗаписьОбщегоОтчетаОтопления,

        /// <summary>
        /// Labels for the general report's parameter table: network name, calculation date,
        /// coolant, heat source and pipe types.
        /// </summary>
        [DefaultLocalizeValue("Имя сети")]
        ИмяСети,
        [DefaultLocalizeValue("Дата расчетов")]
        ДатаРасчетов,
        [DefaultLocalizeValue("Параметры теплоносителя")]
        ПараметрыТеплоносителя,
        [DefaultLocalizeValue("Параметры источника тепла")]
        ПараметрыИсточникаТепла,
        [DefaultLocalizeValue("Информация о типах труб")]
        ИнформацияОТипахТруб,
        [DefaultLocalizeValue("Тип теплоносителя")]
        ТипТеплоносителя,
        [DefaultLocalizeValue("Вода")]
        Вода,
        /// <summary>
        /// With argument "2" this gives "Тип 2".
        /// </summary>
        [DefaultLocalizeValue("Тип {0}")]
        Тип_0_,
        /// <summary>
        /// Column captions ending in a °C unit.
        /// </summary>
        [DefaultLocalizeValue("Тп, C°")]
        Тп_С_,
        [DefaultLocalizeValue("То, C°")]
        То_С_,
        /// <summary>
        /// Header captions for a three-column parameter group / parameter / value layout.
        /// </summary>
        [DefaultLocalizeValue("Группа параметров")]
        ГруппаПараметров,
        [DefaultLocalizeValue("Параметр")]
        Параметр,
        [DefaultLocalizeValue("Значение")]
        Значение,
        [DefaultLocalizeValue("Здание {0}")]
        Здание_0_,
        /// <summary>
        /// Arguments 2 and 3 give "Здание 2 Этаж 3"; the single-argument form above omits the
        /// floor.
        /// </summary>
        [DefaultLocalizeValue("Здание {0} Этаж {1}")]
        Здание_0_Этаж_1_,
        [DefaultLocalizeValue("Изображения")]
        Изображения,

        /// <summary>
        /// Name and description pairs for checks; the Описание suffix marks the description member.
        /// </summary>
        [DefaultLocalizeValue("Подключение приборов отопления")]
        ПодключениеПриборовОтопления,
        [DefaultLocalizeValue("Обнаруживает приборы отопления, к которым не подключены трассы")]
        ПодключениеПриборовОтопленияОписание,

        [DefaultLocalizeValue("Компенсация теплопотерь приборами отопления")]
        КомпенсацияТеплопотерьПриборамиОтопления,
        [DefaultLocalizeValue("Тепловой мощности приборов достаточно для компенсации теплопотерь помещений")]
        КомпенсацияТеплопотерьПриборамиОтопленияОписание,


        [DefaultLocalizeValue("Мощность конвектора")]
        ПроверкаМощностиКонвектора,
        [DefaultLocalizeValue("Провека соответствия мощности конвектора расчетному значению")]
        ПроверкаСоответствияМощностиКонвектораРасчетномуЗначению,
        /// <summary>
        /// No space separates the number from Вт: 800 and 1000 give "Мощность конвектора 800Вт
        /// менее требуемой расчетной тепловой нагрузки 1000Вт".
        /// </summary>
        [DefaultLocalizeValue("Мощность конвектора {0}Вт менее требуемой расчетной тепловой нагрузки {1}Вт")]
        МощностьКонвектора_0_Вт_МенееТребуемойРасчетнойТепловойНагрузки_1_Вт,


        /// <summary>
        /// The text uses only placeholder {0}, for the boiler, whatever index the member name
        /// carries.
        /// </summary>
        [DefaultLocalizeValue("Котел: {0}: К подающему выходу подключена обратная магистраль")]
        КотелСистемы_1_КПодающемуВыходуПодключенаОбратнаяМагистраль,
        [DefaultLocalizeValue("Подключение котла к подающей магистрали")]
        ПодключениеКотлаКПодающейМагистрали,
        [DefaultLocalizeValue("Проверка подключения к подающему выходу котла подающей магистрали")]
        ПроверкаПодключенияКПодающемуВыходуКотлаПодающейМагистрали,


        /// <summary>
        /// Room checks: heat loss and air temperature, each with a title, description and message
        /// naming room {0} without quotes.
        /// </summary>
        [DefaultLocalizeValue("Теплопотери в помещениях")]
        ТеплопотериВПомещениях,
        [DefaultLocalizeValue("Проверка установки теплопотерь в помещениях")]
        ПроверкаУстановкиТеплопотерьВПомещениях,
        [DefaultLocalizeValue("Не задана теплопотеря помещения {0}")]
        НеЗаданаТеплопотеряПомещения_0_,

        [DefaultLocalizeValue("Температура воздуха в помещениях")]
        ТемператураВоздухаВПомещениях,
        [DefaultLocalizeValue("Проверка установки температуры воздуха в помещениях")]
        ПроверкаУстановкиТемпературыВоздухаВПомещениях,
        [DefaultLocalizeValue("Не задана температура воздуха помещения {0}")]
        НеЗаданаТемператураВоздухаПомещения_0_,

        /// <summary>
        /// Equipment categories mostly come in pairs: a plain display label and an
        /// Отопление_-prefixed name with underscores instead of spaces.
        /// </summary>
        [DefaultLocalizeValue("Клапаны")]
        Клапаны,
        [DefaultLocalizeValue("Отопление_Клапаны")]
        Отопление_Клапаны,
        [DefaultLocalizeValue("Задвижки")]
        Задвижки,
        [DefaultLocalizeValue("Отопление_Задвижки")]
        Отопление_Задвижки,
        [DefaultLocalizeValue("Манометры")]
        Манометры,
        [DefaultLocalizeValue("Отопление_Манометры")]
        Отопление_Манометры,
        [DefaultLocalizeValue("Заглушки")]
        Заглушки,
        [DefaultLocalizeValue("Отопление_Заглушки")]
        Отопление_Заглушки,
        [DefaultLocalizeValue("Переходы")]
        Переходы,
        [DefaultLocalizeValue("Отопление_Переходы")]
        Отопление_Переходы,
        [DefaultLocalizeValue("Вентили")]
        Вентили,
        [DefaultLocalizeValue("Отопление_Вентили")]
        Отопление_Вентили,
        [DefaultLocalizeValue("Отопление_Фильтры")]
        Отопление_Фильтры,
        /// <summary>
        /// Underscores replace the space in the two-word label, as in the other prefixed names.
        /// </summary>
        [DefaultLocalizeValue("Регуляторы давления")]
        РегуляторыДавления,
        [DefaultLocalizeValue("Отопление_Регуляторы_давления")]
        Отопление_Регуляторы_давления,
        [DefaultLocalizeValue("Счетчики")]
        Счетчики,
        [DefaultLocalizeValue("Отопление_Счетчики")]
        Отопление_Счетчики,
        [DefaultLocalizeValue("Насосы")]
        Насосы,
        [DefaultLocalizeValue("Отопление_Насосы")]
        Отопление_Насосы,
        [DefaultLocalizeValue("Фитинги")]
        Фитинги,
        /// <summary>
        /// The trailing comma after the last member is legal C#, so new members can be appended
        /// without touching this line.
        /// </summary>
        [DefaultLocalizeValue("Отопление_Фитинги")]
        Отопление_Фитинги,
    }
}
