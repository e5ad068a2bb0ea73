/*
 * Declares one enum whose members are keys for the user-facing text of electrical load
 * calculations. The texts cover feeder and building-entry types, consumer categories, demand and
 * simultaneity coefficients, and references to normative tables. Each member carries a
 * DefaultLocalizeValue attribute with its default Russian text, and the enum carries a
 * LocalizationEnum attribute with the key Sp130LocalizationDictionary. No member has an explicit
 * number, so each gets its declaration position as its int value, starting at 0. Many entries come
 * in pairs: a long descriptive title and a short table reference such as "Т7.1 п.1".
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.SP130.Localization
{
    /// <summary>
    /// Словарь локализации.
    /// </summary>
    [LocalizationEnum("Sp130LocalizationDictionary")]                      //Реквизит
    public enum Sp130LocalizationDictionary
    {
        /// <summary>
        /// Being first, this member has value 0, which is also default() of the enum, so an enum
        /// field or variable that is never assigned reads as this member. Because values follow
        /// declaration order, inserting a member anywhere above the end shifts the number of every
        /// member after it; any code that stores or compares these by number would then see
        /// different members.
        /// </summary>
        [DefaultLocalizeValue("Значение не найдено")]
        ЗначениеНеНайдено,

        /// <summary>
        /// Members from here down to the industrial-building entry name kinds of feeder lines and
        /// building entries. Characters that C# identifiers cannot hold, such as spaces, slashes,
        /// dots, brackets and '=', are written as underscores or dropped, so the attribute string
        /// is the readable form.
        /// </summary>
        [DefaultLocalizeValue("Питающая линия/ввод")]
        ПитающаяЛиния_ввод,

        [DefaultLocalizeValue("Ввод в жилое здание")]
        ВводВЖилоеЗдание,

        [DefaultLocalizeValue("Ввод в общественное здание")]
        ВводВОбщественноеЗдание,

        [DefaultLocalizeValue("Ввод в общежитие коридорного типа")]
        ВводВОбщежитиеКоридорногоТипа,

        [DefaultLocalizeValue("Ввод в предприятие общественного питания или пищеблок (Формула 11)")]
        ВводВПредприятиеОбщественногоПитанияИлиПищеблок_Формула11_,

        /// <summary>
        /// Differs from the previous member only by the coefficient note in its text; "k_07" in the
        /// identifier stands for "К=0.7", since '=' and '.' cannot appear in an identifier.
        /// </summary>
        [DefaultLocalizeValue("Ввод в предприятие общественного питания или пищеблок (Формула 11, К=0.7)")]
        ВводВПредприятиеОбщественногоПитанияИлиПищеблок_Формула11_k_07,

        [DefaultLocalizeValue("Питающая линия пред. общ. питания. или пищеблока (Формула 10)")]
        ПитающаяЛинияПред_Общ_Питания_ИлиПищеблока_Формула10_,

        [DefaultLocalizeValue("Ввод в промышленное здание")]
        ВводВПромышленноеЗдание,

        /// <summary>
        /// This run names panel and circuit kinds, such as apartment panel, working and emergency
        /// lighting, socket network, stoves, fire suppression, reserve and apartment loads. Each is
        /// a separate member, so each has its own value even where texts are alike.
        /// </summary>
        [DefaultLocalizeValue("Квартирный щиток")]
        КвартирныйЩиток,

        [DefaultLocalizeValue("Рабочее освещение")]
        РабочееОсвещение,

        [DefaultLocalizeValue("Розеточная сеть")]
        РозеточнаяСеть,

        [DefaultLocalizeValue("Электроплиты общ. кор-ного типа")]
        ЭлектроплитыОбщ_Кор_ногоТипа,

        [DefaultLocalizeValue("Аварийное освещение")]
        АварийноеОсвещение,

        [DefaultLocalizeValue("Пожаротушение")]
        Пожаротушение,

        [DefaultLocalizeValue("Резерв")]
        Резерв,

        [DefaultLocalizeValue("Электроприемники квартиры")]
        ЭлектроприемникиКвартиры,

        /// <summary>
        /// Equipment items of table 7.8 begin here. The leading underscore stands where the text
        /// opens with a bracket. The identifiers read T6_7 while the texts read T7.8, so go by the
        /// attribute string for the reference as written, not by the identifier.
        /// </summary>
        [DefaultLocalizeValue("(T7.8 п.1) Техн-е оборудование (общ. питания)")]
        _T6_7П_1_Техн_еОборудование_общ_Питания_,

        [DefaultLocalizeValue("(T7.8 п.2) Мех-е оборудование (общ. питания)")]
        _T6_7П_2_Мех_еОборудование_общ_Питания_,

        [DefaultLocalizeValue("(T7.8 п.3) Посудомоечные машины (общ. питания)")]
        _T6_7П_3_ПосудомоечныеМашины_общ_Питания_,

        [DefaultLocalizeValue("(T7.8 п.4) Силовое оборудование")]
        _T6_7П_4_СиловоеОборудование,

        [DefaultLocalizeValue("(T7.8 п.5) Санитарнотехн. оборудование")]
        _T6_7П_5_Санитарнотехн_Оборудование,

        /// <summary>
        /// One member covers two table items ("п.5/10"), and the member three lines down covers
        /// nine items in one text, so one member value does not always match one table item.
        /// </summary>
        [DefaultLocalizeValue("(T7.8 п.5/10) Холодильное оборудование")]
        _T6_7П_5_10_ХолодильноеОборудование,

        [DefaultLocalizeValue("(T7.8 п.5) Холод. установки сист. кондиц.")]
        _T6_7П_5_Холод_УстановкиСист_Кондиц_,

        [DefaultLocalizeValue("(T7.8 п.6) Лифтовые установки/транспортеры")]
        _T6_7П_6_ЛифтовыеУстановки_транспортеры,

        [DefaultLocalizeValue("(T7.8 п.8/9/11/12/13/14/15/16/17) Спец. оборудование")]
        _T6_7П_8_9_11_12_13_14_15_16_17_Спец_Оборудование,

        /// <summary>
        /// The two consumer categories, lighting and power, differ only in the bracketed word of
        /// their text.
        /// </summary>
        [DefaultLocalizeValue("Потребитель (Освещение)")]
        Потребитель_Освещение_,

        [DefaultLocalizeValue("Потребитель (Сила)")]
        Потребитель_Сила_,

        /// <summary>
        /// These identifiers start with an underscore because a C# identifier cannot begin with a
        /// digit. They carry the full category names of table 7.11 items 1 to 5. Shorter,
        /// separately named members for the same items come further down.
        /// </summary>
        [DefaultLocalizeValue("Т7.11 п.1 (Предприятия торговли и общественного питания, гостиницы)")]
        _6_11П_1_ПредприятияТорговлиИОбщественногоПитания_Гостиницы_,

        [DefaultLocalizeValue("Т7.11 п.2 (Общеобразовательные школы, специальные учебные заведения, профтехучилища)")]
        _6_11П_2_ОбщеобразовательныеШколы_СпециальныеУчебныеЗаведения_Профтехучилища_,

        [DefaultLocalizeValue("Т7.11 п.3 (Детские ясли-сады)")]
        _6_11П_3_ДетскиеЯсли_сады_,

        [DefaultLocalizeValue("Т7.11 п.4 (Ателье, комбинаты бытового обслуживания, химчистки с прачечными, парикмахерские)")]
        _6_11П_4_Ателье_КомбинатыБытовогоОбслуживания_ХимчисткиСПрачечными_Парикмахерские_,

        [DefaultLocalizeValue("Т7.11 п.5 (Организации и учреждения управления, финансирования и кредитования, проектные и конструкторские)")]
        _6_11П_5_ОрганизацииИУчрежденияУправления_ФинансированияИКредитования_ПроектныеИКонструкторские_,

        /// <summary>
        /// Three network levels: group networks, feeder networks and building entries. Their
        /// default texts start in lower case, unlike most entries here.
        /// </summary>
        [DefaultLocalizeValue("групповые сети")]
        ГрупповыеСети,

        [DefaultLocalizeValue("питающие сети")]
        ПитающиеСети,

        [DefaultLocalizeValue("вводы зданий")]
        ВводыЗданий,

        /// <summary>
        /// Scopes for a calculation: one building's network, a building entry and a group of
        /// buildings.
        /// </summary>
        [DefaultLocalizeValue("Сеть здания")]
        СетьЗдания,

        [DefaultLocalizeValue("Ввод на здание")]
        ВводНаЗдание,

        [DefaultLocalizeValue("Группа зданий")]
        ГруппаЗданий,

        /// <summary>
        /// Same default text as the lowercase nэ member near the end. C# identifiers are
        /// case-sensitive, so these are two distinct members with different values, and either can
        /// be referenced on its own.
        /// </summary>
        [DefaultLocalizeValue("Nэ")]
        Nэ,

        /// <summary>
        /// A table title followed by its short reference (RTM table 1). The same
        /// title-then-reference pattern repeats for table 2 just below.
        /// </summary>
        [DefaultLocalizeValue("Значение коэффициентов расчетной нагрузки Кр для питающих сетей напряжением до 1000 В")]
        ЗначениеКоэффициентовРасчетнойНагрузкиКрДляПитающихСетейНапряжениемДо1000В,

        [DefaultLocalizeValue("РТМ таблица 1")]
        РТМТаблица1,

        [DefaultLocalizeValue("Значение коэффициентов расчетной нагрузки Кр на шинах НН цеховых трансформаторов и для магистральных шинопроводов напряжением до 1 кВ")]
        ЗначениеКоэффициентовРасчетнойНагрузкиКрНаШинахННЦеховыхТрансформаторовИДляМагистральныхШинопроводовНапряжениемДо1КВ,

        [DefaultLocalizeValue("РТМ таблица 2")]
        РТМТаблица2,

        /// <summary>
        /// A generic label with no table reference attached.
        /// </summary>
        [DefaultLocalizeValue("Аргумент")]
        Аргумент,

        /// <summary>
        /// The first entry is installed power of luminaires and the second is plain installed
        /// power. Both texts give kW as the unit, while the identifiers spell it "_КВт".
        /// </summary>
        [DefaultLocalizeValue("Установленная мощность светильников, кВт")]
        УстановленнаяМощностьСветильников_КВт,

        [DefaultLocalizeValue("Установленная мощность, кВт")]
        УстановленнаяМощность_КВт,

        [DefaultLocalizeValue("Коэффициент спроса")]                //Реквизит
        КоэффициентСпроса,

        /// <summary>
        /// The identifier reads П6_3 while the text reads "Т7.1.3". Either member name here can
        /// differ in numbering from the text it carries.
        /// </summary>
        [DefaultLocalizeValue("Т7.1.3")]
        П6_3,

        [DefaultLocalizeValue("Коэффициент спроса общего освещения общежитий коридорного типа в зависимости от установленной мощности светильников")]
        КоэффициентСпросаОбщегоОсвещенияОбщежитийКоридорногоТипаВЗависимостиОтУстановленнойМощностиСветильников,

        /// <summary>
        /// Socket-count inputs and the simultaneity coefficient for sockets in corridor-type
        /// dormitories, followed by the short reference "Т7.1.4".
        /// </summary>
        [DefaultLocalizeValue("Число розеток")]
        ЧислоРозеток,

        [DefaultLocalizeValue("Коэффициент одновременности")]
        КоэффициентОдновременности,

        [DefaultLocalizeValue("п6.4 Коэффициент одновреммености для сети розеток, определяемый в зависимости от числа розеток для общежитий коридорного типа")]
        П6_4КоэффициентОдновремменостиДляСетиРозеток_ОпределяемыйВЗависимостиОтЧислаРозетокДляОбщежитийКоридорногоТипа,

        [DefaultLocalizeValue("Т7.1.4")]
        П6_4,

        /// <summary>
        /// Stove-count and stove demand-coefficient entries for four-burner stoves, ending with
        /// their reference member.
        /// </summary>
        [DefaultLocalizeValue("Кол-во плит")]
        Кол_воПлит,

        [DefaultLocalizeValue("Кс.пл. коэффициент спроса")]
        Кс_пл_КоэффициентСпроса,

        [DefaultLocalizeValue("Коэффициент спроса для плит с четырьмя конфорками, в зависимости от числа плит")]
        КоэффициентСпросаДляПлитСЧетырьмяКонфорками_ВЗависимостиОтЧислаПлит,

        [DefaultLocalizeValue("П7.1.5")]
        П6_5,

        /// <summary>
        /// Apartment count and specific load per apartment. The four table-7.1 items that follow
        /// each pair a long title with its reference; across those pairs the title comes first.
        /// </summary>
        [DefaultLocalizeValue("Количество квартир")]
        КоличествоКвартир,

        [DefaultLocalizeValue("Удельная расчетная нагрузка электроприемников квартир жилых зданий, кВт/квартиру")]
        УдельнаяРасчетнаяНагрузкаЭлектроприемниковКвартирЖилыхЗданий_КВт_квартиру,

        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемников квартир жилых зданий с плитами на природном газе")]
        УдельнаяРасчетнаяЭл_аяНагрузкаЭлектроприемниковКвартирЖилыхЗданийСПлитамиНаПриродномГазе,

        [DefaultLocalizeValue("Т7.1 п.1")]
        Т6_1П_1,

        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемников квартир жилых зданий с плитами на сжиженном газе(в том числе при групповых установках и на твердом топливе)")]
        УдельнаяРасчетнаяЭл_аяНагрузкаЭлектроприемниковКвартирЖилыхЗданийСПлитамиНаСжиженномГазе_вТомЧислеПриГрупповыхУстановкахИНаТвердомТопливе_,

        [DefaultLocalizeValue("Т7.1 п.2")]
        Т6_1П_2,

        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемников квартир жилых зданий с электрическими плитами мощностью 8,5 кВт")]
        УдельнаяРасчетнаяЭл_аяНагрузкаЭлектроприемниковКвартирЖилыхЗданийСЭлектрическимиПлитамиМощностью8_5КВт,

        [DefaultLocalizeValue("Т7.1 п.3")]
        Т6_1П_3,

        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка летних домов на участках садовых товариществ")]
        УдельнаяРасчетнаяЭл_аяНагрузкаЛетнихДомовНаУчасткахСадовыхТовариществ,

        /// <summary>
        /// Carries "Т6.1 п.4" as its text while its three siblings above carry "Т7.1"; the
        /// attribute string is what is stored as the default value.
        /// </summary>
        [DefaultLocalizeValue("Т6.1 п.4")]
        Т6_1П_4,
        
        /// <summary>
        /// The \" escapes put literal double-quote characters into the text around the region name.
        /// The four regional entries from here on, and their references, use English identifiers
        /// while their texts stay in Russian.
        /// </summary>
        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемиков квартир жилых зданий с плитами на природном газе для городской агломерации \"г.Москва - Московская область\"")]
        CalculatedElectricalLoadInApartmentsWithNaturalGasStovsForMoscow,

        [DefaultLocalizeValue("Т7.1а п.1")]
        T7_1aP_1,

        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемников квартир жилых зданий с электрическими плитами мощностью 8,5 кВт для городской агломерации \"г.Москва - Московская область\"")]
        CalculatedElectricalLoadInApartmentsWithElectricalStovsForMoscow,

        [DefaultLocalizeValue("Т7.1а п.2")]
        T7_1aP_2,
        
        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемников квартир жилых зданий с плитами на природном газе для городской агломерации \"г.Санкт-Петербург - Ленинградская область\"")]
        CalculatedElectricalLoadInApartmentsWithNaturalGasStovsForSaintPetersburg,

        [DefaultLocalizeValue("Т7.1а.1 п.1")]
        T7_1a_1P_1,

        [DefaultLocalizeValue("Удельная расчетная эл-ая нагрузка электроприемников квартир жилых зданий с электрическими плитами мощностью 8,5 кВт для городской агломерации \"г.Санкт-Петербург - Ленинградская область\"")]
        CalculatedElectricalLoadInApartmentsWithElectricalStovsForSaintPetersburg,

        [DefaultLocalizeValue("Т7.1а.1 п.2")]
        T7_1a_1P_2,

        /// <summary>
        /// Dishwasher count and demand coefficients. The two dishwasher coefficients for cold and
        /// hot water are separate members that share the single reference member after them.
        /// </summary>
        [DefaultLocalizeValue("Кол-во посудомоечных машин")]
        Кол_воПосудомоечныхМашин,

        [DefaultLocalizeValue("Коэффициент спроса кс.")]
        КоэффициентСпросаКс_,

        [DefaultLocalizeValue("Т7.10 п.1")]
        Т6_10П_1,

        [DefaultLocalizeValue("Коэффициент спроса посудомоечных машин (для холодной воды)")]
        КоэффициентСпросаПосудомоечныхМашин_дляХолоднойВоды_,

        [DefaultLocalizeValue("Коэффициент спроса посудомоечных машин (для горячей воды)")]
        КоэффициентСпросаПосудомоечныхМашин_дляГорячейВоды_,

        [DefaultLocalizeValue("Т7.10 п.2")]
        Т6_10П_2,

        /// <summary>
        /// Ratio of lighting to power load in percent, then table 7.11 items. Each item is given as
        /// a long title followed by a short reference. Items 1 and 5 each come in variants without
        /// and with air conditioning, so those two items have four members apiece.
        /// </summary>
        [DefaultLocalizeValue("Отношение расчетной нагрузки освещения к силовой, %")]
        ОтношениеРасчетнойНагрузкиОсвещенияКСиловой__,

        [DefaultLocalizeValue("Т7.11 п.1 (без кондиц): Предприятия торговли, общественного питания и гостиниц")]
        Т6_11П_1_безКондиц__ПредприятияТорговли_ОбщественногоПитанияИГостиниц,

        [DefaultLocalizeValue("Т7.11 п.1 (без кондиц)")]
        Т6_11П_1_безКондиц_,

        [DefaultLocalizeValue("Т7.11 п.1 (с кондиц): Предприятия торговли, общественного питания и гостиниц (с кондиционированием воздуха)")]
        Т6_11П_1_сКондиц__ПредприятияТорговли_ОбщественногоПитанияИГостиниц_сКондиционированиемВоздуха_,

        [DefaultLocalizeValue("Т7.11 п.1 (с кондиц)")]
        Т6_11П_1_сКондиц_,

        [DefaultLocalizeValue("Т7.11 п.2: Общеобразовательные школы, специальные учебные заведения и профтехучилища")]
        Т6_11П_2_ОбщеобразовательныеШколы_СпециальныеУчебныеЗаведенияИПрофтехучилища,

        [DefaultLocalizeValue("Т7.11 п.2")]
        Т6_11П_2,

        [DefaultLocalizeValue("Т7.11 п.3: Детские ясли-сады")]
        Т6_11П_3_ДетскиеЯсли_сады,

        [DefaultLocalizeValue("Т7.11 п.3")]
        Т6_11П_3,

        [DefaultLocalizeValue("Т7.11 п.4: Ателье, комбинаты бытового обслуживания, химчистки с прачечными самообслуживания и парикмахерские")]
        Т6_11П_4_Ателье_КомбинатыБытовогоОбслуживания_ХимчисткиСПрачечнымиСамообслуживанияИПарикмахерские,

        [DefaultLocalizeValue("Т7.11 п.4")]
        Т6_11П_4,

        [DefaultLocalizeValue("Т7.11 п.5 (без кондиц): Организации и учреждения управления, финансирования и кредитования, проектные и конструкторские организации")]
        Т6_11П_5_безКондиц__ОрганизацииИУчрежденияУправления_ФинансированияИКредитования_ПроектныеИКонструкторскиеОрганизации,

        [DefaultLocalizeValue("Т7.11 п.5 (без кондиц)")]
        Т6_11П_5_безКондиц_,

        [DefaultLocalizeValue("Т7.11 п.5 (c кондиц): Организации и учреждения управления, финансирования и кредитования, проектные и конструкторские организации")]
        Т6_11П_5_cКондиц__ОрганизацииИУчрежденияУправления_ФинансированияИКредитования_ПроектныеИКонструкторскиеОрганизации,

        [DefaultLocalizeValue("Т7.11 п.5 (c кондиц)")]
        Т6_11П_5_cКондиц_,

        /// <summary>
        /// Entries for coefficient K1, which depends on the ratio of lighting load to
        /// refrigeration-station load, with the reference member after them.
        /// </summary>
        [DefaultLocalizeValue("Отношение расчетной нагрузки освещения к расчетной нагрузке холодильного оборудования холодильной станции, %")]
        ОтношениеРасчетнойНагрузкиОсвещенияКРасчетнойНагрузкеХолодильногоОборудованияХолодильнойСтанции__,

        [DefaultLocalizeValue("Коэффициент К1")]
        КоэффициентК1,

        [DefaultLocalizeValue("Коэффициент К1 при отношении расчетной нагрузки освещения к расчетной нагрузке холодильного оборудования холодильной станции")]
        КоэффициентК1ПриОтношенииРасчетнойНагрузкиОсвещенияКРасчетнойНагрузкеХолодильногоОборудованияХолодильнойСтанции,

        [DefaultLocalizeValue("Т6.11 (отношение нагрузки)")]
        Т6_11_отношениеНагрузки_,


        /// <summary>
        /// Declared power, then the demand and simultaneity coefficient tables for higher-comfort
        /// apartments with their references.
        /// </summary>
        [DefaultLocalizeValue("Заявленная мощность, кВт")]                //Реквизит
        ЗаявленнаяМощность_КВт,

        [DefaultLocalizeValue("Коэффициенты спроса для квартир повышенной комфортности")]
        КоэффициентыСпросаДляКвартирПовышеннойКомфортности,

        [DefaultLocalizeValue("Т6.2")]
        Т6_2,

        [DefaultLocalizeValue("Число квартир")]                //Реквизит
        ЧислоКвартир,

        [DefaultLocalizeValue("Коэффициенты одновременности для квартир повышенной комфортности")]
        КоэффициентыОдновременностиДляКвартирПовышеннойКомфортности,

        [DefaultLocalizeValue("Т7.3 (Т7.2)")]
        Т6_3_Т6_2_,

        /// <summary>
        /// Lift count and lift demand coefficients, split by building height: up to 12 storeys and
        /// 12 storeys or more. Each has its own reference member.
        /// </summary>
        [DefaultLocalizeValue("Число лифтовых установок")]                //Реквизит
        ЧислоЛифтовыхУстановок,

        [DefaultLocalizeValue("Кс для лифтовых установок")]
        КсДляЛифтовыхУстановок,

        [DefaultLocalizeValue("Коэффициент спроса лифтовых установок в домах до 12-и этажей")]
        КоэффициентСпросаЛифтовыхУстановокВДомахДо12_иЭтажей,

        [DefaultLocalizeValue("Т7.4 п.1")]
        T6_4П1,

        [DefaultLocalizeValue("Коэффициент спроса лифтовых установок в домах 12 и свыше этажей")]
        КоэффициентСпросаЛифтовыхУстановокВДомах12ИСвышеЭтажей,

        [DefaultLocalizeValue("Т7.4 п.2")]
        Т6_4П2,

        /// <summary>
        /// Installed working-lighting power and the generic "Кс" label, then table 7.6 items 1 to
        /// 7. In those items each lighting demand coefficient, grouped by building use, is followed
        /// by its reference. The identifiers number these T6_5 while the texts say T7.6.
        /// </summary>
        [DefaultLocalizeValue("Установленная мощность рабочего освещения")]                //Реквизит
        УстановленнаяМощностьРабочегоОсвещения,

        [DefaultLocalizeValue("Кс")]
        Кс,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для гостиниц, спальных корпусов и административных помещений, санаториев, домов отдыха, пансионатов, турбаз, оздоровительных лагерей")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляГостиниц_СпальныхКорпусовИАдминистративныхПомещений_Санаториев_ДомовОтдыха_Пансионатов_Турбаз_ОздоровительныхЛагерей,

        [DefaultLocalizeValue("Т7.6 п.1")]
        Т6_5П_1,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для предприятий общественного питания, детских яслей-садов, учебно-производственных мастерских профтехучилищ")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляПредприятийОбщественногоПитания_ДетскихЯслей_садов_Учебно_производственныхМастерскихПрофтехучилищ,

        [DefaultLocalizeValue("Т7.6 п.2")]
        Т6_5П_2,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для организаций и учреждений управления, учреждений финансирования, кредитования и государственного страхования, общеобразовательных школы, специальные учебные заведения, учебных зданий профтехучилищ, предприятий бытового обслуживания, торговли, парикмахерских")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляОрганизацийИУчрежденийУправления_УчрежденийФинансирования_КредитованияИГосударственногоСтрахования_ОбщеобразовательныхШколы_СпециальныхУчебныеЗаведения_УчебныхЗданийПрофтехучилищ_ПредприятийБытовогоОбслуживания_Торговли_Парикмахерских,

        [DefaultLocalizeValue("Т7.6 п.3")]
        Т6_5П_3,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для проектных, конструкторских организаций, научно-исследовательских институтов")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляПроектных_КонструкторскихОрганизаций_Научно_исследовательскихИнститутов,

        [DefaultLocalizeValue("Т7.6 п.4")]
        Т6_5П_4,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для актовых залов, конференц-залов(освещения зала и президиума), спортзалов")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляАктовыхЗалов_Конференц_залов_освещенияЗалаИПрезидиума__Спортзалов,

        [DefaultLocalizeValue("Т7.6 п.5")]
        Т6_5П_5,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для клубов и домов культуры")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляКлубовИДомовКультуры,

        [DefaultLocalizeValue("Т7.6 п.6")]
        Т6_5П_6,

        [DefaultLocalizeValue("Кс нагрузок рабочего освещения питающей сети и вводов зданий для кинотеатров")]
        КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляКинотеатров,

        [DefaultLocalizeValue("Т7.6 п.7")]
        Т6_5П_7,

        /// <summary>
        /// Network type and computed demand coefficient, then two building groups each paired with
        /// a table 7.7 reference. The titles start with "6.6.x" but the reference texts say "Т7.7".
        /// </summary>
        [DefaultLocalizeValue("Тип сети")]
        ТипСети,

        [DefaultLocalizeValue("Расчетный коэффициент спроса")]
        РасчетныйКоэффициентСпроса,

        [DefaultLocalizeValue("6.6.1 Организации и учреждения управления, проектные и конструкторские организации, научно-исследовательские институты, учреждения финансирования, кредитования и государственного страхования, общеобразовательные школы, специальные учебные заведения, учебные здания профтехучилищ")]
        _6_6_1ОрганизацииИУчрежденияУправления_ПроектныеИКонструкторскиеОрганизации_Научно_исследовательскиеИнституты_УчрежденияФинансирования_КредитованияИГосударственногоСтрахования_ОбщеобразовательныеШколы_СпециальныеУчебныеЗаведения_УчебныеЗданияПрофтехучилищ,

        [DefaultLocalizeValue("Т7.7 п.1")]
        Т6_6П_1,

        [DefaultLocalizeValue("6.6.2 Гостиницы, обеденные залы ресторанов, кафе и столовых, предприятия бытового обслуживания, библиотеки, архивы")]
        _6_6_2Гостиницы_ОбеденныеЗалыРесторанов_КафеИСтоловых_ПредприятияБытовогоОбслуживания_Библиотеки_Архивы,

        [DefaultLocalizeValue("Т7.7 п.2")]
        Т6_6П_2,

        /// <summary>
        /// From here through the hand- and towel-dryer entry, each table 7.8 reference comes before
        /// its equipment title, the reverse of the order used above. Code that locates a title from
        /// its reference must not assume the partner always sits at +1 or -1.
        /// </summary>
        [DefaultLocalizeValue("Число работающих электроприемников")]
        ЧислоРаботающихЭлектроприемников,

        [DefaultLocalizeValue("Т7.8 п.8")]
        Т6_7П_8,

        [DefaultLocalizeValue("Электроприводы сценических механизмов")]
        ЭлектроприводыСценическихМеханизмов,

        [DefaultLocalizeValue("Т7.8 п.9")]
        Т6_7П_9,

        [DefaultLocalizeValue("Вычислительных машин (без технологического кондиционирования)")]
        ВычислительныхМашин_безТехнологическогоКондиционирования_,

        [DefaultLocalizeValue("Т7.8 п.11")]
        Т6_7П_11,

        [DefaultLocalizeValue("Металлообрабатывающих и деревообрабатывающих станков в мастерских")]
        МеталлообрабатывающихИДеревообрабатывающихСтанковВМастерских,

        [DefaultLocalizeValue("Т7.8 п.12")]
        Т6_7П_12,

        [DefaultLocalizeValue("Множительной техники, фотолабораторий")]
        МножительнойТехники_Фотолабораторий,

        [DefaultLocalizeValue("Т7.8 п.13")]
        Т6_7П_13,

        [DefaultLocalizeValue("Лабораторного и учебного оборудования общеобразовательных школ, профессионально-технических училищ, средних специальных учебных заведений")]
        ЛабораторногоИУчебногоОборудованияОбщеобразовательныхШкол_Профессионально_техническихУчилищ_СреднихСпециальныхУчебныхЗаведений,

        [DefaultLocalizeValue("Т7.8 п.14")]
        Т6_7П_14,

        [DefaultLocalizeValue("Учебно-производственных мастерских профессионально-технических училищ, общеобразовательных школ и специальных учебных заведений")]
        Учебно_производственныхМастерскихПрофессионально_техническихУчилищ_ОбщеобразовательныхШколИСпециальныхУчебныхЗаведений,

        [DefaultLocalizeValue("Т7.8 п.15")]
        Т6_7П_15,

        [DefaultLocalizeValue("Технологического оборудования парикмахерских, ателье, мастерских, комбинатов бытового обслуживания, предприятий торговли, медицинских кабинетов")]
        ТехнологическогоОборудованияПарикмахерских_Ателье_Мастерских_КомбинатовБытовогоОбслуживания_ПредприятийТорговли_МедицинскихКабинетов,

        [DefaultLocalizeValue("Т7.8 п.16")]
        Т6_7П_16,

        [DefaultLocalizeValue("Технологического оборудования фабрик химчистки и прачечных")]
        ТехнологическогоОборудованияФабрикХимчисткиИПрачечных,

        [DefaultLocalizeValue("Т7.8 п.17")]
        Т6_7П_17,

        [DefaultLocalizeValue("Руко- и полотенцесушителей")]
        Руко_ИПолотенцесушителей,

        /// <summary>
        /// Count of thermal-equipment units in catering and the demand coefficient for process
        /// equipment, with the table 7.9 title that lists which equipment it covers.
        /// </summary>
        [DefaultLocalizeValue("Количество электроприемников теплового оборудования предприятий общественного питания и пищеблоков")]
        КоличествоЭлектроприемниковТепловогоОборудованияПредприятийОбщественногоПитанияИПищеблоков,

        [DefaultLocalizeValue("Кс для технологического оборудования")]
        КсДляТехнологическогоОборудования,

        [DefaultLocalizeValue("Т7.9 Кс технологического оборудования (тепловое, механическое, мелкое холодильное оборудование а также лифты и подъёмники)")]
        Т6_8КсТехнологическогоОборудования_тепловое_Механическое_МелкоеХолодильноеОборудованиеАТакжеЛифтыИПодъёмники_,

        /// <summary>
        /// Table 7.5 entries. Each item has a bare reference and a reference with a percent band.
        /// The five bands run 100–85, 84–75, 74–50, 49–25 and 24–0, so in whole percents they cover
        /// 0 to 100 with no gap or overlap.
        /// </summary>
        [DefaultLocalizeValue("число электроприемников")]
        ЧислоЭлектроприемников,

        [DefaultLocalizeValue("Т7.5")]
        Т6_9,

        [DefaultLocalizeValue("Т7.5 п.1")]
        T6_9П_1,

        [DefaultLocalizeValue("Т7.5 п.1 (100-85%)")]
        Т6_9П_1_100_85__,

        [DefaultLocalizeValue("Т7.5 п.2")]
        T6_9П_2,

        [DefaultLocalizeValue("Т7.5 п.2 (84-75%)")]
        Т6_9П_2_84_75__,

        [DefaultLocalizeValue("Т7.5 п.3")]
        Т6_9П_3,

        [DefaultLocalizeValue("Т7.5 п.3 (74-50%)")]
        Т6_9П_3_74_50__,

        [DefaultLocalizeValue("Т7.5 п.4")]
        Т6_9П_4,

        [DefaultLocalizeValue("Т7.5 п.4 (49-25%)")]
        Т6_9П_4_49_25__,

        [DefaultLocalizeValue("Т7.5 п.5")]
        Т6_9П_5,

        /// <summary>
        /// Follows the item-5 reference, but its text and identifier both say item 4 with the 24–0%
        /// band. The attribute string is what the default holds.
        /// </summary>
        [DefaultLocalizeValue("Т7.5 п.4 (24-0%)")]
        Т6_9П_4_24_0__,

        /// <summary>
        /// Four ordinal group labels, first through fourth, each with its own member.
        /// </summary>
        [DefaultLocalizeValue("Первая группа")]
        ПерваяГруппа,

        [DefaultLocalizeValue("Вторая группа")]
        ВтораяГруппа,

        [DefaultLocalizeValue("Третья группа")]
        ТретьяГруппа,

        [DefaultLocalizeValue("Четвертая группа")]
        ЧетвертаяГруппа,

        /// <summary>
        /// Settings for a user-defined demand coefficient: a caption, a user table and three ways
        /// to set it. The three ways are by number of consumers, by installed power, and as a
        /// constant. The member "СпособЗаданияКс" labels the choice among these three.
        /// </summary>
        [DefaultLocalizeValue("Количество электоприемников")]
        КоличествоЭлектоприемников,

        [DefaultLocalizeValue("Пользовательские Кс для:")]
        ПользовательскиеКсДля,

        [DefaultLocalizeValue("Пользовательская таблица Кс")]
        ПользовательскаяТаблицаКс,

        [DefaultLocalizeValue("В зависимости от количества ЭП")]
        ПоЧислуПриборов,

        [DefaultLocalizeValue("В зависимости от мощности ЭП")]
        ПоУстановленнойMощности,

        [DefaultLocalizeValue("Постоянный")]
        ПостоянныйКс,

        [DefaultLocalizeValue("Способ задания Кс")]
        СпособЗаданияКс,
        /// <summary>
        /// These members have English default texts that restate the identifier in spaced words.
        /// </summary>
        [DefaultLocalizeValue("Prop user kc table")]
        PropUserKcTable,
        [DefaultLocalizeValue("Prop user kc type")]
        PropUserKcType,
        [DefaultLocalizeValue("S")]
        S,
        [DefaultLocalizeValue("S reserve")]
        S_RESERVE,
        [DefaultLocalizeValue("Work mode normal mode")]
        WorkModeNormalMode,
        /// <summary>
        /// Shares the text "Nэ" with the capitalised member declared earlier; the two are distinct
        /// members.
        /// </summary>
        [DefaultLocalizeValue("Nэ")]
        nэ,
        /// <summary>
        /// Has the same default text as АварийноеОсвещение near the top but is a separate member
        /// with a different value.
        /// </summary>
        [DefaultLocalizeValue("Аварийное освещение")]
        Аварийное_освещение,
        [DefaultLocalizeValue("Аварийное противопожарное освещение")]
        Аварийное_противопожарное_освещение,
        [DefaultLocalizeValue("Ожидания подключения")]
        ОжиданияПодключения,
        /// <summary>
        /// Short labels for lighting, working sockets, socket networks and power load, kept apart
        /// from the longer feeder and consumer names above.
        /// </summary>
        [DefaultLocalizeValue("Освещение")]
        Освещение,
        [DefaultLocalizeValue("Розетки раб")]
        РозеткиРаб,
        [DefaultLocalizeValue("Розеточные сети")]
        РозеточныеСети,
        [DefaultLocalizeValue("Силовая нагрузка")]
        СиловаяНагрузка,
        /// <summary>
        /// Enum member names must be unique, so this member and the T6_9П_1 declared among the
        /// table 7.5 entries are different identifiers with different values even though they read
        /// alike. The same holds for the T6_9П_2 pair. Their texts also differ, so choose
        /// deliberately when referencing either.
        /// </summary>
        [DefaultLocalizeValue("Т 6 9 П 1")]
        Т6_9П_1,
        [DefaultLocalizeValue("Т 6 9 П 2")]
        Т6_9П_2,
        /// <summary>
        /// Reads almost like the workshops member among the table 7.8 entries but ends
        /// "_СпециальныхУчебныхЗаведений" instead of "ИСпециальныхУчебныхЗаведений", so it is a
        /// separate member with its own text and value.
        /// </summary>
        [DefaultLocalizeValue("Учебно производственных мастерских профессионально технических училищ общеобразовательных школ специальных учебных заведений")]
        Учебно_производственныхМастерскихПрофессионально_техническихУчилищ_ОбщеобразовательныхШкол_СпециальныхУчебныхЗаведений,
        /// <summary>
        /// Last member, so its value is the highest in the enum. A member appended after it takes
        /// the next number without shifting any existing value.
        /// </summary>
        [DefaultLocalizeValue("Электрооборудование встраиваемое")]
        Электрооборудование_встраиваемое,
    }
}
