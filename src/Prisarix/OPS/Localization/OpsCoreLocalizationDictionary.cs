/*
 * Holds one enum that pairs each member's fixed integer value with a default display text given by
 * DefaultLocalizeValue. The texts cover fire-alarm zones and loops, power and current checks,
 * notifier sound levels, access control, video, PoE and cabling. Members are numbered
 * consecutively from 0 to 356 in declaration order. Most texts are Russian, and the block near the
 * end is English. They include check names, check descriptions, error messages with {n}
 * placeholders, report column headers, menu labels and prompts. The file has no logic, so whoever
 * formats a text must supply one argument for each placeholder index it contains.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Localization;

/// <summary>
/// The name given to LocalizationEnum is a plain string that happens to equal the enum's type name.
/// Renaming the enum does not change this string, and changing the string does not rename the type.
/// </summary>
[LocalizationEnum("OpsCoreLocalizationDictionary")]
public enum OpsCoreLocalizationDictionary
{
    /// <summary>
    /// Every member has an explicit number, and that number is the key the platform translates.
    /// Inserting, removing or reordering members leaves the other keys as they are. Renumbering a
    /// member points its existing translations at different text, so new entries take the next
    /// unused number after the last one.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Помещение: '{0}' ЗКСПС: '{1}' не защищено по алгоритму A")]
    Помещение__0__1__НеЗащищеноПоАлгоритмуА = 0,

    /// <summary>
    /// Same two placeholders as the Algorithm A entry: {0} is the room and {1} is the zone, each
    /// wrapped in single quotes. The algorithm letter is part of the text, so the three algorithms
    /// are three separate keys rather than one text with a placeholder for the letter.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Помещение: '{0}' ЗКСПС: '{1}' не защищено по алгоритму B")]
    Помещение__0__1__НеЗащищеноПоАлгоритмуB = 1,

    /// <summary>
    /// The last of the three per-algorithm room errors. Algorithm C has its own check name and
    /// description further down, AlgorithmCCheck and AlgorithmCCheckDescription, with values 255
    /// and 256.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Помещение: '{0}' ЗКСПС: '{1}' не защищено по алгоритму C")]
    Помещение__0__1__НеЗащищеноПоАлгоритмуC = 2,

    /// <summary>
    /// The name places the {0} and {1} markers at its end, but in the text both come first, just as
    /// in the three entries above. The order of words in a member name says nothing about where
    /// arguments appear in the message.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Помещение: '{0}' ЗКСПС: '{1}' обнаружена незащищенная площадь помещения")]
    ОбнаруженаНезащищеннаяПлощадьПомещения__0__1 = 3,

    /// <summary>
    /// The limit of 32 is written into the text itself, not passed as an argument. If the check's
    /// limit changes, this text and FireSensorInZoneLimitDescription have to be edited along with
    /// it.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Помещение: '{0}' ЗКСПС: '{1}' содержит более 32 извещателей")]
    Помещение__0__1__СодержитБолее32Извещателей = 4,

    /// <summary>
    /// {0} is the loop and {1} is the device that owns it. Both are quoted in the text, so callers
    /// pass bare names without quote characters.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Неадресный шлейф '{0}' устройства '{1}' содержит точечные и ручные извещатели")]
    НеадресныйШлейф__0__Устройства__1__СодержитРучныеИТочечныеИзвещатели = 5,

    /// <summary>
    /// {2} takes one preformatted string listing the zones, not one argument per zone. Any number
    /// of zones therefore fits the same three placeholders.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Неадресный шлейф '{0}' устройства '{1}' содержит извещатели из нескольких ЗКСПС: {2}")]
    НеадресныйШлейф__0__Устройства__1__СодержитИзвещателиИзНесколькихЗонЗКСПС__2 = 6,

    /// <summary>
    /// The attribute spans two lines only because the text is long. The value is still a single
    /// literal with placeholders {0} through {4}.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue(
        "Шлейф '{0}' устройства '{1}' содержит извещатель '{2}' с переходом из ЗКСПС '{3}' в ЗКСПС '{4}' без устройства защиты от КЗ")]
    НеадресныйШлейф__0__Устройства__1__СодержитИзвещатель__2__ИзЗоны_3_ВЗону_4_БезЗащитыКЗ = 7,

    /// <summary>
    /// Takes four arguments, {0} through {3}. The text itself starts with "Шлейф" and does not
    /// contain the non-addressed wording that the member name begins with, so the shown message is
    /// the one users see.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue(
        "Шлейф '{0}' устройства '{1}' содержит устройство '{2}' из ЗКПС '{3}' без устройств защиты от КЗ")]
    НеадресныйШлейф__0__Устройства__1__СодержитУстройство__2__ИзЗоны_3_БезЗащитыКЗ = 8,

    /// <summary>
    /// {1} follows "ЗКСПС " directly, with no quotes or colon. With "A" and "1, 2" the result is
    /// "Некольцевой шлейф 'A' имеет подключения из нескольких ЗКСПС 1, 2".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Некольцевой шлейф '{0}' имеет подключения из нескольких ЗКСПС {1}")]
    НекольцевойШлейф__0__ИмеетПодключениеИзНесколькихЗонЗКСПС__1 = 9,

    /// <summary>
    /// Unlike most error texts in this enum, this one ends with a period. Appending further text
    /// after it produces a sentence break, not a continuation.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("У шлейфа '{0}' устройства '{1}' не установлен кабель.")]
    УШлейфа__0__Устройства__1__НеУстановленКабель_ = 10,

    /// <summary>
    /// The contact-group counterpart of the loop cable error above it. {0} is the contact group and
    /// {1} is the junction box.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("У группы контактов '{0}' распределительной коробки '{1}' не установлен кабель.")]
    УГруппыКонтактов__0__РаспределительнойКоробки__1__НеУстановленКабель_ = 11,

    /// <summary>
    /// A plain check title with no placeholders and no underscores in its name, so it carries no
    /// SuppressMessage. Keys 12 and 13 form a check title followed by its per-item error.
    /// </summary>
    [DefaultLocalizeValue("Подключение устройств трассами")]
    ПодключениеУстройствТрассами = 12,

    /// <summary>
    /// {0} and {1} are two devices. The text reads the same in either order, so the caller chooses
    /// which device comes first.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Устройства '{0}' и '{1}' не соединены трассами")]
    Устройства__0__И__1__НеСоединеныТрассами = 13,

    /// <summary>
    /// 14 is the check's short name and 15 its longer "Проверка…" title. Together with the error at
    /// 16 they form a name, description and error triple.
    /// </summary>
    [DefaultLocalizeValue("Прокладка шлейфа по этажам")]
    ПрокладкаШлейфаПоЭтажам = 14,

    [DefaultLocalizeValue("Проверка прокладки шлейфа по этажам")]
    ПроверкаПрокладкиШлейфаПоЭтажам = 15,

    /// <summary>
    /// {2} takes one preformatted list of floors, and the text adds " этажи" inside the
    /// parentheses. Passing "2, 5" yields "(2, 5 этажи)".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("К шлейфу '{0}' устройства '{1}' подключены устройства на несмежных этажах ({2} этажи)")]
    КШлейфу__0__Устройства__1__ПодключеныУстройстваНаНесмежныхЭтажах__2_Этажи_ = 16,

    /// <summary>
    /// 17 and 18 name the object-connection check. The two error texts that follow, 19 and 20, are
    /// its per-device messages.
    /// </summary>
    [DefaultLocalizeValue("Подсоединения объектов")]
    ПодсоединенияОбъектов = 17,

    [DefaultLocalizeValue("Проверка подсоединения объектов")]
    ПроверкаПодсоединенияОбъектов = 18,

    /// <summary>
    /// Takes only {0}, the unconnected device. No second party is named, because the device is
    /// linked to nothing.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Устройство '{0}' не подключено ни к одному из устройств")]
    Устройство__0__НеПодключеноНиКОдномуИзУстройств = 19,

    /// <summary>
    /// {0} is the autonomous device and {1} whatever it is connected to. The wired-wireless entry
    /// below uses the same two-argument pattern with a different prefix.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Автономное устройство '{0}' подключено к '{1}'")]
    АвтономноеУстройство_0_Подключено_к_1 = 20,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Проводное-Беспроводное подключение. Устройство '{0}' подключено к '{1}'")]
    ПроводноеБеспроводноеПодключениеУстройство_0_Подключено_к_1 = 21,

    /// <summary>
    /// A check title with no arguments. 23 and 24 below are its description and per-item error.
    /// </summary>
    [DefaultLocalizeValue("Заполнение адресных шлейфов")]
    ЗаполнениеАдресныхШлейфов = 22,

    /// <summary>
    /// The unnumbered text is the check's description. The next entry is the per-item error, which
    /// takes the item as {0} and the line as {1}.
    /// </summary>
    [DefaultLocalizeValue("Сумма адресов подключенных устройств превышает допустимое число адресов шлейфа")]
    СуммаАдресовПодключенныхУстройствПревышаетДопустимоеЧислоАдресовШлейфа = 23,

    /// <summary>
    /// For example, "КП-1" and "128" give "КП-1: Сумма адресов подключенных устройств превышает
    /// допустимое число адресов шлейфа 128". The limit is appended after the word "шлейфа" with
    /// only a space between them.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Сумма адресов подключенных устройств превышает допустимое число адресов шлейфа {1}")]
    _0__СуммаАдресовПодключенныхУстройствПревышаетДопустимоеЧислоАдресовШлейфа_1_ = 24,

    /// <summary>
    /// 25 is the question and 26 the caption, so they form a confirmation dialog pair. Neither text
    /// has placeholders, and only the question ends with "?".
    /// </summary>
    [DefaultLocalizeValue("Вы действительно хотите отключить лишние устройства?")]
    ВыДействительноХотитеОтключитьЛишниеУстройства_ = 25,

    [DefaultLocalizeValue("Подтверждение отключения устройств")]
    ПодтверждениеОтключенияУстройств = 26,

    /// <summary>
    /// 27 is the check title and 28 its description. 29 is the per-device error, which takes only
    /// {0} as a "{0}: " prefix.
    /// </summary>
    [DefaultLocalizeValue("Токовая нагрузка на шлейфах")]
    ТоковаяНагрузкаНаШлейфах = 27,

    [DefaultLocalizeValue("Максимально допустимый ток шлейфа больше тока шлейфа")]
    МаксимальноДопустимыйТокШлейфаБольшеТокаШлейфа = 28,

    /// <summary>
    /// The member name mentions "Пожар", but the text says "тревожном режиме", the alarm mode. The
    /// name and the wording differ, and only the text is displayed.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Ток в тревожном режиме превышает максимально допустимый ток в шлейфе")]
    _0__ТокВРежиме_Пожар_ПревышаетМаксимальноДопустимыйТокВШлейфе = 29,

    /// <summary>
    /// 30 and 31 share the "{0}: " prefix form and differ only in comparing current or voltage
    /// against the relay's rating.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Ток питания выше тока реле")]
    _0__ТокПитанияВышеТокаРеле = 30,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Напряжение питания выше напряжения реле")]
    _0__НапряжениеПитанияВышеНапряженияРеле = 31,

    /// <summary>
    /// 32 is the title for the linear-detector check and 33 its rule, which pairs each emitter with
    /// a receiver. Their per-item error is 34, which takes two arguments.
    /// </summary>
    [DefaultLocalizeValue("Проверка линейных извещателей")]
    ПроверкаЛинейныхИзвещателей = 32,

    [DefaultLocalizeValue("Для каждого излучателя должен быть указан приемник")]
    ДляКаждогоИзлучателяДолженБытьУказанПриемник = 33,

    /// <summary>
    /// {1} names the missing part of the detector, so one text covers both a missing emitter and a
    /// missing receiver.
    /// </summary>
    [DefaultLocalizeValue("{0}: Для извещателя не указан {1}")]
    _0__ДляИзвещателяНеУказан_1_ = 34,

    /// <summary>
    /// 35 is the check title and 36 its description. 37 and 38 are the errors for a loop cable and
    /// for a contact-group cable.
    /// </summary>
    [DefaultLocalizeValue("Проверка сопротивлений кабелей")]
    ПроверкаСопротивленийКабелей = 35,

    [DefaultLocalizeValue("Для всех используемых кабелей задано сопротивление")]
    ДляВсехИспользуемыхКабелейЗаданоСопротивление = 36,

    /// <summary>
    /// Takes three arguments. {2} sits after "Кабель: " inside parentheses, and the text ends with
    /// a period after the closing parenthesis, so "A", "B" and "КПС" give "…(Кабель: КПС).".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("У кабеля '{0}' устройства '{1}' не задано сопротивление (Кабель: {2}).")]
    УКабеля__0__Устройства__1__НеЗаданоСопротивление_Кабель__2___ = 37,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("У кабеля группы контактов '{0}' распределительной коробки '{1}' не задано сопротивление.")]
    УКабеляГруппыКонтактов__0__РаспределительнойКоробки__1__НеЗаданоСопротивление_ = 38,

    /// <summary>
    /// 39 and 40 are group headings with no arguments. Fire-network checks and power checks are
    /// gathered under them.
    /// </summary>
    [DefaultLocalizeValue("Проверки сети пожарной сигнализации")]
    ПроверкиСетиПожарнойСигнализации = 39,

    [DefaultLocalizeValue("Проверки электропитания")]
    ПроверкиЭлектропитания = 40,

    [DefaultLocalizeValue("Проверка высоты установки потолочного оповещателя")]
    ПроверкаВысотыУстановкиПотолочногоОповещателя = 41,

    [DefaultLocalizeValue("Высота установки потолочного оповещателя должна быть равна высоте помещения (с учетом высоты фальшпотолка)")]
    ВысотаУстановкиПотолочногоОповещателяДолжнаБытьРавнаВысотеПомещения_сУчетомВысотыФальшпотолка_ = 42,

    /// <summary>
    /// The colon after {0} has no following space, unlike the "{0}: " texts elsewhere. "ОП-1"
    /// therefore yields "ОП-1:Высота установки оповещателя…".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}:Высота установки оповещателя не равна высоте помещения.")]
    _0__ВысотаУстановкиОповещателяНеРавнаВысотеПомещения_ = 43,

    /// <summary>
    /// 44 is the check title and 45 its description. 46 through 50 are the individual failures for
    /// one notifier parameter each.
    /// </summary>
    [DefaultLocalizeValue("Проверка параметров оповещателей")]
    ПроверкаПараметровОповещателей = 44,

    [DefaultLocalizeValue("Для всех используемых оповещателей заданы параметры")]
    ДляВсехИспользуемыхОповещателейЗаданыПараметры = 45,

    /// <summary>
    /// 46 through 50 have no placeholders. Their texts do not name the notifier, so anything that
    /// identifies the device has to be shown alongside them rather than inside them.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Чувствительность оповещателя [УЗД(1Вт/м)] меньше либо равна нулю.")]
    ЧувствительностьОповещателя_SPL_1Вт_м__МеньшеЛибоРавнаНулю_ = 46,

    [DefaultLocalizeValue("Номинальная мощность меньше либо равна нулю.")]
    НоминальнаяМощностьМеньшеЛибоРавнаНулю_ = 47,

    [DefaultLocalizeValue("Мощность оповещателя на плане вне интервала (минимальная, номинальная).")]
    МощностьОповещателяНаПланеВнеИнтервала_минимальная_Номинальная__ = 48,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Громкость оповещателя [УЗД(max)] меньше либо равна нулю.")]
    ГромкостьОповещателя_SPL_max__МеньшеЛибоРавнаНулю_ = 49,

    [DefaultLocalizeValue("Угол направленности меньше либо равен нулю.")]
    УголНаправленностиМеньшеЛибоРавенНулю_ = 50,

    /// <summary>
    /// 51 is the short check name and 52 the description that lists the three checked parameters.
    /// 53 through 58 are their failures.
    /// </summary>
    [DefaultLocalizeValue("Проверка УЗД")]
    ПроверкаSPL = 51,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Проверка значений параметров УЗД, УЗД(3м), УЗД(max)")]
    ПроверкаЗначенийПараметровSPL_SPL_3м__SPL_max_ = 52,

    /// <summary>
    /// Here 75 and 120 dBA are literal in the text. The entries with a frequency placeholder repeat
    /// the same limits and add {0} for the frequency in Hz.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("УЗД оповещателей на 3м [УЗД(3м)] меньше 75 дБА.")]
    УровеньЗвукаДинамиковНа3м_SPL_3м__Меньше75ДБ_ = 53,

    /// <summary>
    /// The upper-limit counterpart of 53. The 120 dBA limit, like 75 dBA, is fixed in the text.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Максимальный УЗД оповещателей [УЗД(max)] больше 120 дБА.")]
    МаксимальныйУровеньЗвукаДинамиков_SPL_max__Больше120ДБ_ = 54,

    /// <summary>
    /// Unlike 53 and 54, the required level is not in the text, so this message reads the same
    /// whatever threshold the check used.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("УЗД оповещателей в контрольной точке [УЗД(L)] меньше требуемого УЗД оповещения.")]
    УровеньЗвукаДинамиковВКонтрольнойТочке_SPL_L__МеньшеТребуемогоУровняЗвукаОповещения_ = 55,

    /// <summary>
    /// {0} is the frequency, and the text appends "Гц" after it. Callers pass the bare number; for
    /// example 500 yields "на 500 Гц".
    /// </summary>
    [DefaultLocalizeValue("УЗД оповещателей на 3м [УЗД(3м)] на {0} Гц меньше 75 дБА.")]
    SoundAt3MetersBelow75DbaAtFrequency_0_ = 56,

    /// <summary>
    /// 57 and 58 follow the same pattern as 56: the bare frequency goes into {0}, and "Гц" comes
    /// from the text.
    /// </summary>
    [DefaultLocalizeValue("Максимальный УЗД оповещателей [УЗД(max)] на {0} Гц больше 120 дБА.")]
    SoundMaxAbove120DbaAtFrequency_0_ = 57,

    [DefaultLocalizeValue("УЗД оповещателей в контрольной точке [УЗД(L)] на {0} Гц меньше требуемого УЗД оповещения.")]
    SoundLBelowRequiredAtFrequency_0_ = 58,

    /// <summary>
    /// 59 is the check title and 60 its rule text. 61 and 62 are the per-device failures for alarm
    /// mode and standby mode.
    /// </summary>
    [DefaultLocalizeValue("Емкость источников питания")]
    ЕмкостьИсточниковПитания = 59,

    /// <summary>
    /// "Кё", "Ёд" and "Ёп" are literal symbols in the rule name and are not placeholders, so no
    /// argument is expected for them.
    /// </summary>
    [DefaultLocalizeValue("Емкость РИП для ППК/СУ * Кё > Ёд и Ёп")]
    ЕмкостьРИПДляППК_СУ_Кё_ЁдИЁп = 60,

    /// <summary>
    /// The name says "Пожар", but the text says "тревожном режиме", the alarm mode. 62 below is the
    /// standby-mode counterpart with the same "{0}: " form.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Емкость батареи не достаточна для питания в тревожном режиме")]
    _0__ЕмкостьБатареиНеДостаточнаДляПитанияВРежиме_Пожар_ = 61,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Емкость батареи не достаточна для питания в дежурном режиме")]
    _0__ЕмкостьБатареиНеДостаточнаДляПитанияВДежурномРежиме = 62,

    /// <summary>
    /// 63 is the check title and 64 its description. 65 and 66 repeat the description with a "{0}:
    /// " prefix and a mode suffix, one for alarm and one for standby.
    /// </summary>
    [DefaultLocalizeValue("Токовая нагрузка РИП")]
    ТоковаяНагрузкаРИП = 63,

    [DefaultLocalizeValue("Номинальный выходной ток должен быть больше, чем сумма токов подключенных устройств")]
    НоминальныйВыходнойТокДолженБытьБольше_ЧемСуммаТоковПодключенныхУстройств = 64,

    /// <summary>
    /// The attribute argument is split across lines only because the text is long. It is one
    /// literal with a single placeholder, {0}.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue(
        "{0}: Номинальный выходной ток должен быть больше, чем сумма токов подключенных устройств в тревожном режиме")]
    _0__НоминальныйВыходнойТокДолженБытьБольше_ЧемСуммаТоковПодключенныхУстройствВРежиме_Пожар_ = 65,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Номинальный выходной ток должен быть больше, чем сумма токов подключенных устройств в дежурном режиме")]
    _0__НоминальныйВыходнойТокДолженБытьБольше_ЧемСуммаТоковПодключенныхУстройствВДежурномРежиме = 66,

    /// <summary>
    /// 67 is the short name, 68 the "Проверка…" title and 69 the per-device error with {0}.
    /// </summary>
    [DefaultLocalizeValue("Подключение электропитания к приборам и устройствам")]
    ПодключениеЭлектропитанияКПриборамИУстройствам = 67,

    [DefaultLocalizeValue("Проверка подключения электропитания к приборам и устройствам")]
    ПроверкаПодключенияЭлектропитанияКПриборамИУстройствам = 68,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("{0}: Устройство не подключено к электропитанию")]
    _0__УстройствоНеПодключеноКЭлектропитанию = 69,

    /// <summary>
    /// Only {0} and {1} are used. The area limits 2000 and 500 m² are fixed in the text, as is the
    /// count of 5 rooms in the entry below.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("На выводе \"{0}\" не задано значение тока")]
    НаВыводе_0_НеЗаданоЗначениеТока = 70,

    /// <summary>
    /// A command label with no placeholders.
    /// </summary>
    [DefaultLocalizeValue("Выполнить маркировку")]
    ВыполнитьМаркировку = 71,

    /// <summary>
    /// FireSensorInZoneLimit and its description are read in pairs with AlgorithmSensorAreaCheck
    /// through AlgorithmCCheckDescription. Each check contributes a short name and a longer
    /// description.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Шлейф {0}")]
    Шлейф_0_ = 72,

    /// <summary>
    /// {0} follows the abbreviation after a single space, so "2" gives "Отх. гр. контактов 2".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Отх. гр. контактов {0}")]
    Отх_Гр_Контактов_0_ = 73,

    /// <summary>
    /// The "1" is literal text, not a placeholder, unlike the {0} in the outgoing contact-group
    /// label above. No argument is expected.
    /// </summary>
    [DefaultLocalizeValue("Гр. контактов 1")]
    Гр_Контактов1 = 74,

    [DefaultLocalizeValue("Подключение")]
    Подключение = 75,

    [DefaultLocalizeValue("УОШ")]
    УОШ = 76,

    [DefaultLocalizeValue("Исполнительное устройство")]
    ИсполнительноеУстройство = 77,

    [DefaultLocalizeValue("Структура отчета")]
    СтруктураОтчета = 78,

    [DefaultLocalizeValue("Запись таблицы отчета токов")]
    ЗаписьТаблицыОтчетаТоков = 79,

    /// <summary>
    /// {0} is the power source and {1} appears inside parentheses after it. For example, "РИП-1"
    /// and "12 В" yield "Токопотребление от источника питания РИП-1 (12 В)".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Токопотребление от источника питания {0} ({1})")]
    ТокопотреблениеОтИсточникаПитания_0___1__ = 80,

    [DefaultLocalizeValue("Запись для ППК или СУ")]
    ЗаписьДляППКИлиСУ = 81,

    [DefaultLocalizeValue("Запись таблицы отчета токов (итого)")]
    ЗаписьТаблицыОтчетаТоков_итого_ = 82,

    /// <summary>
    /// 83 and 84 are the two mode labels: standby and alarm. The alarm label's name uses "Пожар",
    /// while its text says "Тревожный режим".
    /// </summary>
    [DefaultLocalizeValue("Дежурном режим")]
    ДежурномРежим = 83,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Тревожный режим")]
    Режим_Пожар_ = 84,

    /// <summary>
    /// A record caption for the device section of the current report, a sibling of 79 and 82. 86
    /// through 89 below are short single-word column or field labels.
    /// </summary>
    [DefaultLocalizeValue("Запись таблицы отчета токов (приборы)")]
    ЗаписьТаблицыОтчетаТоков_приборы_ = 85,

    [DefaultLocalizeValue("Прибор")]
    Прибор = 86,

    [DefaultLocalizeValue("Коэффициент")]
    Коэффициент = 87,

    [DefaultLocalizeValue("Множитель")]
    Множитель = 88,

    [DefaultLocalizeValue("Родитель")]
    Родитель = 89,

    /// <summary>
    /// 90 through 95 are interactive prompts and captions for choosing a device, an insertion point
    /// and a loop's device order. 92 is a reset button label.
    /// </summary>
    [DefaultLocalizeValue("Выбрать устройство")]
    ВыбратьУстройство = 90,

    [DefaultLocalizeValue("Выбрать точку вставки")]
    ВыбратьТочкуВставки = 91,

    [DefaultLocalizeValue("Сбросить")]
    Сбросить = 92,

    [DefaultLocalizeValue("Выбор шлейфа для задания порядка")]
    ВыборШлейфаДляЗаданияПорядка = 93,

    [DefaultLocalizeValue("Выбор устройства, после которого нужно задать порядок")]
    ВыборУстройства_ПослеКоторогоНужноЗадатьПорядок = 94,

    [DefaultLocalizeValue("Создание порядка подключения устройств")]
    СозданиеПорядкаПодключенияУстройств = 95,

    [DefaultLocalizeValue("Многобуквенные коды устройств")]
    МногобуквенныеКодыУстройств = 96,

    /// <summary>
    /// The class name OpsSelectionTemplate is written literally into the text. Renaming that class
    /// leaves this message unchanged.
    /// </summary>
    [DefaultLocalizeValue("Этот класс не может выступать в качестве шаблона для класса OpsSelectionTemplate")]
    ЭтотКлассНеМожетВыступатьВКачествеШаблонаДляКлассаOpsSelectionTemplate = 97,

    /// <summary>
    /// 99 through 104 come in pairs: a detector type prompt followed by a symbol prompt. The pairs
    /// cover plain rooms, false floors and false ceilings, in that order.
    /// </summary>
    [DefaultLocalizeValue("Не найдена таблица")]
    НеНайденаТаблица = 98,

    [DefaultLocalizeValue("Выбор типа пожарного извещателя")]
    ВыборТипаПожарногоИзвещателя = 99,

    [DefaultLocalizeValue("Выбор УГО точечного пожарного извещателя")]
    ВыборУГОТочечногоПожарногоИзвещателя = 100,

    [DefaultLocalizeValue("Выбор типа точечного пожарного извещателя для фальшпола")]
    ВыборТипаТочечногоПожарногоИзвещателяДляФальшпола = 101,

    [DefaultLocalizeValue("Выбор УГО точечного пожарного извещателя для фальшпола")]
    ВыборУГОТочечногоПожарногоИзвещателяДляФальшпола = 102,

    [DefaultLocalizeValue("Выбор типа точечного пожарного извещателя для фальшпотолка")]
    ВыборТипаТочечногоПожарногоИзвещателяДляФальшпотолка = 103,

    [DefaultLocalizeValue("Выбор УГО точечного пожарного извещателя для фальшпотолка")]
    ВыборУГОТочечногоПожарногоИзвещателяДляФальшпотолка = 104,

    /// <summary>
    /// {0} is the room and {1} the table, both in single quotes inside one sentence. The text ends
    /// with a period after the closing quote.
    /// </summary>
    [DefaultLocalizeValue("Расстановка прервана. Для помещения '{0}' не удалось найти данные в таблице '{1}'.")]
    РасстановкаПрервана_ДляПомещения__0__НеУдалосьНайтиДанныеВТаблице__1___ = 105,

    [DefaultLocalizeValue("Укажите набор помещений")]
    УкажитеНаборПомещений = 106,

    /// <summary>
    /// Takes only the room name in {0}. No area figure appears in the text, so the size limit is
    /// not shown to the user.
    /// </summary>
    [DefaultLocalizeValue("Помещение '{0}' имеет слишком большую площадь. Произвести автоматическую установку извещателей невозможно")]
    Помещение__0__ИмеетСлишкомБольшуюПлощадь_ПроизвестиАвтоматическуюУстановкуИзвещателейНевозможно = 107,

    /// <summary>
    /// 108 and 109 are the source and receiver symbol prompts of one linear detector. 110 reports a
    /// bad distance between them.
    /// </summary>
    [DefaultLocalizeValue("Выбор УГО источника линейного пожарного извещателя")]
    ВыборУГОИсточникаЛинейногоПожарногоИзвещателя = 108,

    [DefaultLocalizeValue("Выбор УГО приемника линейного пожарного извещателя")]
    ВыборУГОПриемникаЛинейногоПожарногоИзвещателя = 109,

    [DefaultLocalizeValue("Неверное значение расстояние между источником и приемником")]
    НеверноеЗначениеРасстояниеМеждуИсточникомИПриемником = 110,

    /// <summary>
    /// The text has a space before the colon, so "X" yields "Не найден элемент : X".
    /// </summary>
    [DefaultLocalizeValue("Не найден элемент : {0}")]
    НеНайденЭлемент__0_ = 111,

    /// <summary>
    /// 112 through 118 are settings labels for detector placement. 116 and 118 hold the single
    /// words for emitter and receiver.
    /// </summary>
    [DefaultLocalizeValue("Устанавливать извещатели одного типа")]
    УстанавливатьИзвещателиОдногоТипа = 112,

    [DefaultLocalizeValue("УГО точечного извещателя")]
    УГОТочечногоИзвещателя = 113,

    [DefaultLocalizeValue("УГО точечного извещателя для фальшпола")]
    УГОТочечногоИзвещателяДляФальшпола = 114,

    [DefaultLocalizeValue("УГО точечного извещателя для фальшпотолка")]
    УГОТочечногоИзвещателяДляФальшпотолка = 115,

    [DefaultLocalizeValue("Излучатель")]
    Излучатель = 116,

    [DefaultLocalizeValue("УГО линейного пожарного извещателя")]
    УГОЛинейногоПожарногоИзвещателя = 117,

    [DefaultLocalizeValue("Приемник")]
    Приемник = 118,

    /// <summary>
    /// 119 through 131 are height and component labels for the notifier, access-control controller,
    /// power supply and door hardware. The unit "мм" is part of each height label rather than a
    /// separate argument.
    /// </summary>
    [DefaultLocalizeValue("Высота оповещателя, мм")]
    ВысотаОповещателя_Мм = 119,

    [DefaultLocalizeValue("Контроллер СКУД")]
    КонтроллерСКУД = 120,

    [DefaultLocalizeValue("УГО оборудование СКУД")]
    УГООборудованиеСКУД = 121,

    [DefaultLocalizeValue("Высота контроллера СКУД, мм")]
    ВысотаКонтроллераСКУД_Мм = 122,

    [DefaultLocalizeValue("РИП (резервный источник питания)")]
    РИП_резервныйИсточникПитания_ = 123,

    [DefaultLocalizeValue("Высота РИП, мм")]
    ВысотаРИП_Мм = 124,

    [DefaultLocalizeValue("Высота считывателя на вход, мм")]
    ВысотаСчитывателяНаВход_Мм = 125,

    [DefaultLocalizeValue("Высота считывателя на выход, мм")]
    ВысотаСчитывателяНаВыход_Мм = 126,

    [DefaultLocalizeValue("Высота кнопки на выход, мм")]
    ВысотаКнопкиНаВыход_Мм = 127,

    [DefaultLocalizeValue("Высота замка, мм")]
    ВысотаЗамка_Мм = 128,

    [DefaultLocalizeValue("Датчик состояния двери")]
    ДатчикСостоянияДвери = 129,

    [DefaultLocalizeValue("Высота датчика состояния двери, мм")]
    ВысотаДатчикаСостоянияДвери_Мм = 130,

    [DefaultLocalizeValue("Высота доводчика, мм")]
    ВысотаДоводчика_Мм = 131,

    [DefaultLocalizeValue("Внимание! Для расчета длин кабеля используется оценочный метод")]
    Внимание_ДляРасчетаДлинКабеляИспользуетсяОценочныйМетод = 132,

    /// <summary>
    /// Takes three arguments. For example, "ППК-1", "2" and "3" give "ППК-1: ШС 2.3", with the dot
    /// coming from the text.
    /// </summary>
    [DefaultLocalizeValue("{0}: ШС {1}.{2}")]
    _0__ШС_1___2_ = 133,

    [DefaultLocalizeValue("Номер кабеля")]
    НомерКабеля = 134,

    [DefaultLocalizeValue("Начало")]
    Начало = 135,

    [DefaultLocalizeValue("Конец")]
    Конец = 136,

    /// <summary>
    /// 137 and 138, like 139 and 140, differ only by the " (число)" suffix. The text column and the
    /// numeric column therefore have separate keys.
    /// </summary>
    [DefaultLocalizeValue("Общая длина, м.")]
    ОбщаяДлина_М_ = 137,

    [DefaultLocalizeValue("Общая длина, м. (число)")]
    ОбщаяДлина_М_Число = 138,

    [DefaultLocalizeValue("Общая длина с учетом запаса, м.")]
    ОбщаяДлинаСУчетомЗапаса_М_ = 139,

    [DefaultLocalizeValue("Общая длина с учетом запаса, м. (число)")]
    ОбщаяДлинаСУчетомЗапаса_М_Число = 140,

    [DefaultLocalizeValue("Является ли заголовком")]
    ЯвляетьсяЛиЗаголовком = 141,

    [DefaultLocalizeValue("Параметры кабеля и КНС")]
    ПараметрыКабеляИКНС = 142,

    /// <summary>
    /// 143 through 147 are percentage settings labels, and the "%" is literal text. 144 is a short
    /// group label between them.
    /// </summary>
    [DefaultLocalizeValue("Извещатели пожарные, %")]
    ИзвещателиПожарные__ = 143,

    [DefaultLocalizeValue("ЗИП")]
    ЗИП = 144,

    [DefaultLocalizeValue("Извещатели охранные, %")]
    ИзвещателиОхранные__ = 145,

    [DefaultLocalizeValue("Базовые основания, %")]
    БазовыеОснования__ = 146,

    [DefaultLocalizeValue("Резерв адресных линий, %")]
    РезервАдресныхЛиний__ = 147,

    [DefaultLocalizeValue("Учитывать падение напряжения")]
    УчитыватьПадениеНапряжения = 148,

    [DefaultLocalizeValue("Превышение УЗД постоянного шума, дБ")]
    ПревышениеУровняЗвукаПостоянногоШума_ДБ = 149,

    /// <summary>
    /// 150, 151, 153 and 155 are short abbreviations whose texts equal their member names. No
    /// argument is expected.
    /// </summary>
    [DefaultLocalizeValue("ВТМ")]
    ВТМ = 150,

    [DefaultLocalizeValue("ВТН")]
    ВТН = 151,

    [DefaultLocalizeValue("Общие устройства")]
    ОбщиеУстройства = 152,

    [DefaultLocalizeValue("СУ")]
    СУ = 153,

    [DefaultLocalizeValue("Устройство оконечное")]
    УстройствоОконечное = 154,

    [DefaultLocalizeValue("УЗКЗ")]
    УЗКЗ = 155,

    [DefaultLocalizeValue("Извещатели охранные")]
    ИзвещателиОхранные = 156,

    [DefaultLocalizeValue("Оптико-электронный излучатель")]
    Оптико_электронныйИзлучатель = 157,

    [DefaultLocalizeValue("Оптико-электронный приемник")]
    Оптико_электронныйПриемник = 158,

    [DefaultLocalizeValue("Радиоволновый излучатель")]
    РадиоволновыйИзлучатель = 159,

    [DefaultLocalizeValue("Радиоволновый приемник")]
    РадиоволновыйПриемник = 160,

    [DefaultLocalizeValue("Емкостный")]
    Емкостный = 161,

    [DefaultLocalizeValue("Ударноконтактный")]
    Ударноконтактный = 162,

    [DefaultLocalizeValue("Тревожный ручной (ножной)")]
    ТревожныйРучной_ножной_ = 163,

    [DefaultLocalizeValue("Извещатели пожарные")]
    ИзвещателиПожарные = 164,

    [DefaultLocalizeValue("Оповещатели пожарные")]
    ОповещателиПожарные = 165,

    /// <summary>
    /// The texts of 166, 168 and 169 end with a space. Concatenating a following word therefore
    /// needs no separator, and a comparison against these texts must keep the trailing space.
    /// </summary>
    [DefaultLocalizeValue("Световой ")]
    Световой = 166,

    [DefaultLocalizeValue("Оповещатели охранные")]
    ОповещателиОхранные = 167,

    [DefaultLocalizeValue("Звуковой ")]
    Звуковой = 168,

    [DefaultLocalizeValue("Речевой ")]
    Речевой = 169,

    [DefaultLocalizeValue("Мультиплексор")]
    Мультиплексор = 170,

    /// <summary>
    /// The text contains two newline escapes, so {0} appears after a blank line. It suits
    /// multi-line detail such as an exception message.
    /// </summary>
    [DefaultLocalizeValue("Невозможно загрузить свойства проекта\n\n{0}")]
    НевозможноЗагрузитьСвойстваПроекта_0_ = 171,

    /// <summary>
    /// Matches 171 except for the verb, save instead of load. Both put {0} after two newline
    /// escapes.
    /// </summary>
    [DefaultLocalizeValue("Невозможно сохранить свойства проекта\n\n{0}")]
    НевозможноСохранитьСвойстваПроекта_0_ = 172,

    /// <summary>
    /// 173 through 186 alternate between "Установите …:" prompts ending in a colon and "Выбор …"
    /// captions. Apart from the colons, none has placeholders.
    /// </summary>
    [DefaultLocalizeValue("Установите контроллер СКУД:")]
    УстановитеКонтроллерСКУД_ = 173,

    [DefaultLocalizeValue("Выбор контроллера СКУД")]
    ВыборКонтроллераСКУД = 174,

    [DefaultLocalizeValue("Установите резервный источник питания:")]
    УстановитеРезервныйИсточникПитания_ = 175,

    [DefaultLocalizeValue("Установите считыватель на вход:")]
    УстановитеСчитывательНаВход_ = 176,

    [DefaultLocalizeValue("Выбор считывателя на вход")]
    ВыборСчитывателяНаВход = 177,

    [DefaultLocalizeValue("Установите считыватель на выход:")]
    УстановитеСчитывательНаВыход_ = 178,

    [DefaultLocalizeValue("Выбор считывателя на выход")]
    ВыборСчитывателяНаВыход = 179,

    [DefaultLocalizeValue("Установите кнопку на выход:")]
    УстановитеКнопкуНаВыход_ = 180,

    [DefaultLocalizeValue("Выбор кнопки на выход")]
    ВыборКнопкиНаВыход = 181,

    [DefaultLocalizeValue("Установите замок:")]
    УстановитеЗамок_ = 182,

    [DefaultLocalizeValue("Выбор замка")]
    ВыборЗамка = 183,

    [DefaultLocalizeValue("Выбор доводчика")]
    ВыборДоводчика = 184,

    [DefaultLocalizeValue("Установите датчик состояния двери:")]
    УстановитеДатчикСостоянияДвери_ = 185,

    [DefaultLocalizeValue("Установите доводчик:")]
    УстановитеДоводчик_ = 186,

    [DefaultLocalizeValue("Выбор охранного извещателя")]
    ВыборОхранногоИзвещателя = 187,

    /// <summary>
    /// 188 through 200 are the notification report caption and its column headers. The units "дБ"
    /// and "дБА" are fixed in the labels.
    /// </summary>
    [DefaultLocalizeValue("Запись таблицы отчета оповещения")]
    ЗаписьТаблицыОтчетаОповещения = 188,

    [DefaultLocalizeValue("Здание")]
    Здание = 189,

    [DefaultLocalizeValue("Тип установки")]
    ТипУстановки = 190,

    [DefaultLocalizeValue("Маркировка/Оповещатель")]
    Маркировка_Оповещатель = 191,

    [DefaultLocalizeValue("N Дин., шт")]
    NДин__Шт = 192,

    [DefaultLocalizeValue("УЗД(1 Вт/м), дБ")]
    SPL_1Вт_м_ = 193,

    [DefaultLocalizeValue("Pдин, Вт")]
    Pдин_Вт = 194,

    [DefaultLocalizeValue("УЗД(max), дБА")]
    SPL_max__ДБ = 195,

    [DefaultLocalizeValue("L-отрезок, м")]
    L_отрезок_М = 196,

    [DefaultLocalizeValue("УЗД(L), дБА")]
    SPL_L__ДБ = 197,

    /// <summary>
    /// The three column headers differ only by the frequency in the label (500, 2000 and 4000).
    /// Each is its own key, so adding a frequency needs a new entry rather than a placeholder.
    /// </summary>
    [DefaultLocalizeValue("УЗД(L)(A500), дБА")]
    SoundLA500Column = 198,

    [DefaultLocalizeValue("УЗД(L)(A2000), дБА")]
    SoundLA2000Column = 199,

    [DefaultLocalizeValue("УЗД(L)(A4000), дБА")]
    SoundLA4000Column = 200,

    /// <summary>
    /// 201 through 206 are capacity, PoE and equipment-dimension check names and descriptions, with
    /// no placeholders. 207 and 211 are their per-device errors.
    /// </summary>
    [DefaultLocalizeValue("Проверка вместимости")]
    ПроверкаВместимости = 201,

    [DefaultLocalizeValue("Проверка PoE")]
    ПроверкаPoE = 202,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Проверка соответствия мощности портов PoE и оборудования")]
    ПроверкаPoeОписание = 203,

    [DefaultLocalizeValue("В БД указаны габариты оборудования")]
    ВБДУказаныГабаритыОборудования = 204,

    [DefaultLocalizeValue("Проверка габаритов оборудования")]
    ПроверкаГабаритовОборудования = 205,

    [DefaultLocalizeValue("Соответствие габаритов шкафа и габаритов оборудования с допуском")]
    СоответствиеГабаритовШкафаИГабаритовОборудованияСДопуском = 206,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("У устройства '{0}' не заданы габариты.")]
    УУстройства__0__НеЗаданыГабариты = 207,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Не найдено УГО '{0}'")]
    НеНайденоУГО__0_ = 208,

    [DefaultLocalizeValue("Проверка УГО оборудования")]
    ПроверкаУгоОборудования = 209,

    [DefaultLocalizeValue("Проверка задания УГО оборудования, установленного в шкафах")]
    ПроверкаЧтоУОборудованияВШкафахЗаданыУго = 210,

    /// <summary>
    /// {0} is the device and {1} the cabinet, both in single quotes.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Габариты устройства '{0}' превышают размеры шкафа '{1}'")]
    ГабаритыУстройства__0__ПревышаютРазмерыШкафа__1__а = 211,

    /// <summary>
    /// The three resolution thresholds share the unit "пикселей/м" and differ only in the purpose:
    /// detection, recognition or identification.
    /// </summary>
    [DefaultLocalizeValue("Линейное разрешение для обнаружения объекта, пикселей/м")]
    ЛинейноеРазрешениеДляОбнаруженияОбъекта_пикселей_м = 212,

    [DefaultLocalizeValue("Линейное разрешение для распознавания объекта, пикселей/м")]
    ЛинейноеРазрешениеДляРаспознаванияОбъекта_пикселей_м = 213,

    [DefaultLocalizeValue("Линейное разрешение для идентификации объекта, пикселей/м")]
    ЛинейноеРазрешениеДляИдентификацииОбъекта_пикселей_м = 214,

    [DefaultLocalizeValue("Поз. №")]
    Поз__ = 215,

    [DefaultLocalizeValue("Видеокамера: Модель")]
    Видеокамера_Модель = 216,

    [DefaultLocalizeValue("Видеокамера: Матрица: формат, размер, Дм")]
    Видеокамера_Матрица_формат_размер_Дм = 217,

    [DefaultLocalizeValue("Видеокамера: Разрешение матрицы, ТВЛ")]
    Видеокамера_РазрешениеМатрицы_ТВЛ = 218,

    [DefaultLocalizeValue("Объектив: Модель")]
    Объектив_Модель = 219,

    [DefaultLocalizeValue("Объектив: Фокусное расстояние, мм")]
    Объектив_ФокусноеРасстояние_мм = 220,

    [DefaultLocalizeValue("Объектив: Угол горизонтальный")]
    Объектив_УголГоризонтальный = 221,

    /// <summary>
    /// 222 through 227 share the prefix "Расчет зоны обзора видеокамеры: ". They are separate keys,
    /// so the prefix is stored six times.
    /// </summary>
    [DefaultLocalizeValue("Расчет зоны обзора видеокамеры: Высота установки камеры, м")]
    РасчетЗоныОбзораВидеокамеры_ВысотаУстановкиКамеры_м = 222,

    [DefaultLocalizeValue("Расчет зоны обзора видеокамеры: Угол наклона камеры")]
    РасчетЗоныОбзораВидеокамеры_УголНаклонаКамеры = 223,

    [DefaultLocalizeValue("Расчет зоны обзора видеокамеры: Слепая зона, м")]
    РасчетЗоныОбзораВидеокамеры_СлепаяЗона_м = 224,

    [DefaultLocalizeValue("Расчет зоны обзора видеокамеры: Дистанция обнаружения, м")]
    РасчетЗоныОбзораВидеокамеры_ДистанцияОбнаружения_м = 225,

    [DefaultLocalizeValue("Расчет зоны обзора видеокамеры: Дистанция распознавания, м")]
    РасчетЗоныОбзораВидеокамеры_ДистанцияРаспознавания_м = 226,

    [DefaultLocalizeValue("Расчет зоны обзора видеокамеры: Дистанция идентификации, м")]
    РасчетЗоныОбзораВидеокамеры_ДистанцияИдентификации_м = 227,

    [DefaultLocalizeValue("Запись таблицы отчета видеонаблюдения")]
    ЗаписьТаблицыОтчетаВидеонаблюдения = 228,

    [DefaultLocalizeValue("Таблица оборудования Poe")]
    PoeОборудование = 229,

    [DefaultLocalizeValue("Итог PoE")]
    PoeSummary = 230,

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("встроен.")]
    Встроен = 231,

    [DefaultLocalizeValue("В проекте нет камер")]
    ВПроектеНетКамер = 232,

    [DefaultLocalizeValue("В проекте нет оповещателей")]
    ВПроектеНетОповещателей = 233,

    [DefaultLocalizeValue("Объект PoE")]
    ОбъектPoE = 234,

    [DefaultLocalizeValue("Мощность по PoE")]
    МощностьPoE = 235,

    [DefaultLocalizeValue("Резервная мощность")]
    РезервнаяМощность = 236,

    [DefaultLocalizeValue("Мощность оборудования по PoE")]
    МощьностьОборудованияPoE = 237,

    /// <summary>
    /// Takes only the port in {0}. 239 below is the per-device variant, which adds the power
    /// figures.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("Мощность оборудования по PoE превышает допустимое значение для порта {0}")]
    МощностьОборудованияPoEПревышаетДопустимоеДляПорта_0 = 238,

    /// <summary>
    /// The numbers are inserted without a separator before "Вт". A power of 15.4 against a limit of
    /// 13 reads "15.4Вт" and "13Вт".
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [DefaultLocalizeValue("для устройства {0} мощность оборудования по PoE {1}Вт превышает допустимое значение {2}Вт")]
    ДляУстройства_0МощностьОборудованияPoE_1_ПревышаетДопустимое_2 = 239,

    [DefaultLocalizeValue("Структура оборудования")]
    СтруктураОборудования = 240,

    [DefaultLocalizeValue("Общая мощность, Вт")]
    ОбщаяМощностьВт = 241,

    [DefaultLocalizeValue("Резервная мощность, Вт")]
    РезервнаяМощностьВт = 242,

    [DefaultLocalizeValue("Автоматически определить место установки пожарных извещателей")]
    АвтоматическиОпределитьМестоУстановкиПожарныхИзвещателей = 243,

    [DefaultLocalizeValue("Скрыть зоны пожарных извещателей")]
    СкрытьЗоныПожарныхИзвещателей = 244,

    [DefaultLocalizeValue("Отобразить зоны пожарных извещателей (Помещение)")]
    ОтобразитьЗоныПожарныхДатчиковПомещение = 245,

    [DefaultLocalizeValue("Отобразить зоны пожарных извещателей (Фальшпотолок)")]
    ОтобразитьЗоныПожарныхИзвещателейПотолок = 246,

    [DefaultLocalizeValue("Отобразить зоны пожарных извещателей (Фальшпол)")]
    ОтобразитьЗоныПожарныхИзвещателейПол = 247,

    /// <summary>
    /// 248 is the short check name and 249 its description. The limit of 32 appears in 249's text
    /// and also in the text of key 4.
    /// </summary>
    [DefaultLocalizeValue("Число извещателей в ЗКСПС")]
    FireSensorInZoneLimit = 248,

    [DefaultLocalizeValue("Число извещателей в ЗКСПС не превышает 32")]
    FireSensorInZoneLimitDescription = 249,

    /// <summary>
    /// 250 is the area-coverage group name. 251 through 256 follow as name and description pairs
    /// for algorithms A, B and C.
    /// </summary>
    [DefaultLocalizeValue("Покрытие зон извещателями")]
    AlgorithmSensorAreaCheck = 250,

    [DefaultLocalizeValue("Алгоритм A")]
    AlgorithmACheck = 251,

    /// <summary>
    /// The description lists three alternatives separated by ", ". The room errors 0 through 2
    /// report failures against these rules.
    /// </summary>
    [DefaultLocalizeValue("Если отдельной ЗКСПС установлен Алгоритм А, то каждая точка в каждом помещении должна контролироваться одним извещателем, и в каждом помещении этой ЗКСПС должны быть установлены или: Один ручной извещатель, Два неадресных извещателя, Один адресный извещатель")]
    AlgorithmACheckDescription = 252,

    [DefaultLocalizeValue("Алгоритм B")]
    AlgorithmBCheck = 253,

    /// <summary>
    /// This list contains a tab escape before "Один адресный извещатель", so the alternatives are
    /// joined differently from those in the Algorithm A text.
    /// </summary>
    [DefaultLocalizeValue("Если отдельной ЗКСПС установлен Алгоритм В, то каждая точка в каждом помещении должна контролироваться одним извещателем, и в каждом помещении этой ЗКСПС должны быть установлены или: Два неадресных извещателя,\tОдин адресный извещатель")]
    AlgorithmBCheckDescription = 254,

    [DefaultLocalizeValue("Алгоритм C")]
    AlgorithmCCheck = 255,

    /// <summary>
    /// Unlike the A and B descriptions, this rule requires two detectors per point and lists no
    /// per-room alternatives.
    /// </summary>
    [DefaultLocalizeValue("Если отдельной ЗКСПС установлен Алгоритм С, то каждая точка в каждом помещении должна контролироваться двумя извещателями")]
    AlgorithmCCheckDescription = 256,

    [DefaultLocalizeValue("Подключение в неадресный радиальный шлейф")]
    FireCheckNotAdressRadialBusCheck = 257,

    [DefaultLocalizeValue("Подключение в адресный шлейф (информационную линию)")]
    FireCheckAdressBusOrInformationLineCheck = 258,

    /// <summary>
    /// Check name for single-room zones. 261 is its error, with the same 2000 m² fixed in the text.
    /// </summary>
    [DefaultLocalizeValue("Площадь ЗКСПС (меньше 2000 м²)")]
    FireProtectAreaMaxSquareCheck = 259,

    /// <summary>
    /// These two checks are a pair: a single-room zone is limited by 2000 m² and a zone of several
    /// rooms by 500 m². The limits live only in the text.
    /// </summary>
    [DefaultLocalizeValue("Площадь ЗКСПС нескольких помещений (меньше 500 м²)")]
    FireProtectAreaMaxSquareOfSeveralRoomsCheck = 260,

    /// <summary>
    /// {0} is the room and {1} the zone. 262 repeats the pattern for several rooms against 500 m².
    /// </summary>
    [DefaultLocalizeValue("Помещение '{0}' ЗКСПС '{1}' больше 2000м²)")]
    Помещение__0__ЗКСПС__1__Больше_2000м2 = 261,

    [DefaultLocalizeValue("Помещения '{0}' ЗКСПС '{1}' больше 500м²)")]
    Помещения__0__ЗКСПС__1__Больше_500м2 = 262,

    /// <summary>
    /// Takes the same two arguments as 261 and 262. The room count of 5 is fixed in the text.
    /// </summary>
    [DefaultLocalizeValue("Помещения '{0}' ЗКСПС '{1} содержит более 5 помещений")]
    Помещения__0__ЗКСПС__1__Больше_5_помещений = 263,

    [DefaultLocalizeValue("Высота установки линейного извещателя от перекрытия, мм")]
    ВысотаУстановкиЛинейногоИзвещателяОтПерекрытия_мм = 264,

    [DefaultLocalizeValue("Наличие АКБ")]
    НаличиеАКБ = 265,

    [DefaultLocalizeValue("Для устройства '{0}' не задана АКБ")]
    ДляУстройства_0_НеЗаданаАКБ = 266,

    [DefaultLocalizeValue("Принадлежность извещателей к ЗКСПС")]
    ПринадлежностьОборудованияКЗкпс = 267,

    [DefaultLocalizeValue("Извещатель '{0}' вне ЗКСПС")]
    Извещатель__0__вне_ЗКСПС = 268,

    /// <summary>
    /// 269 through 277 belong to the ОКЛ cable-route checks. The abbreviation is kept as written in
    /// the texts.
    /// </summary>
    [DefaultLocalizeValue("Прокладка ОКЛ")]
    ПрокладкаОКЛ = 269,

    [DefaultLocalizeValue("Проверки ОКЛ")]
    ПроверкиОКЛ = 270,

    [DefaultLocalizeValue("Корректность элементов по ТУ на ОКЛ")]
    ОКЛ_Коды = 271,

    /// <summary>
    /// {0} and {1} sit together inside one pair of single quotes, separated by a space. 273 below
    /// differs only by dropping "не", which gives the opposite condition.
    /// </summary>
    [DefaultLocalizeValue("'{0} {1}' Кабель '{2}' уложен в трассах не являющихся ОКЛ")]
    _0_Шлейф__1__Кабель_2_УложенВнеОКЛ = 272,

    [DefaultLocalizeValue("'{0} {1}' Кабель '{2}' уложен в трассах являющихся ОКЛ")]
    _0_Шлейф__1__Кабель_2_Уложен_В_ОКЛ = 273,

    /// <summary>
    /// This text ends with a trailing space after "данных". Callers that compare or concatenate the
    /// text keep that space.
    /// </summary>
    [DefaultLocalizeValue("Кабельная система '{0}': Не задана привязка ОКЛ в базе данных ")]
    КабельнаяСистема_0_НеЗаданаПривязкаОКЛ = 274,

    /// <summary>
    /// 275 through 277 share the form "Кабельная система '{0}': … '{1}': …" and differ only in the
    /// element kind: channel, element or box.
    /// </summary>
    [DefaultLocalizeValue("Кабельная система '{0}': Канал '{1}': Не проходит по коду ОКЛ")]
    КабельнаяСистема_0_Канал_1_НеПодходитПоКодамОКЛ = 275,

    [DefaultLocalizeValue("Кабельная система '{0}': Элемент '{1}': Не проходит по коду ОКЛ")]
    КабельнаяСистема_0_Элемент_1_НеПодходитПоКодамОКЛ = 276,

    [DefaultLocalizeValue("Кабельная система '{0}': Коробка '{1}': Не проходит по коду ОКЛ")]
    КабельнаяСистема_0_Коробка_1_НеПодходитПоКодамОКЛ = 277,

    /// <summary>
    /// 278 and 279 are the name and description of the base-mount check. 280 is its per-device
    /// error with {0}.
    /// </summary>
    [DefaultLocalizeValue("Проверка базовых оснований")]
    ПроверкаБазовыхОнований = 278,

    [DefaultLocalizeValue("Проверка наличия базовых оснований для устройств")]
    ПроверкаНаличияБазовыхОснованийДляУстройств = 279,

    [DefaultLocalizeValue("Для устройства {0} не задано базовое основание")]
    ДляУстройства_0_НеЗаданоБазовоеОснование = 280,

    /// <summary>
    /// 281 through 286 are sound-map commands and prompts. 283 puts the bare frequency into {0}, so
    /// "500" gives "Слой 500 Гц".
    /// </summary>
    [DefaultLocalizeValue("Построить карту УЗД")]
    ПостроитьКартуУровнейЗвука = 281,

    [DefaultLocalizeValue("Показать слой УЗД")]
    ShowSoundMapLayerMenu = 282,

    [DefaultLocalizeValue("Слой {0} Гц")]
    SoundMapLayer_0_Hz = 283,

    [DefaultLocalizeValue("Частота слоя карты УЗД, Гц")]
    SoundMapLayerFrequencyPrompt = 284,

    [DefaultLocalizeValue("Укажите точку")]
    УкажитеТочку = 285,

    [DefaultLocalizeValue("Установить легенду УЗД")]
    УстановитьЛегендуУровнейЗвука = 286,

    /// <summary>
    /// 287 through 290 relate to fire protection zones and their types. Only 287 is an error
    /// message; the rest are labels.
    /// </summary>
    [DefaultLocalizeValue("Некорректный тип зоны пожарной защиты")]
    НекорректныйТипЗоныПожарнойЗащиты = 287,

    [DefaultLocalizeValue("Тип ЗПЗ")]
    ТипЗПЗ = 288,

    [DefaultLocalizeValue("Наименование ЗПЗ")]
    НаименованиеЗПЗ = 289,

    [DefaultLocalizeValue("Зоны контроля системы пожарной сигнализации")]
    ЗоныКонтроляСистемыПожарнойСигнализации = 290,

    /// <summary>
    /// 291 through 306 are labels for sound-level settings. The frequency and the units dB or dBA
    /// are written into each text.
    /// </summary>
    [DefaultLocalizeValue("Способ оповещения о пожаре")]
    FireAlarmNotificationMethod = 291,

    [DefaultLocalizeValue("Превышение над УЗД постоянного шума, ΔУЗД, дБ")]
    SoundPressureLevelExcess_deltaSPL_dBA = 292,

    [DefaultLocalizeValue("Минимальный УЗД, УЗДmin, дБА")]
    MinimumSoundPressureLevel_SPLmin_dBA = 293,

    [DefaultLocalizeValue("Максимальный УЗД, УЗДmax, дБА")]
    MaximumSoundPressureLevel_SPLmax_DBA = 294,

    [DefaultLocalizeValue("Расчётный минимальный УЗД (1000Гц), УЗДminР, дБА")]
    CalculatedMinimumSoundPressureLevel_SPLminP_dBA = 295,

    [DefaultLocalizeValue("Расчётный максимальный УЗД (1000Гц), УЗДmaxР, дБА")]
    CalculatedMaximumSoundPressureLevel_SPLmaxP_dBA = 296,

    [DefaultLocalizeValue("Расчётный минимальный УЗД (500Гц), УЗДminР, дБА")]
    CalculatedMinimumSoundPressureLevel500Hz_SPLminP_dBA = 297,

    [DefaultLocalizeValue("Расчётный максимальный УЗД (500Гц), УЗДmaxР, дБА")]
    CalculatedMaximumSoundPressureLevel500Hz_SPLmaxP_dBA = 298,

    [DefaultLocalizeValue("Расчётный минимальный УЗД (2000Гц), УЗДminР, дБА")]
    CalculatedMinimumSoundPressureLevel2000Hz_SPLminP_dBA = 299,

    [DefaultLocalizeValue("Расчётный максимальный УЗД (2000Гц), УЗДmaxР, дБА")]
    CalculatedMaximumSoundPressureLevel2000Hz_SPLmaxP_dBA = 300,

    [DefaultLocalizeValue("Расчётный минимальный УЗД (4000Гц), УЗДminР, дБА")]
    CalculatedMinimumSoundPressureLevel4000Hz_SPLminP_dBA = 301,

    [DefaultLocalizeValue("Расчётный максимальный УЗД (4000Гц), УЗДmaxР, дБА")]
    CalculatedMaximumSoundPressureLevel4000Hz_SPLmaxP_dBA = 302,

    [DefaultLocalizeValue("Высота измерения УЗД оповещения, мм")]
    SoundPressureLevelMeasurementHeight_Mm = 303,

    [DefaultLocalizeValue("№")]
    NoiseLevelReferenceNumber = 304,

    [DefaultLocalizeValue("Назначение помещений")]
    RoomPurpose = 305,

    [DefaultLocalizeValue("Эквивалентный УЗД постоянного шума, дБА")]
    EquivalentConstantNoiseLevel = 306,

    /// <summary>
    /// {0} follows an em dash at the end of the text, so the argument ends the sentence.
    /// </summary>
    [DefaultLocalizeValue("Карта УЗД не построена: контуру не назначена зона противопожарной защиты СОУЭ — {0}")]
    SoundMapSkippedWithoutWarningZone_0_ = 307,

    /// <summary>
    /// 309 through 314 are the six frequency column labels, 250 to 8000 Hz. Each frequency is
    /// literal text, not a placeholder.
    /// </summary>
    [DefaultLocalizeValue("Частотная коррекция C(F), дБ, по среднегеометрическим частотам октавных полос")]
    FrequencyCorrectionTableDescription = 308,

    [DefaultLocalizeValue("250 Гц")]
    FrequencyCorrection250Hz = 309,

    [DefaultLocalizeValue("500 Гц")]
    FrequencyCorrection500Hz = 310,

    [DefaultLocalizeValue("1000 Гц")]
    FrequencyCorrection1000Hz = 311,

    [DefaultLocalizeValue("2000 Гц")]
    FrequencyCorrection2000Hz = 312,

    [DefaultLocalizeValue("4000 Гц")]
    FrequencyCorrection4000Hz = 313,

    [DefaultLocalizeValue("8000 Гц")]
    FrequencyCorrection8000Hz = 314,

    [DefaultLocalizeValue("Звуковое оповещение")]
    SoundNotificationTab = 315,

    [DefaultLocalizeValue("Речевое оповещение")]
    VoiceNotificationTab = 316,

    /// <summary>
    /// 317 through 326 are headers for the notification table columns. 321 through 326 keep the
    /// abbreviated sound-level symbols.
    /// </summary>
    [DefaultLocalizeValue("№ здания / Территория")]
    BuildingNumberOrTerritoryColumn = 317,

    [DefaultLocalizeValue("ЗПЗ СОУЭ")]
    WarningAndEvacuationSystemZoneColumn = 318,

    [DefaultLocalizeValue("№ помещения / № зоны")]
    RoomOrZoneNumberColumn = 319,

    [DefaultLocalizeValue("Высота измерения УЗД, мм")]
    SoundPressureLevelMeasurementHeightColumn = 320,

    [DefaultLocalizeValue("УЗДпш, дБА")]
    NoiseSoundPressureLevelColumn = 321,

    [DefaultLocalizeValue("ΔУЗД, дБ")]
    SoundPressureLevelExcessColumn = 322,

    [DefaultLocalizeValue("УЗДтр, дБА")]
    RequiredSoundPressureLevelColumn = 323,

    [DefaultLocalizeValue("УЗДmin, дБ")]
    MinimumSoundPressureLevelColumn = 324,

    [DefaultLocalizeValue("УЗДmax, дБ")]
    MaximumSoundPressureLevelColumn = 325,

    [DefaultLocalizeValue("УЗДminР, дБА")]
    CalculatedMinimumSoundPressureLevelColumn = 326,

    /// <summary>
    /// Only the minimum calculated level has per-frequency column keys. The maximum has a single
    /// column at 1000 Hz, whose key sits after the three frequency columns.
    /// </summary>
    [DefaultLocalizeValue("УЗДminР 500 Гц, дБА")]
    CalculatedMinimumSoundPressureLevel500HzColumn = 327,

    [DefaultLocalizeValue("УЗДminР 2000 Гц, дБА")]
    CalculatedMinimumSoundPressureLevel2000HzColumn = 328,

    [DefaultLocalizeValue("УЗДminР 4000 Гц, дБА")]
    CalculatedMinimumSoundPressureLevel4000HzColumn = 329,

    [DefaultLocalizeValue("УЗДmaxР, дБА")]
    CalculatedMaximumSoundPressureLevelColumn = 330,

    [DefaultLocalizeValue("Территория не определена")]
    TerritoryNotDefined = 331,

    [DefaultLocalizeValue("Зоны противопожарной защиты")]
    FireProtectionZoneChecks = 332,

    [DefaultLocalizeValue("Проверка уникальности ЗПЗ в зоне")]
    UniqueFireProtectionZoneCheckName = 333,

    [DefaultLocalizeValue("ЗПЗ одного типа задана не более чем у одного контура зоны из группы контуров с одинаковым идентификатором")]
    UniqueFireProtectionZoneCheckDescription = 334,

    /// <summary>
    /// {0} is the zone and {1} the zone type, both wrapped in escaped double quotes.
    /// </summary>
    [DefaultLocalizeValue("Зона \"{0}\": ЗПЗ типа \"{1}\" задана более одного раза")]
    UniqueFireProtectionZoneCheckErrorName_SameType = 335,

    [DefaultLocalizeValue("Запись таблицы звукового оповещения")]
    SoundNotificationTableRecord = 336,

    [DefaultLocalizeValue("Запись таблицы речевого оповещения")]
    VoiceNotificationTableRecord = 337,

    [DefaultLocalizeValue("Расстояния между речевыми оповещателями")]
    VoiceNotifierDistanceCheckName = 338,

    /// <summary>
    /// The text uses {2} twice, so three arguments fill four markers. For example, "12", "8" and
    /// "70" give "не более 12 м при УЗДпш ниже 70 дБА и не более 8 м при УЗДпш 70 дБА и выше".
    /// </summary>
    [DefaultLocalizeValue(
        "Расстояние между смежными речевыми оповещателями не более {0} м при УЗДпш ниже {2} дБА и не более {1} м при УЗДпш {2} дБА и выше")]
    VoiceNotifierDistanceCheckDescription = 339,

    /// <summary>
    /// Takes seven arguments, {0} through {6}. {0} is a bare prefix word and {1} through {3} are
    /// quoted. The distance and limit in {4} and {5} are followed by " м", and the noise level in
    /// {6} sits inside the parentheses.
    /// </summary>
    [DefaultLocalizeValue(
        "{0} \"{1}\": расстояние между речевыми оповещателями \"{2}\" и \"{3}\" равно {4} м при допустимом {5} м (УЗДпш {6} дБА)")]
    VoiceNotifierDistanceCheckError = 340,

    [DefaultLocalizeValue("Соответствие оповещателей способу оповещения")]
    NotifierNotificationMethodCheckName = 341,

    [DefaultLocalizeValue(
        "В помещении или зоне с речевым способом оповещения установлены только речевые оповещатели, со звуковым — только звуковые и комбинированные")]
    NotifierNotificationMethodCheckDescription = 342,

    /// <summary>
    /// Takes four arguments. {2} is the notification method, inserted after an em dash inside the
    /// parentheses, and {3} is the quoted notifier.
    /// </summary>
    [DefaultLocalizeValue(
        "{0} \"{1}\" (способ оповещения — {2}): оповещатель \"{3}\" не соответствует способу оповещения")]
    NotifierNotificationMethodCheckError = 343,
    /// <summary>
    /// From here on, members have no blank lines between them and their texts are mostly English.
    /// This one has no placeholders.
    /// </summary>
    [DefaultLocalizeValue("Line name text")]
    LINE_NAME_TEXT = 344,
    /// <summary>
    /// 345 takes two arguments and 346 takes one. Both are appended after the text with single
    /// spaces.
    /// </summary>
    [DefaultLocalizeValue("Lin table has not calc params {0} {1}")]
    LinTableHasNotCalcParams = 345,
    [DefaultLocalizeValue("Lin table is empty missing calc params {0}")]
    LinTableIsEmptyMissingCalcParams = 346,
    [DefaultLocalizeValue("Ops slot socket {0}")]
    OpsSlotSocket = 347,
    [DefaultLocalizeValue("String select point")]
    StringSelectPoint = 348,
    /// <summary>
    /// The leading digits in 349 and 350 are literal text in both the value and the name. No
    /// argument is expected.
    /// </summary>
    [DefaultLocalizeValue("232 NOT found ANY security camera")]
    _232_NOT_FOUND_ANY_SECURITY_CAMERA = 349,
    [DefaultLocalizeValue("233 NOT found ANY notifiers")]
    _233_NOT_FOUND_ANY_NOTIFIERS = 350,
    [DefaultLocalizeValue("Отчеты")]
    Отчеты = 351,
    [DefaultLocalizeValue("Охранный оповещатель")]
    ОхранныйОповещатель = 352,
    /// <summary>
    /// No placeholders. This member and the next two begin with a lowercase letter, so any lookup
    /// by member name has to match that case.
    /// </summary>
    [DefaultLocalizeValue("В ведиранной категории извеков коас хладона вогнетушителя не подключены К оборудованию алс К исключаем данный тип из возможных типов")]
    вВедираннойКатегорииИзвековКоасХладонаВогнетушителяНеПодключеныКОборудованиюАлсКИсключаемДанныйТипИзВозможныхТипов = 353,
    [DefaultLocalizeValue("Введите категорию района тушения пожара")]
    введитеКатегориюРайонаТушенияПожара = 354,
    [DefaultLocalizeValue("Введите наименование района")]
    введитеНаименованиеРайона = 355,
    /// <summary>
    /// At 356 this is the highest value in the enum. Its trailing comma lets a new member be
    /// appended without editing this line.
    /// </summary>
    [DefaultLocalizeValue("Enter frequency")]
    EnterFrequency = 356,
}
