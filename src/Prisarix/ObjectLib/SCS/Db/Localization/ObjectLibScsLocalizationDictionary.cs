/*
 * Gives names to the localizable texts used by the structured cabling (SCS) object library. Each
 * enum member carries one default text through DefaultLocalizeValue, and the whole enum is tagged
 * with the dictionary name ScsLocalizationDictionary through LocalizationEnum. The members hold no
 * logic of their own. Their implicit integer values run from 0 in declaration order:
 * WorkPlaceConfiguration is 0 and labelPatchCord is 481, so there are 482 members. Some defaults
 * are composite-format templates with {0} or {1} placeholders. Others differ from a sibling only
 * by a trailing colon or space, so pick the member whose text fits how the caller builds the final
 * string.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.SCS.Db.Localization;

/// <summary>
/// The dictionary name is a string literal, not taken from the type name. Renaming the enum
/// therefore leaves this key unchanged, and editing the literal changes the key without any
/// compiler-checked reference. The enum has no [Flags] attribute, and its values are consecutive
/// integers rather than bit masks. Combining members with | produces another member's number: for
/// example ПараметрыРм (1) | ПараметрыРм_next (2) gives 3, which is АТССКС.
/// </summary>
[LocalizationEnum("ScsLocalizationDictionary")]
public enum ObjectLibScsLocalizationDictionary
{
    /// <summary>
    /// Values are implicit, starting at 0 here and rising by one per member in declaration order.
    /// Inserting a member anywhere before the end shifts the number of every later member. For
    /// example, a new entry placed before ПараметрыРм would move ПараметрыРм from 1 to 2. Anything
    /// that stores or compares the numbers instead of the names would then resolve to a different
    /// text, so new entries belong after labelPatchCord.
    /// </summary>
    [DefaultLocalizeValue("Конфигурация рабочих мест")]
    WorkPlaceConfiguration,

    [DefaultLocalizeValue("Параметры РМ")]
    ПараметрыРм,

    [DefaultLocalizeValue("УГО рабочих мест не найдено")]
    WorkPlaceUgoNotFound,

    [DefaultLocalizeValue("АТС СКС")]
    АТССКС,

    [DefaultLocalizeValue("АТС")]
    АТС,

    /// <summary>
    /// In a C# regular string literal, the doubled backslash is an escape for one backslash. The
    /// default text is therefore Устройства\Телефония, two words joined by a single backslash. The
    /// same escape applies to the other backslash texts below, such as Устройства\Приборы,
    /// Оптические\Без серии and Маркировка\Обознанчение [Выноска].
    /// </summary>
    [DefaultLocalizeValue("Устройства\\Телефония")]
    Устройства_Телефония,

    [DefaultLocalizeValue("Распределительные шкафы")]
    РаспределительныеШкафы,

    [DefaultLocalizeValue("Кол-во рядов")]
    Кол_воРядов,

    [DefaultLocalizeValue("Кол-во модулей в ряду")]
    Кол_воМодулейВРяду,

    [DefaultLocalizeValue("Тип используемого профиля")]
    ТипИспользуемогоПрофиля,

    [DefaultLocalizeValue("Тип активного оборудования")]
    Тип_активного_оборудования,

    [DefaultLocalizeValue("Тип пользовательского оборудования")]
    ТипПользовательскогоОборудования,

    [DefaultLocalizeValue("Кол-во портов [in]")]
    Кол_воПортов_in_,

    [DefaultLocalizeValue("Типы портов [in]")]
    ТипыПортов_in_,

    [DefaultLocalizeValue("Кол-во портов [out]")]
    Кол_воПортов_out_,

    [DefaultLocalizeValue("Типы портов [out]")]
    ТипыПортов_out_,

    [DefaultLocalizeValue("Лючок")]
    Лючок,

    [DefaultLocalizeValue("Лючки")]
    Лючки,

    [DefaultLocalizeValue("Устройства\\Приборы")]
    Устройства_Приборы,

    [DefaultLocalizeValue("Аксессуары лючков")]
    АксессуарыЛючков,

    [DefaultLocalizeValue("Комплектация лючков")]
    КомплектацияЛючков,

    [DefaultLocalizeValue("Патч-корды")]
    Патч_корды,

    [DefaultLocalizeValue("Разъем на 1-ом конце")]
    РазъемНа1_омКонце,

    [DefaultLocalizeValue("Разъем на 2-ом конце")]
    РазъемНа2_омКонце,

    [DefaultLocalizeValue("Аксессуары телефонного кросса")]
    АксессуарыТелефонногоКросса,

    [DefaultLocalizeValue("Комплектация телефонного кросса")]
    КомплектацияТелефонногоКросса,

    [DefaultLocalizeValue("Монтажный профиль")]
    МонтажныйПрофиль,

    [DefaultLocalizeValue("Кол-во модулей")]
    Кол_воМодулей,

    [DefaultLocalizeValue("Модули")]
    Модули,

    [DefaultLocalizeValue("Нумеровать пары с нуля")]
    НумероватьПарыСНуля,

    [DefaultLocalizeValue("Кол-во портов/роз. частей")]
    Кол_воПортов_роз_Частей,

    [DefaultLocalizeValue("Типы портов")]
    ТипыПортов,

    [DefaultLocalizeValue("Сервисная колонна (СКС)")]
    СервиснаяКолонна_СКС_,

    [DefaultLocalizeValue("Сервисные колонны")]
    СервисныеКолонны,

    [DefaultLocalizeValue("Аксессуары сервисных колонн")]
    АксессуарыСервисныхКолонн,

    [DefaultLocalizeValue("Комплектация колонн")]
    КомплектацияКолонн,

    [DefaultLocalizeValue("Кол-во портов")]
    Кол_воПортов,

    [DefaultLocalizeValue("Оптические\\Без серии")]
    Оптические_БезСерии,

    [DefaultLocalizeValue("Медные\\Без серии")]
    Медные_БезСерии,

    /// <summary>
    /// Медные__0_ has value 39, and its text contains a {0} placeholder after the escaped
    /// backslash. If it is formatted with string.Format and the argument "X", the result is
    /// Медные\X. string.Format throws FormatException when fewer arguments are passed than the
    /// template's highest placeholder index requires. Every template in this enum therefore needs
    /// at least as many arguments as its placeholders.
    /// </summary>
    [DefaultLocalizeValue("Медные\\{0}")]
    Медные__0_,

    [DefaultLocalizeValue("Панель блока розеток")]
    ПанельБлокаРозеток,

    [DefaultLocalizeValue("Блоки розеток")]
    БлокиРозеток,

    [DefaultLocalizeValue("Коммутационная панель")]
    КоммутационнаяПанель,

    [DefaultLocalizeValue("Коммутационные панели")]
    КоммутационныеПанели,

    [DefaultLocalizeValue("Розетка информационная UTP")]
    РозеткаИнформационнаяUTP,

    [DefaultLocalizeValue("Розетки телекоммуникационные")]
    РозеткиТелекоммуникационные,

    [DefaultLocalizeValue("Тип розетки")]
    ТипРозетки,

    /// <summary>
    /// This member differs from ТипРозетки only by the trailing colon in its text. ТипРозетки is 45
    /// and this one is 46. Use this one where the text is followed by a value on the same line, so
    /// that no second colon is added.
    /// </summary>
    [DefaultLocalizeValue("Тип розетки:")]
    ТипРозетки_,

    [DefaultLocalizeValue("Адаптеры")]
    Адаптеры,

    [DefaultLocalizeValue("Подрозетники")]
    Подрозетники,

    [DefaultLocalizeValue("Подключать все")]
    ПодключатьВсе,

    [DefaultLocalizeValue("Подключать выборочно")]
    ПодключатьВыборочно,

    [DefaultLocalizeValue("По этажам")]
    ПоЭтажам,

    /// <summary>
    /// ВНачало, ВСередину and ВКонец are consecutive members with values 53, 54 and 55, with texts
    /// for start, middle and end. The English entries BeginsFirstInTheGroup, MiddleInTheGroup and
    /// EndsFirstInTheGroup further down read as a parallel set. They are separate members with
    /// their own numbers, so choosing one set does not select the other.
    /// </summary>
    [DefaultLocalizeValue("В начало")]
    ВНачало,

    [DefaultLocalizeValue("В середину")]
    ВСередину,

    [DefaultLocalizeValue("В конец")]
    ВКонец,

    /// <summary>
    /// The three distribution-mode texts here (values 56, 57 and 58) are separate from
    /// Авт_Распределение further down. That member has its own value, 141, and a shorter text, so
    /// switching a label between them changes both the number and the wording shown.
    /// </summary>
    [DefaultLocalizeValue("Авт. распред. по панели")]
    Авт_Распред_ПоПанели,

    [DefaultLocalizeValue("Авт. рапред. по группе панелей")]
    Авт_Рапред_ПоГруппеПанелей,

    [DefaultLocalizeValue("Ручное распределение")]
    РучноеРаспределение,

    [DefaultLocalizeValue("Горизонтальный кросс")]
    ГоризонтальныйКросс,

    [DefaultLocalizeValue("Промежуточный кросс")]
    ПромежуточныйКросс,

    [DefaultLocalizeValue("Главный кросс")]
    ГлавныйКросс,

    [DefaultLocalizeValue("Телефонный кросс")]
    ТелефонныйКросс,

    [DefaultLocalizeValue("Панель второго представления")]
    ПанельВторогоПредставления,

    [DefaultLocalizeValue("ЛВС")]
    ЛВС,

    [DefaultLocalizeValue("Телефония")]
    Телефония,

    [DefaultLocalizeValue("Учитывать в ЛВС")]
    УчитыватьВЛВС,

    [DefaultLocalizeValue("Учитывать в телефонии")]
    УчитыватьВТелефонии,

    /// <summary>
    /// КлассА through КлассК form a run of ten consecutive members, valued 68 to 77. Because they
    /// are contiguous, КлассА + 3 equals КлассГ, which is 71, and КлассА + 9 equals КлассК, which
    /// is 77. Inserting any member inside this run would shift the later classes, and any offset
    /// arithmetic over the run would then land on the wrong class.
    /// </summary>
    [DefaultLocalizeValue("Класс А")]
    КлассА,

    [DefaultLocalizeValue("Класс Б")]
    КлассБ,

    [DefaultLocalizeValue("Класс В")]
    КлассВ,

    [DefaultLocalizeValue("Класс Г")]
    КлассГ,

    [DefaultLocalizeValue("Класс Д")]
    КлассД,

    [DefaultLocalizeValue("Класс Е")]
    КлассЕ,

    [DefaultLocalizeValue("Класс Ж")]
    КлассЖ,

    [DefaultLocalizeValue("Класс З")]
    КлассЗ,

    [DefaultLocalizeValue("Класс И")]
    КлассИ,

    [DefaultLocalizeValue("Класс К")]
    КлассК,

    [DefaultLocalizeValue("Суппорт")]
    Суппорт,

    [DefaultLocalizeValue("Рамка")]
    Рамка,

    /// <summary>
    /// This member's text, Модуль, is the same as the text of МодульПатчПанели further down. They
    /// are still distinct members with values 80 and 252. Translating one entry leaves the other
    /// unchanged, so a shared word can end up with two different translations.
    /// </summary>
    [DefaultLocalizeValue("Модуль")]
    Модуль,

    [DefaultLocalizeValue("Адаптер")]
    Адаптер,

    [DefaultLocalizeValue("Подрозетник")]
    Подрозетник,

    [DefaultLocalizeValue("Комплектации лючков")]
    КомплектацииЛючков,

    [DefaultLocalizeValue("Комплектация лючка")]
    КомплектацияЛючка,

    [DefaultLocalizeValue("Комплектации колонн")]
    КомплектацииКолонн,

    [DefaultLocalizeValue("Комплектация колонны")]
    КомплектацияКолонны,

    [DefaultLocalizeValue("Устройство СКС")]
    УстройствоСКС,

    [DefaultLocalizeValue("Лючок (СКС)")]
    Лючок_СКС_,

    /// <summary>
    /// Лючок__0_ is value 89. Its template puts the argument after a colon and space, so formatting
    /// it with "3" yields "Лючок: 3". СервиснаяКолонна__0_, just below, follows the same
    /// one-argument shape.
    /// </summary>
    [DefaultLocalizeValue("Лючок: {0}")]
    Лючок__0_,

    [DefaultLocalizeValue("Сервисная колонна: {0}")]
    СервиснаяКолонна__0_,

    [DefaultLocalizeValue("Комплектация сервисных колонн")]
    КомплектацияСервисныхКолонн,

    [DefaultLocalizeValue("Оборудование рабочих мест")]
    ОборудованиеРабочихМест,

    [DefaultLocalizeValue("Укажите назначения портов для подключения")]
    УкажитеНазначенияПортовДляПодключения,

    [DefaultLocalizeValue("Выборочное подключение")]
    ВыборочноеПодключение,

    [DefaultLocalizeValue("Номер шкафа")]
    НомерШкафа,

    [DefaultLocalizeValue("Номер шкафа на этаже")]
    НомерШкафаНаЭтаже,

    [DefaultLocalizeValue("Имя шкафа")]
    ИмяШкафа,

    [DefaultLocalizeValue("Номер порта панели")]
    НомерПортаПанели,

    [DefaultLocalizeValue("Обозначение рабочего места")]
    ОбозначениеРабочегоМеста,

    [DefaultLocalizeValue("Номер РМ на этаже")]
    НомерРМНаЭтаже,

    [DefaultLocalizeValue("Номер РМ в помещении")]
    НомерРМВПомещении,

    [DefaultLocalizeValue("Тип порта модуля РМ")]
    ТипПортаМодуляРМ,

    [DefaultLocalizeValue("Кабельная система модуля РМ")]
    КабельнаяСистемаМодуляРМ,

    [DefaultLocalizeValue("Номер юнита панели в шкафу")]
    НомерЮнитаПанелиВШкафу,

    [DefaultLocalizeValue("Кабельная система панели")]
    КабельнаяСистемаПанели,

    [DefaultLocalizeValue("Тип порта панели")]
    ТипПортаПанели,

    [DefaultLocalizeValue("Обозначение порта")]
    ОбозначениеПорта,

    [DefaultLocalizeValue("Номер порта на этаже")]
    НомерПортаНаЭтаже,

    [DefaultLocalizeValue("Аббревиатура")]
    Аббревиатура,

    [DefaultLocalizeValue("Ряд {0}")]
    Ряд_0_,

    [DefaultLocalizeValue("Группа подключения оборудования СКС")]
    ГруппаПодключенияОборудованияСКС,

    /// <summary>
    /// The parentheses are part of the default texts for _Медь_ and _Оптика_ (values 111 and 112).
    /// A caller that appends these to a name gets the brackets without adding its own, and adding
    /// its own would double them.
    /// </summary>
    [DefaultLocalizeValue("(Медь)")]
    _Медь_,

    [DefaultLocalizeValue("(Оптика)")]
    _Оптика_,

    [DefaultLocalizeValue("Группа панелей")]
    ГруппаПанелей,

    [DefaultLocalizeValue("Автоматическое создание группы панелей")]
    АвтоматическоеСозданиеГруппыПанелей,

    /// <summary>
    /// The member name ПанельКроссаСКС does not spell out its text. Its default is Панель
    /// горизонтального кросса, and its value is 116. Search by the default text, not by the member
    /// name, when looking for where a label comes from.
    /// </summary>
    [DefaultLocalizeValue("Панель горизонтального кросса")]
    ПанельКроссаСКС,

    [DefaultLocalizeValue("Используемые панели")]
    ИспользуемыеПанели,

    [DefaultLocalizeValue("Порядок вставки гор. кросса")]
    ПорядокВставкиКроссаСКС,

    [DefaultLocalizeValue("Наличие телефонного кросса")]
    НаличиеТелефонногоКросса,

    [DefaultLocalizeValue("Панель телефонного кросса")]
    ПанельТелефонногоКросса,

    [DefaultLocalizeValue("Порядок вставки тел. кросса")]
    ПорядокВставкиТел_Кросса,

    [DefaultLocalizeValue("Наличие коммутаторов")]
    НаличиеКоммутаторов,

    [DefaultLocalizeValue("Панель коммутатора")]
    ПанельКоммутатора,

    [DefaultLocalizeValue("Порядок вставки коммутаторов")]
    ПорядокВставкиКоммутаторов,

    [DefaultLocalizeValue("Наличие второго представления")]
    НаличиеВторогоПредставления,

    [DefaultLocalizeValue("Порядок вставки второго представления")]
    ПорядокВставкиВторогоПредставления,

    [DefaultLocalizeValue("Распределять по этажам")]
    РаспределятьПоЭтажам,

    [DefaultLocalizeValue("Создать структуру группы")]
    СоздатьСтруктуруГруппы,

    [DefaultLocalizeValue("Коммутационная панель (Модульная)")]
    КоммутационнаяПанель_Модульная_,

    [DefaultLocalizeValue("Излишние подключения")]
    ИзлишниеПодключения,

    [DefaultLocalizeValue("Порт: {0}")]
    Порт__0_,

    [DefaultLocalizeValue("Порт")]
    Порт,

    [DefaultLocalizeValue("Использовать порт")]
    ИспользоватьПорт,

    [DefaultLocalizeValue("Не использовать порт")]
    НеИспользоватьПорт,

    [DefaultLocalizeValue("Оборудование телефонных кроссов")]
    ОборудованиеТелефонныхКроссов,

    [DefaultLocalizeValue("Кол-во используемых модулей")]
    Кол_воИспользуемыхМодулей,

    [DefaultLocalizeValue("Используемый модуль")]
    ИспользуемыйМодуль,

    /// <summary>
    /// Модуль_ is the text "Модуль:" with no trailing space, while Модуль_0 below is "Модуль: "
    /// with one. Concatenating "2" gives "Модуль:2" with the first and "Модуль: 2" with the second.
    /// Pick the member that matches the spacing the caller needs.
    /// </summary>
    [DefaultLocalizeValue("Модуль:")]
    Модуль_,

    [DefaultLocalizeValue("Максимальное число модулей в ряду")]
    МаксимальноеЧислоМодулейВРяду,

    [DefaultLocalizeValue("Список модулей")]
    СписокМодулей,

    [DefaultLocalizeValue("Авт. распределение")]
    Авт_Распределение,

    [DefaultLocalizeValue("Плинт профиля СКС")]
    ПлинтПрофиляСКС,

    [DefaultLocalizeValue("Список пар")]
    СписокПар,

    [DefaultLocalizeValue("Число пар")]
    ЧислоПар,

    [DefaultLocalizeValue("Номер модуля")]
    НомерМодуля,

    [DefaultLocalizeValue("Имя модуля")]
    ИмяМодуля,

    [DefaultLocalizeValue("Плинт СКС")]
    ПлинтСКС,

    [DefaultLocalizeValue("Пара плинта профайла СКС")]
    ПараПлинтаПрофайлаСКС,

    [DefaultLocalizeValue("Используется:")]
    Используется_,

    [DefaultLocalizeValue("Номер пары")]
    НомерПары,

    [DefaultLocalizeValue("Используемая пара")]
    ИспользуемаяПара,

    [DefaultLocalizeValue("До: Номер порта")]
    До_НомерПорта,

    [DefaultLocalizeValue("До: Номер панели")]
    До_НомерПанели,

    [DefaultLocalizeValue("До: Номер шкафa")]
    До_НомерШкафa,

    [DefaultLocalizeValue("До: Номер комнаты")]
    До_НомерКомнаты,

    [DefaultLocalizeValue("Модуль панели")]
    МодульПанели,

    /// <summary>
    /// The trailing space is part of the default text, so this member can be concatenated directly
    /// with a number or name. For example, "Модуль: " + "4" becomes "Модуль: 4". Its value is 159.
    /// </summary>
    [DefaultLocalizeValue("Модуль: ")]
    Модуль_0,

    [DefaultLocalizeValue("Метод распред. подключений")]
    МетодРаспред_Подключений,

    [DefaultLocalizeValue("Распределение подключений")]
    РаспределениеПодключений,

    [DefaultLocalizeValue("Имя группы подключений")]
    ИмяГруппыПодключений,

    [DefaultLocalizeValue("Подключение объектов")]
    ПодключениеОбъектов_,

    [DefaultLocalizeValue("Панели блоки розеток")]
    ПанелиБлокиРозеток,

    [DefaultLocalizeValue("Запись кабеля СКС")]
    ЗаписьКабеляСКС,

    [DefaultLocalizeValue("Соединение СКС")]
    СоединениеСКС,

    /// <summary>
    /// Соединение ends in a space, unlike СоединениеСКС, so it can prefix a following name
    /// directly. Trimming the text here would make every concatenation that relies on it lose the
    /// separator.
    /// </summary>
    [DefaultLocalizeValue("Соединение ")]
    Соединение,

    [DefaultLocalizeValue("Кол-во используемых пар на порт")]
    Кол_воИспользуемыхПарНаПорт,

    [DefaultLocalizeValue("Соединение патч-панели")]
    СоединениеПатч_панели,

    [DefaultLocalizeValue("Первый порт")]
    ПервыйПорт,

    [DefaultLocalizeValue("Число портов")]
    ЧислоПортов,

    [DefaultLocalizeValue("Первый модуль")]
    ПервыйМодуль,

    [DefaultLocalizeValue("Соединение тел. кросса")]
    СоединениеТел_Кросса,

    [DefaultLocalizeValue("Разделывать кабель с нового модуля")]
    РазделыватьКабельСНовогоМодуля,

    /// <summary>
    /// This template takes one argument, inserted at the end of the text. Formatting it with "A"
    /// gives "Разделывать кабель с нового модуля в A". КоличествоМодулейВ_0_ below has the same
    /// shape, so both need exactly one argument at their {0}.
    /// </summary>
    [DefaultLocalizeValue("Разделывать кабель с нового модуля в {0}")]
    РазделыватьКабельСНовогоМодуляВ_0_,

    [DefaultLocalizeValue("Количество модулей в {0}")]
    КоличествоМодулейВ_0_,

    [DefaultLocalizeValue("Используемые кабели")]
    ИспользуемыеКабели,

    [DefaultLocalizeValue("Длина кабеля (м)")]
    ДлинаКабеля_м_,

    [DefaultLocalizeValue("Длина кабеля + запас (м)")]
    ДлинаКабеля_Запас_м_,

    /// <summary>
    /// Several port labels share a stem but differ in punctuation and placeholders. Порт is plain
    /// "Порт", Порт_ adds a colon, Порт0 adds a trailing space, and Порт__0_ is "Порт: {0}".
    /// Порт_0__1_ further down is "Порт {0} {1}": formatting it with 5 and "A" gives "Порт 5 A".
    /// </summary>
    [DefaultLocalizeValue("Порт ")]
    Порт0,

    [DefaultLocalizeValue("Тип разъема")]
    ТипРазъема,

    [DefaultLocalizeValue("Дополнительная длина кабеля, м")]
    ДополнительнаяДлинаКабеля_М,

    [DefaultLocalizeValue("Маркировка порта")]
    МаркировкаПорта,

    [DefaultLocalizeValue("Маркировка кабеля (полная)")]
    МаркировкаКабеля_полная_,

    [DefaultLocalizeValue("Имя порта")]
    ИмяПорта,

    [DefaultLocalizeValue("Назначение порта")]
    НазначениеПорта,

    [DefaultLocalizeValue("Учитывать соединение")]
    УчитыватьСоединение,

    [DefaultLocalizeValue("Используемые пары:")]
    ИспользуемыеПары_,

    [DefaultLocalizeValue("Порт:")]
    Порт_,

    [DefaultLocalizeValue("Подключения")]
    Подключения,

    [DefaultLocalizeValue("Не подключен")]
    НеПодключен,

    [DefaultLocalizeValue("Шкаф:")]
    Шкаф_,

    [DefaultLocalizeValue("Обозначение панели")]
    ОбозначениеПанели,

    [DefaultLocalizeValue("Номер шкафа:")]
    НомерШкафа_,

    [DefaultLocalizeValue("Номер панели:")]
    НомерПанели_,

    [DefaultLocalizeValue("Шаблон маркировки")]
    ШаблонМаркировки,

    [DefaultLocalizeValue("Номер порта в помещении")]
    НомерПортаВПомещении,

    [DefaultLocalizeValue("Обозначение РМ")]
    ОбозначениеРМ,

    [DefaultLocalizeValue("Тип порта")]
    ТипПорта,

    [DefaultLocalizeValue("Новый тип")]
    НовыйТип,

    [DefaultLocalizeValue("Кол-во линий порта (1/2)")]
    Кол_воЛинийПорта_1_2_,

    [DefaultLocalizeValue("Для оптических разъемов")]
    ДляОптическихРазъемов,

    [DefaultLocalizeValue("Комплектации телефонных кроссов")]
    КомплектацииТелефонныхКроссов,

    [DefaultLocalizeValue("АТС: {0}")]
    АТС__0_,

    [DefaultLocalizeValue("Телефонные кроссы")]
    ТелефонныеКроссы,

    /// <summary>
    /// This template takes two arguments, and the second one is wrapped in parentheses by the text
    /// itself. Formatting it with "A" and "B" gives "Телефонный кросс: A (B)". Its value is 204.
    /// </summary>
    [DefaultLocalizeValue("Телефонный кросс: {0} ({1})")]
    ТелефонныйКросс__0___1__,

    [DefaultLocalizeValue("Телефонные кроссы РМ")]
    ТелефонныеКроссыРМ,

    [DefaultLocalizeValue("Телефонный кросс для РМ")]
    ТелефонныйКроссДляРМ,

    /// <summary>
    /// Each \n is an escape for a line break. The text therefore spans three lines: a fixed message
    /// line, then the first argument, then the second. With string.Format, both {0} and {1} must be
    /// supplied. The member's value is 207.
    /// </summary>
    [DefaultLocalizeValue("Мастер СКС групп порта не является IScsShell\n{0}\n{1}")]
    МастерСКСГруппПортаНеЯвляетсяIScsShell_0__1_,

    [DefaultLocalizeValue("Параметры расстановки РМ")]
    ПараметрыРасстановкиРМ,

    [DefaultLocalizeValue("Расчетное число РМ")]
    РасчетноеЧислоРМ,

    [DefaultLocalizeValue("Устанавливаемое число РМ")]
    УстанавливаемоеЧислоРМ,

    /// <summary>
    /// The unit is part of the label text, Отступ, мм. A caller displaying this label next to a
    /// value must supply that value in millimetres, or the label and the value will disagree.
    /// </summary>
    [DefaultLocalizeValue("Отступ, мм")]
    Отступ,

    [DefaultLocalizeValue("Автоматическая расстановка рабочих мест")]
    АвтоматическаяРасстановкаРабочихМест,

    [DefaultLocalizeValue("Порт {0} {1}")]
    Порт_0__1_,

    [DefaultLocalizeValue("Позиция (маркировка) РМ")]
    Позиция_маркировка_РМ,

    [DefaultLocalizeValue("Маркировка\\Обознанчение [Выноска]")]
    Маркировка_Обознанчение_Выноска_,

    [DefaultLocalizeValue("Порядковый номер в помещении")]
    ПорядковыйНомерВПомещении,

    [DefaultLocalizeValue("Порядковый номер")]
    ПорядковыйНомер,

    [DefaultLocalizeValue("Порядковый номер на этаже")]
    ПорядковыйНомерНаЭтаже,

    [DefaultLocalizeValue("Сквозная маркировка портов")]
    СквознаяМаркировкаПортов,

    [DefaultLocalizeValue("Высота установки [Выноска]")]
    ВысотаУстановки_Выноска_,

    [DefaultLocalizeValue("Позиция (маркировка) портов РМ")]
    Позиция_маркировка_ПортовРМ,

    [DefaultLocalizeValue("Конфигурации РМ")]
    КонфигурацииРМ,

    [DefaultLocalizeValue("Префикс маркировки")]
    ПрефиксМаркировки,

    /// <summary>
    /// This text is phrased as a question ending with a question mark. The member name ends with an
    /// underscore in the same place. Its value is 224.
    /// </summary>
    [DefaultLocalizeValue("Удалить выбранный объект из конфигурации и всех рабочих мест?")]
    УдалитьВыбранныйОбъектИзКонфигурацииИВсехРабочихМест_,

    [DefaultLocalizeValue("Настройки рабочих мест")]
    НастройкиРабочихМест,

    [DefaultLocalizeValue("Выбрать конфигурацию РМ с плана")]
    ВыбратьКонфигурациюРМсПлана,

    [DefaultLocalizeValue("Укажите РМ на плане")]
    УкажитеРМнаПлане,

    [DefaultLocalizeValue("Дополнительные свойства помещения")]
    ДополнительныеСвойстваПомещения,

    [DefaultLocalizeValue("Имя слоя: {0}")]
    ИмяСлоя__0_,

    [DefaultLocalizeValue("Уго перепада высот: {0}")]
    УгоПерепадаВысот__0_,

    [DefaultLocalizeValue("Рабочие места")]
    РабочиеМеста,

    /// <summary>
    /// The От: and До: members form from/to pairs for cabinet, panel, room and building fields,
    /// valued 234 to 244. The earlier До_НомерПорта group (values 151 to 154) uses the same До:
    /// prefix under different member names.
    /// </summary>
    [DefaultLocalizeValue("От: Обозначение шкафа")]
    ОтОбозначениеШкафа,

    [DefaultLocalizeValue("От: Имя панели")]
    ОтИмяПанели,

    [DefaultLocalizeValue("До: Имя панели")]
    ДоИмяПанели,

    [DefaultLocalizeValue("От: Номер панели")]
    ОтНомерПанели,

    /// <summary>
    /// ДоНомерПанели has the same text, До: Номер панели, as До_НомерПанели earlier. They are
    /// different members, valued 238 and 152. Code that stores either number must stay with that
    /// member, because the texts alone cannot tell them apart.
    /// </summary>
    [DefaultLocalizeValue("До: Номер панели")]
    ДоНомерПанели,

    [DefaultLocalizeValue("До: Обозначение шкафа")]
    ДоОбозначениеШкафа,

    [DefaultLocalizeValue("От: Номер шкафа")]
    ОтНомерШкафа,

    [DefaultLocalizeValue("До: Номер шкафа")]
    ДоНомерШкафа,

    [DefaultLocalizeValue("От: Номер комнаты")]
    ОтНомерКомнаты,

    [DefaultLocalizeValue("От: Номер здания")]
    ОтНомерЗдания,

    [DefaultLocalizeValue("До: Номер здания")]
    ДоНомерЗдания,

    [DefaultLocalizeValue("Многобуквенный код шкафа")]
    МногобуквенныйКодШкафа,

    [DefaultLocalizeValue("Обозначение подключения")]
    ОбозначениеПодключения,

    [DefaultLocalizeValue("Вид панели")]
    ВидПанели,

    /// <summary>
    /// Предсобранная and Наборная are the two panel-kind texts that follow ВидПанели, valued 248
    /// and 249. Наборные and НаборнаяПатчПанель below are separate members, not aliases of these.
    /// </summary>
    [DefaultLocalizeValue("Предсобранная")]
    Предсобранная,

    [DefaultLocalizeValue("Наборная")]
    Наборная,

    [DefaultLocalizeValue("Сборки коммутационных панелей")]
    СборкиКоммутационныхПанелей,

    [DefaultLocalizeValue("Наборная патч-панель")]
    НаборнаяПатчПанель,

    [DefaultLocalizeValue("Номер слота в панели")]
    НомерСлотаВПанели,

    [DefaultLocalizeValue("Свойства сборки")]
    СвойстваСборкиПатчПанели,

    [DefaultLocalizeValue("Модуль")]
    МодульПатчПанели,

    [DefaultLocalizeValue("Графика слота")]
    ГрафикаСлота,

    [DefaultLocalizeValue("Слот")]
    Слот,

    [DefaultLocalizeValue("Наборные")]
    Наборные,

    [DefaultLocalizeValue("Предсобранное рабочее место")]
    ПредсобранноеРабочееМесто,

    [DefaultLocalizeValue("Аксессуары розеток")]
    АксессуарыРозеток,

    [DefaultLocalizeValue("Модули телекоммуникационные")]
    МодулиТелекоммуникационные,
    /// <summary>
    /// From here on, the default texts are English, and each member now directly follows the
    /// previous attribute. The numbering simply continues, so ActiveModuleName is 259. The language
    /// of a default has no effect on a member's value.
    /// </summary>
    [DefaultLocalizeValue("Active module name")]
    ActiveModuleName,
    [DefaultLocalizeValue("Actual srd count prop name")]
    ActualSrdCount_PropName,
    [DefaultLocalizeValue("Add cabel length")]
    AddCabelLength,
    [DefaultLocalizeValue("Add length")]
    AddLength,
    [DefaultLocalizeValue("Attach all")]
    AttachAll,
    [DefaultLocalizeValue("Attach selectable")]
    AttachSelectable,
    [DefaultLocalizeValue("Begins first in the group")]
    BeginsFirstInTheGroup,
    [DefaultLocalizeValue("Buck hodv ni")]
    Buck_Hodv_ni,
    [DefaultLocalizeValue("Building index from")]
    BuildingIndexFrom,
    [DefaultLocalizeValue("Building number to")]
    BuildingNumberTo,
    [DefaultLocalizeValue("Category advanced")]
    CATEGORY_ADVANCED,
    [DefaultLocalizeValue("Commutation panel")]
    COMMUTATION_PANEL,
    [DefaultLocalizeValue("Commutation panel order")]
    COMMUTATION_PANEL_ORDER,
    /// <summary>
    /// The member name carries no hint of the argument, but its text, Connector BOX {0}, needs one.
    /// CONNECTOR_BOX has value 272; formatting it with "2" gives "Connector BOX 2".
    /// </summary>
    [DefaultLocalizeValue("Connector BOX {0}")]
    CONNECTOR_BOX,
    [DefaultLocalizeValue("Connector BOX unuse SET")]
    CONNECTOR_BOX_UNUSE_SET,
    [DefaultLocalizeValue("Connector BOX USE SET")]
    CONNECTOR_BOX_USE_SET,
    [DefaultLocalizeValue("Cabel lenght")]
    CabelLenght,
    [DefaultLocalizeValue("Cabel length in meters")]
    CabelLengthInMeters,
    [DefaultLocalizeValue("Cabinet")]
    Cabinet,
    [DefaultLocalizeValue("Calculated SRD count prop name")]
    CalculatedSRDCount_PropName,
    [DefaultLocalizeValue("Calculated srd count category")]
    CalculatedSrdCount_Category,
    [DefaultLocalizeValue("Commutication cabinet commutication panel socket switch")]
    CommuticationCabinetCommuticationPanelSocketSwitch,
    [DefaultLocalizeValue("Commutication cabinet commutication panel utp switch dc")]
    CommuticationCabinetCommuticationPanelUtpSwitchDc,
    [DefaultLocalizeValue("Commutication cabinet commutication panel utp switch hc")]
    CommuticationCabinetCommuticationPanelUtpSwitchHc,
    [DefaultLocalizeValue("Commutication cabinet commutication panel utp switch ic")]
    CommuticationCabinetCommuticationPanelUtpSwitchIc,
    [DefaultLocalizeValue("Commutication cabinet commutication panel utp switch mc")]
    CommuticationCabinetCommuticationPanelUtpSwitchMc,
    [DefaultLocalizeValue("Commutication cabinet commutication panel utp switch tc")]
    CommuticationCabinetCommuticationPanelUtpSwitchTc,
    [DefaultLocalizeValue("Cord mark full")]
    CordMarkFull,
    [DefaultLocalizeValue("Couple")]
    Couple,
    [DefaultLocalizeValue("Couple count")]
    CoupleCount,
    /// <summary>
    /// This template takes two arguments, separated by a single space. Formatting it with "A" and
    /// "B" appends "A B" to the fixed words, and passing fewer than two arguments to string.Format
    /// throws.
    /// </summary>
    [DefaultLocalizeValue("Cross cabinet tooltip string template {0} {1}")]
    CrossCabinetTooltipStringTemplate,
    [DefaultLocalizeValue("Distribute by level")]
    DistributeByLevel,
    [DefaultLocalizeValue("Doc category service")]
    DocCategoryService,
    [DefaultLocalizeValue("Ends first in the group")]
    EndsFirstInTheGroup,
    [DefaultLocalizeValue("Generate panel")]
    GENERATE_PANEL,
    [DefaultLocalizeValue("HAS commutation")]
    HAS_COMMUTATION,
    [DefaultLocalizeValue("HAS phone cross")]
    HAS_PHONE_CROSS,
    [DefaultLocalizeValue("HAS second view")]
    HAS_SECOND_VIEW,
    [DefaultLocalizeValue("LV")]
    LV,
    /// <summary>
    /// LayerName (value 304) and ИмяСлоя__0_ (value 229) are separate members with different
    /// templates. LayerName has no colon before {0}, while ИмяСлоя__0_ does. Switching between them
    /// changes the formatted text even with the same argument.
    /// </summary>
    [DefaultLocalizeValue("Layer name {0}")]
    LayerName,
    [DefaultLocalizeValue("Marking abbreviation")]
    MARKING_ABBREVIATION,
    [DefaultLocalizeValue("Model panle")]
    MODEL_PANLE,
    [DefaultLocalizeValue("Mask")]
    Mask,
    [DefaultLocalizeValue("Master name")]
    MasterName,
    [DefaultLocalizeValue("Master panel")]
    MasterPanel,
    [DefaultLocalizeValue("Master panel id")]
    MasterPanelId,
    [DefaultLocalizeValue("Master panel name")]
    MasterPanelName,
    [DefaultLocalizeValue("Master port")]
    MasterPort,
    [DefaultLocalizeValue("Master port mark")]
    MasterPortMark,
    [DefaultLocalizeValue("Master shell")]
    MasterShell,
    [DefaultLocalizeValue("Master shell id")]
    MasterShellId,
    [DefaultLocalizeValue("Master shell name")]
    MasterShellName,
    [DefaultLocalizeValue("Master shell number")]
    MasterShellNumber,
    [DefaultLocalizeValue("Mat 5109")]
    Mat_5109,
    [DefaultLocalizeValue("Mat 5111")]
    Mat_5111,
    [DefaultLocalizeValue("Middle in the group")]
    MiddleInTheGroup,
    [DefaultLocalizeValue("Modules localize")]
    ModulesLocalize,
    [DefaultLocalizeValue("Multi letter code")]
    MultiLetterCode,
    [DefaultLocalizeValue("Name plint")]
    NamePlint,
    [DefaultLocalizeValue("No data about wp")]
    NoDataAboutWp,
    [DefaultLocalizeValue("Not belonging to any panel")]
    NotBelongingToAnyPanel,
    [DefaultLocalizeValue("Num of plint module in use")]
    NumOfPlintModuleInUse,
    [DefaultLocalizeValue("Num plint")]
    NumPlint,
    [DefaultLocalizeValue("Num type index")]
    NumTypeIndex,
    [DefaultLocalizeValue("Num type room index")]
    NumTypeRoomIndex,
    [DefaultLocalizeValue("OPT")]
    OPT,
    [DefaultLocalizeValue("Over port")]
    OVER_PORT,
    [DefaultLocalizeValue("Object lib namespace category tag")]
    ObjectLibNamespaceCategoryTag,
    [DefaultLocalizeValue("Object lib namespace scs phone profile plural forms")]
    ObjectLibNamespaceScsPhoneProfilePluralForms,
    [DefaultLocalizeValue("Object property master object category")]
    ObjectPropertyMasterObjectCategory,
    [DefaultLocalizeValue("Outlet")]
    Outlet,
    [DefaultLocalizeValue("Panel model title")]
    PANEL_MODEL_TITLE,
    [DefaultLocalizeValue("Panel ports order")]
    PANEL_PORTS_ORDER,
    [DefaultLocalizeValue("Patch panel")]
    PATCH_PANEL,
    [DefaultLocalizeValue("Phone panel")]
    PHONE_PANEL,
    [DefaultLocalizeValue("Phone panel order")]
    PHONE_PANEL_ORDER,
    /// <summary>
    /// C# names are case-sensitive, so PORT here and Port below are two legal members. They have
    /// values 335 and 350 but the same text, Port. PORT_MARK and PortMark likewise both read Port
    /// mark, at 336 and 351.
    /// </summary>
    [DefaultLocalizeValue("Port")]
    PORT,
    [DefaultLocalizeValue("Port mark")]
    PORT_MARK,
    [DefaultLocalizeValue("Port number")]
    PORT_NUMBER,
    [DefaultLocalizeValue("Port stamp")]
    PORT_STAMP,
    [DefaultLocalizeValue("Panel index from")]
    PanelIndexFrom,
    [DefaultLocalizeValue("Panel index to")]
    PanelIndexTo,
    [DefaultLocalizeValue("Panel name from")]
    PanelNameFrom,
    [DefaultLocalizeValue("Panel name to")]
    PanelNameTo,
    [DefaultLocalizeValue("Parent cable type")]
    ParentCableType,
    [DefaultLocalizeValue("Parent port type")]
    ParentPortType,
    [DefaultLocalizeValue("Phone cross util unit text")]
    PhoneCrossUtilUnitText,
    [DefaultLocalizeValue("Placework place in room title")]
    PlaceworkPlaceInRoom_Title,
    [DefaultLocalizeValue("Plint description")]
    PlintDescription,
    [DefaultLocalizeValue("Plint module description")]
    PlintModuleDescription,
    [DefaultLocalizeValue("Por port type not equal port type in slot")]
    PorPortTypeNotEqualPortTypeInSlot,
    [DefaultLocalizeValue("Port")]
    Port,
    [DefaultLocalizeValue("Port mark")]
    PortMark,
    [DefaultLocalizeValue("Port marking")]
    PortMarking,
    [DefaultLocalizeValue("Port name")]
    PortName,
    [DefaultLocalizeValue("Port pourpose")]
    PortPourpose,
    [DefaultLocalizeValue("Port type")]
    PortType,
    [DefaultLocalizeValue("Port using")]
    PortUsing,
    [DefaultLocalizeValue("Pra port purpose")]
    PraPortPurpose,
    [DefaultLocalizeValue("Property name num floor index")]
    PropertyNameNumFloorIndex,
    [DefaultLocalizeValue("Property name num room index")]
    PropertyNameNumRoomIndex,
    [DefaultLocalizeValue("Real cabel length")]
    RealCabelLength,
    [DefaultLocalizeValue("Rectangle distributing algorithm")]
    RectangleDistributingAlgorithm,
    [DefaultLocalizeValue("Room number from")]
    RoomNumberFrom,
    [DefaultLocalizeValue("SCS lines type")]
    SCSLinesType,
    [DefaultLocalizeValue("Second view panel")]
    SECOND_VIEW_PANEL,
    [DefaultLocalizeValue("Second view panel order")]
    SECOND_VIEW_PANEL_ORDER,
    [DefaultLocalizeValue("Shell name")]
    SHELL_NAME,
    [DefaultLocalizeValue("Shell number")]
    SHELL_NUMBER,
    [DefaultLocalizeValue("Simple panel")]
    SIMPLE_PANEL,
    [DefaultLocalizeValue("Safe cabel length")]
    SafeCabelLength,
    [DefaultLocalizeValue("Scheme format category device")]
    SchemeFormatCategoryDevice,
    [DefaultLocalizeValue("Scs cabel record object name")]
    ScsCabelRecordObjectName,
    [DefaultLocalizeValue("Scs cross description")]
    ScsCrossDescription,
    [DefaultLocalizeValue("Scs device")]
    ScsDevice,
    [DefaultLocalizeValue("Scs hatch")]
    ScsHatch,
    /// <summary>
    /// ScsHatchFormat, ScsProfileName, ScsServiceColumnFormat, Ugo, UgoTypeNameSchemeElement and
    /// UsingWiresText each end with a single {0}. Each needs one argument; with "7", ScsHatchFormat
    /// becomes "Scs hatch format 7".
    /// </summary>
    [DefaultLocalizeValue("Scs hatch format {0}")]
    ScsHatchFormat,
    [DefaultLocalizeValue("Scs hatch ugo")]
    ScsHatchUgo,
    [DefaultLocalizeValue("Scs phone cross wp description")]
    ScsPhoneCrossWpDescription,
    [DefaultLocalizeValue("Scs phone profile category")]
    ScsPhoneProfileCategory,
    [DefaultLocalizeValue("Scs phone profile max modules text")]
    ScsPhoneProfileMaxModulesText,
    [DefaultLocalizeValue("Scs port type")]
    ScsPortType,
    [DefaultLocalizeValue("Scs profile name {0}")]
    ScsProfileName,
    [DefaultLocalizeValue("Scs profile variant")]
    ScsProfileVariant,
    [DefaultLocalizeValue("Scs service column")]
    ScsServiceColumn,
    [DefaultLocalizeValue("Scs service column format {0}")]
    ScsServiceColumnFormat,
    [DefaultLocalizeValue("Scs service column spec")]
    ScsServiceColumnSpec,
    [DefaultLocalizeValue("Scs utp socket")]
    ScsUtpSocket,
    [DefaultLocalizeValue("Scs utp socket accessory")]
    ScsUtpSocketAccessory,
    [DefaultLocalizeValue("Scs utp socket module")]
    ScsUtpSocketModule,
    [DefaultLocalizeValue("Scs utp socket module category")]
    ScsUtpSocketModuleCategory,
    [DefaultLocalizeValue("Scs utp socket preassembled")]
    ScsUtpSocketPreassembled,
    [DefaultLocalizeValue("Select port name")]
    SelectPortName,
    [DefaultLocalizeValue("Select workplace to define parameters")]
    Select_workplace_to_define_parameters,
    [DefaultLocalizeValue("Set assignments")]
    SetAssignments,
    [DefaultLocalizeValue("Shell name from")]
    ShellNameFrom,
    [DefaultLocalizeValue("Shell name to")]
    ShellNameTo,
    [DefaultLocalizeValue("Shell number from")]
    ShellNumberFrom,
    [DefaultLocalizeValue("Shell number to")]
    ShellNumberTo,
    [DefaultLocalizeValue("Shells room number")]
    ShellsRoomNumber,
    [DefaultLocalizeValue("Slot number")]
    SlotNumber,
    [DefaultLocalizeValue("Socket")]
    Socket,
    [DefaultLocalizeValue("Socket port type")]
    SocketPortType,
    [DefaultLocalizeValue("Sorting by hand")]
    SortingByHand,
    [DefaultLocalizeValue("Sorting by panel")]
    SortingByPanel,
    [DefaultLocalizeValue("Sorting by panel multiple")]
    SortingByPanelMultiple,
    [DefaultLocalizeValue("Table wiring")]
    TableWiring,
    [DefaultLocalizeValue("Term dir port mark")]
    TermDirPortMark,
    [DefaultLocalizeValue("Term label note")]
    TermLabelNote,
    [DefaultLocalizeValue("Term mark name")]
    TermMarkName,
    [DefaultLocalizeValue("Term mount height")]
    TermMountHeight,
    [DefaultLocalizeValue("Term port mark name")]
    TermPortMarkName,
    [DefaultLocalizeValue("UTP")]
    UTP,
    [DefaultLocalizeValue("UTP 5 E socket RJ 45")]
    UTP5E_Socket_RJ45,
    [DefaultLocalizeValue("Ugo {0}")]
    Ugo,
    [DefaultLocalizeValue("Ugo head name atc")]
    UgoHeadNameAtc,
    [DefaultLocalizeValue("Ugo name atc")]
    UgoNameAtc,
    [DefaultLocalizeValue("Ugo name scs port object")]
    UgoNameScsPortObject,
    [DefaultLocalizeValue("Ugo type name scheme element {0}")]
    UgoTypeNameSchemeElement,
    [DefaultLocalizeValue("Unknown")]
    Unknown,
    /// <summary>
    /// UsingByWire is value 419, and its one placeholder follows the fixed text. Formatting it with
    /// "3" gives "Using by wire 3".
    /// </summary>
    [DefaultLocalizeValue("Using by wire {0}")]
    UsingByWire,
    [DefaultLocalizeValue("Using contacts")]
    UsingContacts,
    [DefaultLocalizeValue("Using pairs")]
    UsingPairs,
    [DefaultLocalizeValue("Using wires text {0}")]
    UsingWiresText,
    [DefaultLocalizeValue("Utl hatch mount")]
    UtlHatchMount,
    [DefaultLocalizeValue("Utl hatch mount group")]
    UtlHatchMountGroup,
    [DefaultLocalizeValue("Utl phone cross mount")]
    UtlPhoneCrossMount,
    [DefaultLocalizeValue("Utl service column mount")]
    UtlServiceColumnMount,
    [DefaultLocalizeValue("Utl service column mount group")]
    UtlServiceColumnMountGroup,
    [DefaultLocalizeValue("Work place floor")]
    WORK_PLACE_FLOOR,
    [DefaultLocalizeValue("Work place mark")]
    WORK_PLACE_MARK,
    [DefaultLocalizeValue("Work place room")]
    WORK_PLACE_ROOM,
    [DefaultLocalizeValue("Wp distance from wall prop name")]
    WpDistanceFromWall_PropName,
    [DefaultLocalizeValue("Wp mark")]
    WpMark,
    [DefaultLocalizeValue("Wp marking")]
    WpMarking,
    [DefaultLocalizeValue("Wp num floor")]
    WpNumFloor,
    [DefaultLocalizeValue("Wp num room index")]
    WpNumRoomIndex,
    /// <summary>
    /// masterDevice is the only member in this run whose name starts with a lowercase letter. It is
    /// distinct from MasterShell, MasterPanel and the other Master entries above, and its value is
    /// 436.
    /// </summary>
    [DefaultLocalizeValue("Master device")]
    masterDevice,
    [DefaultLocalizeValue("Айха")]
    Айха,
    [DefaultLocalizeValue("Видеокоммуникации")]
    Видеокоммуникации,
    [DefaultLocalizeValue("Имя группы для сортировки")]
    Имя_группы_для_сортировки,
    [DefaultLocalizeValue("Категория рабочие местал проперти")]
    КатегорияРабочиеМесталПроперти,
    [DefaultLocalizeValue("Количество гнезд")]
    Количество_гнезд,
    [DefaultLocalizeValue("Метод группы подключений В")]
    МетодГруппыПодключенийВ,
    [DefaultLocalizeValue("Обозначение расширения помещения для раб мест")]
    ОбозначениеРасширенияПомещенияДляРабМест,
    /// <summary>
    /// This template takes two arguments, inserted at the end and separated by a space. Its value
    /// is 444.
    /// </summary>
    [DefaultLocalizeValue("Ошибка время для сортировки только дист плат сервер ошибка {0} {1}")]
    ОшибкаВремяДляСортировкиТолькоДистПлатСерверОшибка,
    [DefaultLocalizeValue("Панель ГГЯ")]
    ПанельГГЯ,
    [DefaultLocalizeValue("Панель для коммуникаций")]
    ПанельДляКоммуникаций,
    [DefaultLocalizeValue("Панель для телефонных розеток")]
    ПанельДляТелефонныхРозеток,
    [DefaultLocalizeValue("Панель ЛИНИЯ")]
    ПанельЛИНИЯ,
    [DefaultLocalizeValue("Панель подключения телекоммуникационных розеток")]
    ПанельПодключенияТелекоммуникационныхРозеток,
    [DefaultLocalizeValue("Панель ХОВОВЫ")]
    ПанельХОВОВЫ,
    [DefaultLocalizeValue("Параметры группировки панели")]
    Параметры_группировки_панели,
    [DefaultLocalizeValue("Подключать С второго вида")]
    ПодключатьСВторогоВида,
    [DefaultLocalizeValue("Подключать С коммутацией")]
    ПодключатьСКоммутацией,
    [DefaultLocalizeValue("Подключать телефонные розетки")]
    ПодключатьТелефонныеРозетки,
    [DefaultLocalizeValue("Получить конфигурацию из плана")]
    ПолучитьКонфигурациюИзПлана,
    [DefaultLocalizeValue("Порядок подключения второго вида")]
    ПорядокПодключенияВторогоВида,
    [DefaultLocalizeValue("Порядок подключения литера торасимвол")]
    ПорядокПодключенияЛитераТорасимвол,
    [DefaultLocalizeValue("Порядок подключения литераторасимвол")]
    ПорядокПодключенияЛитераторасимвол,
    [DefaultLocalizeValue("Порядок подключения панели")]
    ПорядокПодключенияПанели,
    [DefaultLocalizeValue("Распределять группы подключений по этажам")]
    РаспределятьГруппыПодключенийПоЭтажам,
    [DefaultLocalizeValue("Структура разделки кабеля")]
    Структура_разделки_кабеля,
    [DefaultLocalizeValue("Телефонныё панель ТИШИНА")]
    ТелефонныёПанельТИШИНА,
    [DefaultLocalizeValue("Тип рабочего места проперти")]
    ТипРабочегоМестаПроперти,
    [DefaultLocalizeValue("Тип рабочие места загл")]
    ТипРабочиеМестаЗагл,
    [DefaultLocalizeValue("Типы гнезд")]
    Типы_гнезд,
    [DefaultLocalizeValue("Шлюз ЛВС")]
    Шлюз_ЛВС,
    /// <summary>
    /// The final run goes back to Russian default texts under lowerCamel and ty-prefixed names,
    /// valued 467 to 481. Several of its texts repeat earlier ones: tyPortTitle has the same text
    /// as ОбозначениеПорта (value 107), and labelPatchCord has the same text as Патч_корды (value
    /// 21).
    /// </summary>
    [DefaultLocalizeValue("Групповое кабельное подключение")]
    tyGroupCabelConnectionScsThreadRecord,
    [DefaultLocalizeValue("Маска обозначения")]
    tyMaskScsGroupPort,
    [DefaultLocalizeValue("Обозначение порта")]
    tyPortTitle,
    [DefaultLocalizeValue("Кол-во используемых пар")]
    usingPairs,
    [DefaultLocalizeValue("Общие параметры")]
    categoryGeneralParam,
    [DefaultLocalizeValue("Начальный порт")]
    startPort,
    [DefaultLocalizeValue("Кол-во используемых портов")]
    usingPorts,
    [DefaultLocalizeValue("Начальный плинт")]
    startPlint,
    [DefaultLocalizeValue("Плинты")]
    categoryPlint,
    [DefaultLocalizeValue("Начинать новый плинт этим кабелем")]
    startNewPlintByCableThis,
    [DefaultLocalizeValue("Кабели")]
    ScsPatchCableTitlte,
    [DefaultLocalizeValue("Длина кабеля")]
    tyCableLength,
    [DefaultLocalizeValue("Длина кабеля, м")]
    tyCableLengthInMeter,
    [DefaultLocalizeValue("Кабельное подключение")]
    categoryCableConnection,
    /// <summary>
    /// labelPatchCord is the last member, so its value, 481, is the highest in the enum. Members
    /// added after it keep every existing number unchanged. The trailing comma after it is legal in
    /// C#, so appending an entry does not require editing this line.
    /// </summary>
    [DefaultLocalizeValue("Патч-корды")]
    labelPatchCord,
}
