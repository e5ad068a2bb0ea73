/*
 * Declares the keys under which heating-network interface texts are looked up. Each enum member is
 * one key, and the DefaultLocalizeValue attribute on it holds the Russian text used as that key's
 * default. The LocalizationEnum attribute gives the dictionary a name equal to the enum's own
 * name. The texts cover collector, register and radiator geometry, piping options, hydraulic
 * calculation columns, calculation stages and error messages. Several texts are composite format
 * strings with numbered placeholders. If they are formatted with string.Format, the caller must
 * supply more arguments than the highest placeholder index, or a FormatException is thrown.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Localization
{
    /// <summary>
    /// Словарь локализации типов КР отоплення
    /// </summary>
    [LocalizationEnum("HtNetsLocalizationDictionary")]
    public enum HtNetsLocalizationDictionary
    {
        /// <summary>
        /// Members carry no explicit numbers, so this first one is 0 and each later member is one
        /// more than the member above it. Inserting or removing a member renumbers every member
        /// after it. That matters wherever the numeric value, rather than the name, is stored or
        /// compared.
        /// </summary>
        [DefaultLocalizeValue("Геометрия коллектора")]
        ГеометрияКоллектора,

        [DefaultLocalizeValue("Обвязка")]
        Обвязка,

        [DefaultLocalizeValue("Коллектор")]
        Коллектор,

        [DefaultLocalizeValue("Коллекторы")]
        Коллекторы,

        [DefaultLocalizeValue("Отопительные приборы")]
        ОтопительныеПриборы,

        /// <summary>
        /// The bracketed letters N, D, D1 and D2 label the collector's geometry parameters. The
        /// member names keep each letter between underscores, so the four stay distinguishable even
        /// where their wording overlaps.
        /// </summary>
        [DefaultLocalizeValue("(N) Число отводов")]
        _N_ЧислоОтводов,

        [DefaultLocalizeValue("(D) Расстояние между отводами, мм")]
        _D_РасстояниеМеждуОтводами_Мм,

        [DefaultLocalizeValue("(D1) Длина отводов, мм")]
        _D1_ДлинаОтводов_Мм,

        [DefaultLocalizeValue("(D2) Расстояние между осями труб, мм")]
        _D2_РасстояниеМеждуОсямиТруб_Мм,

        [DefaultLocalizeValue("Подстраивать длину под количество отводов")]
        ПодстраиватьДлинуПодКоличествоОтводов,

        [DefaultLocalizeValue("Поменять местами выводы")]
        ПоменятьМестамиВыводы,

        /// <summary>
        /// There are three placeholders. {0} and {1} come before a line break, with {1} inside
        /// escaped double quotes; {2} follows the installation-height label on the second line. For
        /// example, A, B and 900 give A " B", a space, a newline, then the height text ending in
        /// 900. The same default text appears again on a later member with a 0 suffix; the two are
        /// separate keys.
        /// </summary>
        [DefaultLocalizeValue("{0} \" {1}\" \nВысота установки, мм {2}")]
        _0___1__ВысотаУстановки_Мм_2_,

        [DefaultLocalizeValue("Отвод коллектора (отопление)")]
        ОтводКоллектора_отопление_,

        /// <summary>
        /// There is one placeholder, for the outlet number: formatting with 3 yields «Отвод № 3».
        /// </summary>
        [DefaultLocalizeValue("Отвод № {0}")]
        Отвод__0_,

        [DefaultLocalizeValue("Номер отвода")]
        НомерОтвода,

        [DefaultLocalizeValue("Подключен")]
        Подключен,

        [DefaultLocalizeValue("Длина одного отвода, мм")]
        ДлинаОдногоОтвода_Мм,

        [DefaultLocalizeValue("X координата")]
        XКоордината,

        [DefaultLocalizeValue("Условное обозначение первого штуцера")]
        УсловноеОбозначениеПервогоШтуцера,

        [DefaultLocalizeValue("Условное обозначение второго штуцера")]
        УсловноеОбозначениеВторогоШтуцера,

        /// <summary>
        /// These two texts name the ways of routing a connection, straight or with a vertical
        /// offset. They are separate keys, not one text with a parameter.
        /// </summary>
        [DefaultLocalizeValue("По прямой")]
        ПоПрямой,

        [DefaultLocalizeValue("С вертикальным отступом")]
        СВертикальнымОтступом,

        [DefaultLocalizeValue("Сорт")]
        Сорт,

        [DefaultLocalizeValue("Имя в БД")]
        ИмяВБД,

        /// <summary>
        /// {0} is the count, so 5 gives «5 шт.». Compare the member further down that holds only
        /// the unit and has no placeholder.
        /// </summary>
        [DefaultLocalizeValue("{0} шт.")]
        _0_шт,

        [DefaultLocalizeValue("Кол-во")]
        Кол_во,

        /// <summary>
        /// This text starts with a space and has no placeholder, so appending it directly after a
        /// number gives a spaced result: 12 followed by this text is «12 шт.».
        /// </summary>
        [DefaultLocalizeValue(" шт.")]
        _Шт,

        /// <summary>
        /// The same pattern applies for area. The caret is plain text, so appending to 1.5 gives
        /// «1.5 м^2» with a literal ^, not a superscript.
        /// </summary>
        [DefaultLocalizeValue(" м^2")]
        _М_2_,

        /// <summary>
        /// There are two placeholders, a name and then a section count: Name and 8 give «Name, 8
        /// секций». The word ending is fixed and does not change with the count.
        /// </summary>
        [DefaultLocalizeValue("{0}, {1} секций")]
        _0___1_Секций,

        /// <summary>
        /// The text begins with a comma and a space, so it only reads correctly when appended to an
        /// existing description. {0} follows the valve name.
        /// </summary>
        [DefaultLocalizeValue(", кран маевского {0}")]
        _КранМаевского_0_,

        [DefaultLocalizeValue("Труба обвязки")]
        ТрубаОбвязки,

        [DefaultLocalizeValue("Байпас")]
        Байпас,

        /// <summary>
        /// This member and the next differ only in the trailing ", {1}". With a single value, the
        /// one-placeholder form is needed, because formatting this form with one argument throws a
        /// FormatException.
        /// </summary>
        [DefaultLocalizeValue("dL={0}мм, {1}")]
        DL__0_мм__1_,

        [DefaultLocalizeValue("dL={0}мм")]
        DL__0_мм,

        /// <summary>
        /// Like the valve suffix above, this text starts with a comma and a space and is appended
        /// to an existing description, with {0} after the valve name.
        /// </summary>
        [DefaultLocalizeValue(", трехходовой кран/клапан {0}")]
        _ТрехходовойКранКлапан_0_,

        /// <summary>
        /// This is the same two-form pair as the dL texts, for L: 300 and Name give «L=300мм,
        /// Name», and the next member takes only the length.
        /// </summary>
        [DefaultLocalizeValue("L={0}мм, {1}")]
        L__0_мм__1_,

        [DefaultLocalizeValue("L={0}мм")]
        L__0_мм,

        /// <summary>
        /// Six texts share the «ПСО» prefix. Three plain names later repeat the words Графика,
        /// Аксонометрия and Каркас, but each of the nine is its own key.
        /// </summary>
        [DefaultLocalizeValue("ПСО Сеть")]
        ПСОСеть,

        [DefaultLocalizeValue("ПСО Трубы")]
        ПСОТрубы,

        [DefaultLocalizeValue("ПСО Устройства")]
        ПСОУстройства,

        [DefaultLocalizeValue("ПСО Графика")]
        ПСОГрафика,

        [DefaultLocalizeValue("ПСО Аксонометрия")]
        ПСОАксонометрия,

        [DefaultLocalizeValue("ПСО Каркас")]
        ПСОКаркас,

        [DefaultLocalizeValue("Графика")]
        Графика,

        [DefaultLocalizeValue("Аксонометрия")]
        Аксонометрия,

        [DefaultLocalizeValue("Каркас")]
        Каркас,

        /// <summary>
        /// Here and further on, the texts ask the user to specify a riser or pipeline sections.
        /// They hold no placeholders.
        /// </summary>
        [DefaultLocalizeValue("Укажите стояк")]
        УкажитеСтояк,

        /// <summary>
        /// There are three placeholders, with the count after «N=» and the piping type last. The
        /// next member drops the N part, so it takes only two arguments and the piping type moves
        /// to {1}.
        /// </summary>
        [DefaultLocalizeValue("{0}, N={1}, Тип обвязки={2}")]
        _0__N__1__ТипОбвязки__2_,

        [DefaultLocalizeValue("{0}, Тип обвязки={1}")]
        _0__ТипОбвязки__1_,

        [DefaultLocalizeValue("Укажите участки трубопровода")]
        УкажитеУчасткиТрубопровода,

        [DefaultLocalizeValue("Геометрия")]
        Геометрия,

        [DefaultLocalizeValue("Байпас (Отопление)")]
        Байпас_Отопление_,

        [DefaultLocalizeValue("Наличие")]
        Наличие,

        /// <summary>
        /// {0} is a length in millimetres: 150 gives «Байпас, dL = 150мм», with no space between
        /// the number and the unit.
        /// </summary>
        [DefaultLocalizeValue("Байпас, dL = {0}мм")]
        Байпас_DL__0_мм,

        [DefaultLocalizeValue("Штуцер (Отопление)")]
        Штуцер_Отопление_,

        [DefaultLocalizeValue("Обозначение штуцера")]
        ОбозначениеШтуцера,

        [DefaultLocalizeValue("Длина отвода штуцера, мм")]
        ДлинаОтводаШтуцера_Мм,

        [DefaultLocalizeValue("Тип штуцера")]
        ТипШтуцера,

        [DefaultLocalizeValue("Расстояние до байпаса от прибора, мм")]
        РасстояниеДоБайпасаОтПрибора_Мм,

        [DefaultLocalizeValue("Отображение сдвоенных штуцеров на схеме")]
        ОтображениеСдвоенныхШтуцеровНаСхеме,

        /// <summary>
        /// This default text is identical to the earlier member without the 0 suffix. The suffix is
        /// the only thing in the name that tells the two keys apart.
        /// </summary>
        [DefaultLocalizeValue("{0} \" {1}\" \nВысота установки, мм {2}")]
        _0___1__ВысотаУстановки_Мм_2_0,

        /// <summary>
        /// The trailing colon is part of the text, and the member name ends in an underscore where
        /// the colon stands.
        /// </summary>
        [DefaultLocalizeValue("Перечень арматуры:")]
        ПереченьАрматуры_,

        [DefaultLocalizeValue("Кран/клапан трехходовой")]
        КранКлапанТрехходовой,

        [DefaultLocalizeValue("Подключить к стояку: по прямой")]
        ПодключитьКСтояку_ПоПрямой,

        [DefaultLocalizeValue("Подключить к стояку: под углом 90")]
        ПодключитьКСтояку_ПодУглом90,

        /// <summary>
        /// {0} is a preceding description and {1} a length in millimetres after a semicolon: Кран
        /// and 40 give «Кран; dL = 40мм».
        /// </summary>
        [DefaultLocalizeValue("{0}; dL = {1}мм")]
        _0__DL__1_мм,

        [DefaultLocalizeValue("Радиатор (Отопление)")]
        Радиатор_Отопление_,

        /// <summary>
        /// {0} and {1} sit around a literal Latin x: 500 and 10 give «Привязка к БД секций 500
        /// x10», with a space before the x but none after it.
        /// </summary>
        [DefaultLocalizeValue("Привязка к БД секций {0} x{1}")]
        ПривязкаКБДСекций_0_X_1_,

        [DefaultLocalizeValue("Привязка к БД {0}")]
        ПривязкаКБД_0_,

        /// <summary>
        /// {0} takes whatever bypass value text the caller passes; nothing here fixes its form.
        /// </summary>
        [DefaultLocalizeValue("Байпас = {0}")]
        Байпас__0_,

        [DefaultLocalizeValue("Радиатор/Секция/Конвектор")]
        Радиатор_Секция_Конвектор,

        [DefaultLocalizeValue("Тип обвязки")]
        ТипОбвязки,

        [DefaultLocalizeValue("Расположение")]
        Расположение,

        /// <summary>
        /// The doubled backslash is a C# escape in a regular string literal, so the stored text
        /// holds a single backslash between «штуцера» and «байпас».
        /// </summary>
        [DefaultLocalizeValue("Отображать неиспользуемые штуцера\\байпас")]
        ОтображатьНеиспользуемыеШтуцера_байпас,

        [DefaultLocalizeValue("Экспортировать узел отопления")]
        ЭкспортироватьУзелОтопления,

        [DefaultLocalizeValue("Циркуляционные кольца для отчетов")]
        ЦиркуляционныеКольцаДляОтчетов,

        [DefaultLocalizeValue("Выбранные кольца")]
        ВыбранныеКольца,

        /// <summary>
        /// This is help text for the choice between the «Выбранные кольца» and «Все кольца» keys.
        /// It holds escaped double quotes around the option and parameter names, and two line
        /// breaks between its two paragraphs, all in one literal. The member name covers only the
        /// opening words of the text.
        /// </summary>
        [DefaultLocalizeValue("\"Выбранные кольца\" - позволяет выбрать кольца циркуляции для вывода в гидравлические отчеты за счет задания параметра \"Кольцо циркуляции для отчетов\" на отопительных приборах, определяющих нужные кольца (применяется в случае двухтрубной системы).\n\n\"Все кольца\" - использовать в качестве колец для отчетов все найденные кольца (применяется в случае однотрубной системы).")]
        ВыбранныеКольцаПозволяетВыбратьКольцаЦиркуляцииДляГидравлическихОтчетовЗаСчетЗаданияПараметра,

        [DefaultLocalizeValue("Все кольца")]
        ВсеКольца,

        /// <summary>
        /// Going by the help text above, the two-pipe system goes with selected rings and the
        /// one-pipe system with all rings. These two labels are separate keys from those option
        /// names.
        /// </summary>
        [DefaultLocalizeValue("Однотрубная система")]
        ОднотрубнаяСистема,

        [DefaultLocalizeValue("Двухтрубная система")]
        ДвухтрубнаяСистема,

        [DefaultLocalizeValue("Штуцера")]
        Штуцера,

        [DefaultLocalizeValue("Имя шаблона")]
        ИмяШаблона,

        /// <summary>
        /// The eight presence flags come as four sides, left, right, bottom and top, each with a
        /// first and a second fitting. The bypass flag follows as a ninth.
        /// </summary>
        [DefaultLocalizeValue("Наличие 1-го левого")]
        Наличие1_гоЛевого,

        [DefaultLocalizeValue("Наличие 2-го левого")]
        Наличие2_гоЛевого,

        [DefaultLocalizeValue("Наличие 1-го правого")]
        Наличие1_гоПравого,

        [DefaultLocalizeValue("Наличие 2-го правого")]
        Наличие2_гоПравого,

        [DefaultLocalizeValue("Наличие 1-го нижнего")]
        Наличие1_гоНижнего,

        [DefaultLocalizeValue("Наличие 2-го нижнего")]
        Наличие2_гоНижнего,

        [DefaultLocalizeValue("Наличие 1-го верхнего")]
        Наличие1_гоВерхнего,

        [DefaultLocalizeValue("Наличие 2-го верхнего")]
        Наличие2_гоВерхнего,

        [DefaultLocalizeValue("Наличие байпаса")]
        НаличиеБайпаса,

        [DefaultLocalizeValue("Геометрия регистра")]
        ГеометрияРегистра,

        [DefaultLocalizeValue("Регистр из гладких труб")]
        РегистрИзГладкихТруб,

        [DefaultLocalizeValue("Регистры")]
        Регистры,

        /// <summary>
        /// Register geometry uses the letters N, L, D and L1 in brackets. The D label here has the
        /// same wording as the collector's D2 label but is a separate key.
        /// </summary>
        [DefaultLocalizeValue("(N) Число труб")]
        _N_ЧислоТруб,

        [DefaultLocalizeValue("Труба основная")]
        ТрубаОсновная,

        [DefaultLocalizeValue("(L) Длина основной трубы, мм")]
        _L_ДлинаОсновнойТрубы_Мм,

        [DefaultLocalizeValue("(D) Расстояние между осями труб, мм")]
        _D_РасстояниеМеждуОсямиТруб_Мм,

        [DefaultLocalizeValue("(L1) Длина отвода обвязки, мм")]
        _L1_ДлинаОтводаОбвязки_Мм,

        /// <summary>
        /// Unlike the bracketed-letter labels above, these four end with a {0} placeholder for the
        /// value itself: 4 gives «Число труб регистра 4».
        /// </summary>
        [DefaultLocalizeValue("Число труб регистра {0}")]
        ЧислоТрубРегистра_0_,

        [DefaultLocalizeValue("Длина основной трубы, мм {0}")]
        ДлинаОсновнойТрубы_Мм_0_,

        [DefaultLocalizeValue("Расстояние между осями труб, мм {0}")]
        РасстояниеМеждуОсямиТруб_Мм_0_,

        [DefaultLocalizeValue("Длина отвода обвязки, мм {0}")]
        ДлинаОтводаОбвязки_Мм_0_,

        [DefaultLocalizeValue("Приборы отопления")]
        ПриборыОтопления,

        [DefaultLocalizeValue("Редактировать обвязку")]
        РедактироватьОбвязку,

        [DefaultLocalizeValue("Редактирование обвязки радиатора")]
        РедактированиеОбвязкиРадиатора,

        [DefaultLocalizeValue("Выбор используемых штуцеров")]
        ВыборИспользуемыхШтуцеров,

        /// <summary>
        /// These are the four side labels, matching the sides named in the presence flags above.
        /// </summary>
        [DefaultLocalizeValue("Левые")]
        Левые,

        [DefaultLocalizeValue("Правые")]
        Правые,

        [DefaultLocalizeValue("Верхние")]
        Верхние,

        [DefaultLocalizeValue("Нижние")]
        Нижние,

        [DefaultLocalizeValue("Помещения: Контур")]
        Помещения_Контур,

        [DefaultLocalizeValue("Помещения: Обозначение")]
        Помещения_Обозначение,

        [DefaultLocalizeValue("Вход в сеть отопления")]
        ВходВСетьОтопления,

        /// <summary>
        /// The heat-load and temperature labels carry their unit after a comma inside the text, so
        /// the value itself is shown or formatted separately.
        /// </summary>
        [DefaultLocalizeValue("Тепловая нагрузка прибора, Вт")]
        ТепловаяНагрузкаПрибораВт,

        [DefaultLocalizeValue("Расчетная тепловая нагрузка прибора, Вт")]
        РасчетнаяТепловаяНагрузкаПрибораВт,

        [DefaultLocalizeValue("Расчетная температура теплоносителя, °С")]
        РасчетнаяТемператураТеплоносителяС,

        [DefaultLocalizeValue("Температура воздуха, °С")]
        ТемператураВоздухаС,

        [DefaultLocalizeValue("Теплопотери помещения, Вт")]
        ТеплопотериПомещенияВт,

        [DefaultLocalizeValue("Автоматический расчет тепловой нагрузки прибора по помещению")]
        АвтоматическийРасчетТепловойНагрузкиПрибораПоПомещению,

        [DefaultLocalizeValue("Посчитать тепловые нагрузки приборов")]
        ПосчитатьТепловыеНагрузкиПриборов,

        /// <summary>
        /// These are calculation column headers. Each embeds the quantity's symbol, such as Qуч or
        /// Gуч, together with its unit.
        /// </summary>
        [DefaultLocalizeValue("Тепловая нагрузка участка Qуч, Вт")]
        ТепловаяНагрузкаУчасткаВт,

        [DefaultLocalizeValue("Расход теплоносителя Gуч, кг/ч")]
        РасходТеплоносителяGУчКгЧ,

        [DefaultLocalizeValue("Характеристика пропускной способности клапана Kv, м3/ч")]
        ХарактеристикаПропускнойСпособностиКлапанаKvM3Ч,

        [DefaultLocalizeValue("Температура воды в подающей магистрали, °С")]
        ТемператураВодыВПодающейМагистрали,

        [DefaultLocalizeValue("Температура воды в обратной магистрали, °С")]
        ТемператураВодыВОбратнойМагистрали,

        [DefaultLocalizeValue("Выход из сети отопления")]
        ВыходИзСетиОтопления,

        [DefaultLocalizeValue("Диаметр участка d, мм")]
        ДиаметрУчасткаd_мм,

        [DefaultLocalizeValue("Удельное cопротивление на трение R, Па/м")]
        УдельноеCопротивлениеНаТрениеR_Па_м,

        [DefaultLocalizeValue("Скорость движения теплоносителя v, м/с")]
        СкоростьДвиженияТеплоносителяV_М_с,

        [DefaultLocalizeValue("Сумма коэффициентов местных сопротивлений на участке")]
        СуммаКоэффициентовМестныхСопротивленийНаУчастке,

        [DefaultLocalizeValue("Потеря давления на трение на участке Rl, Па")]
        ПотеряДавленияНаТрениеНаУчасткеRl_Па,

        [DefaultLocalizeValue("Потеря давления на местные сопротивления Z, Па")]
        ПотеряДавленияНаМестныеСопротивленияZ_Па,

        /// <summary>
        /// This member and the next differ only in the unit, pascals versus kilopascals. The chosen
        /// key must match the unit of the number shown beside it: 2500 Pa is 2.5 kPa.
        /// </summary>
        [DefaultLocalizeValue("Суммарные потери давления (Rl+Z), Па")]
        СуммарныеПотериДавления_Rl_Z_,

        [DefaultLocalizeValue("Суммарные потери давления (Rl+Z), кПа")]
        СуммарныеПотериДавления_Rl_Z_кПа,

        /// <summary>
        /// These are error texts for the inlet and outlet search. The two that carry {0} take the
        /// name of the inlet or outlet inside escaped quotes.
        /// </summary>
        [DefaultLocalizeValue("Не найден ни один вход в сеть отопления")]
        НеНайденНиОдинВходВСетьОтопления,

        [DefaultLocalizeValue("Ни для одного из входов не найден выход из сети отопления")]
        НиДляОдногоИзВходовНеНайденВыходИзСетиОтопления,

        [DefaultLocalizeValue("Для входа \"{0}\" не найден ни один выход из сети отопления")]
        ДляВхода_0_НеНайденНиОдинВыходИзСетиОтопления,

        [DefaultLocalizeValue("Для выхода \"{0}\" не найден ни один ввод из сети отопления")]
        ДляВыхода_0_НеНайденНиОдинВходИзСетиОтопления,

        [DefaultLocalizeValue("Обнаружено несколько вводов одной системы")]
        Обнаружено_несколько_вводов_одной_системы,

        [DefaultLocalizeValue("Обнаружено несколько выходов из одной системы")]
        Обнаружено_несколько_выходов_из_одной_системы,

        /// <summary>
        /// {0} is the inlet name. This message and the next cover a supply temperature below the
        /// return temperature and one equal to it.
        /// </summary>
        [DefaultLocalizeValue("Для входа \"{0}\" температура в подающей магистрали ниже, чем в обратной магистрали")]
        ДляВхода_0_ТемператураВПодающейМагистралиНижеЧемВОбратнойМагистрали,

        [DefaultLocalizeValue("Для входа \"{0}\" температуры в подающей и обратной магистралях одинаковы")]
        ДляВхода_0_ТемпературыВПодающейИОбратнойМагистраляхОдинаковы,

        /// <summary>
        /// These are the names of calculation stages, kept as plain texts without placeholders.
        /// </summary>
        [DefaultLocalizeValue("Расчет малых циркуляционных колец")]
        РасчетМалыхЦиркуляционныхКолец,

        [DefaultLocalizeValue("Поиск главного циркуляционного кольца")]
        ПоискГлавногоЦиркуляционногоКольца,

        [DefaultLocalizeValue("Построение расчетной модели")]
        ПостроениеРасчетнойМодели,

        [DefaultLocalizeValue("Расчет минимальных диаметров")]
        РасчетМинимальныхДиаметров,

        [DefaultLocalizeValue("Поиск циркуляционных колец")]
        ПоискЦиркуляционныхКолец,

        [DefaultLocalizeValue("Номер участка")]
        НомерУчастка,

        /// <summary>
        /// The percent and kPa versions of the pressure-loss difference from the main ring are
        /// separate keys, each with its unit in the text.
        /// </summary>
        [DefaultLocalizeValue("Разница потерь давления с главным кольцом без общих участков, %")]
        РазницаПотериДавления,

        [DefaultLocalizeValue("Разница потерь давления с главным кольцом, кПа")]
        РазницаПотериДавлениякПа,

        [DefaultLocalizeValue("Циркуляционное кольцо")]
        ЦиркуляционноеКольцо,

        [DefaultLocalizeValue("Удельные потери давления, Па/м")]
        УдельныеПотериДавления,

        [DefaultLocalizeValue("Главное кольцо")]
        ГлавноеКольцо,

        /// <summary>
        /// The text is «K» followed by {0}: ring number 3 gives «K3».
        /// </summary>
        [DefaultLocalizeValue("K{0}")]
        K_,

        /// <summary>
        /// {0} is placed after a colon and a space: an inlet named In1 gives «Вход: In1». The next
        /// member does the same for an outlet.
        /// </summary>
        [DefaultLocalizeValue("Вход: {0}")]
        Вход__0_,

        [DefaultLocalizeValue("Выход: {0}")]
        Выход__0_,

        /// <summary>
        /// The value goes after the unit: 70 gives «Температура T, °C: 70». The height text below
        /// follows the same pattern in millimetres.
        /// </summary>
        [DefaultLocalizeValue("Температура T, °C: {0}")]
        ТемператураT__C___0_,

        [DefaultLocalizeValue("Высотная отметка H, мм: {0}")]
        ВысотнаяОтметкаH_Мм__0_,

        [DefaultLocalizeValue("Кольцо")]
        Кольцо,

        [DefaultLocalizeValue("Показать кольцо на плане")]
        ПоказатьКольцоНаПлане,

        [DefaultLocalizeValue("Перечень cтояков")]
        ПереченьCтояков,

        /// <summary>
        /// This is another two-form pair. 12.5 and Клапан give «12.5 кПа, Клапан», and the next
        /// member takes only the number.
        /// </summary>
        [DefaultLocalizeValue("{0} кПа, {1}")]
        _0_кПа__1_,

        [DefaultLocalizeValue("{0} кПа")]
        _0_кПа,

        [DefaultLocalizeValue("Регулировочная арматура")]
        РегулировочнаяАрматура,

        [DefaultLocalizeValue("Номер отопительного прибора")]
        НомерОтопительногоПрибора,

        [DefaultLocalizeValue("Температура на входе в прибор, °C")]
        ТемператураНаВходеВПрибор,

        [DefaultLocalizeValue("Температура на входе, °C")]
        ТемператураНаВходе,

        [DefaultLocalizeValue("Средняя температура воды в приборе, °С")]
        СредняяТемператураВодыВПриборе,

        [DefaultLocalizeValue("Температурный напор, °С")]
        ТемпературныйНапор,

        [DefaultLocalizeValue("Плотность теплового потока, Вт/м2")]
        ПлотностьТепловогоПотока,

        [DefaultLocalizeValue("Требуемая тепловая нагрузка прибора, Вт")]
        ТребуемаяТепловаяНагрузкаПрибораВт,

        [DefaultLocalizeValue("Расчетная наружная площадь прибора, м2")]
        РасчетнаяНаружнаяПлощадьПрибораМ_2,

        [DefaultLocalizeValue("Перенос данных на планировки")]
        ПереносДанныхНаПланировки,

        [DefaultLocalizeValue("Размер, количество секций")]
        РазмерКоличествоСекций,

        [DefaultLocalizeValue("Тип прибора")]
        ТипПрибора,

        [DefaultLocalizeValue("Температура воздуха в помещении, °С")]
        ТемператураВоздухаВПомещении,

        [DefaultLocalizeValue("Поменять подающюу и обратную точки подключения местами")]
        ПоменятьТочкиПодключенияМестами,

        [DefaultLocalizeValue("Построить модель для просмотра достижимых от ввода участков?")]
        ПостроитьМодельДляПросмотраДостижимыхОтВводаУчастков,

        /// <summary>
        /// This two-sentence message has no placeholders. Both sentences are one key.
        /// </summary>
        [DefaultLocalizeValue("Система построена некорректно. Откорректируйте модель на поэтажных планах перед проведением расчетов")]
        СистемаПостроенаНекорректно_ОткорректируйтеМодельНаПоэтажныхПланахПередПроведениемРасчетов,

        [DefaultLocalizeValue("Не все приборы отопления участвуют в расчетах.")]
        НеВсеПриборыОтопленияУчавствуютВРасчетах_,

        [DefaultLocalizeValue("Расчеты сети отопления")]
        РасчетыСетиОтопления,

        /// <summary>
        /// {0} is the load in watts: 1200 gives «Тепловая нагрузка прибора: 1200 Вт».
        /// </summary>
        [DefaultLocalizeValue("Тепловая нагрузка прибора: {0} Вт")]
        ТепловаяНагрузкаПрибора_0_Вт,

        /// <summary>
        /// There are three placeholders, each inside escaped quotes, after two line breaks. {0}
        /// names a property to set on heating devices, {1} a property on the inlet and {2} the
        /// value to give it.
        /// </summary>
        [DefaultLocalizeValue("Не выбрано ни одно циркуляционное кольцо для отчетов.\n\nЗадайте свойство \"{0}\" на соответствующих отопительных приборах или задайте у ввода свойство \"{1}\" = \"{2}\"")]
        НеВыбраноНиОдноЦиркуляционноеКольцоДляБалансировки,

        [DefaultLocalizeValue("Мощность, кВт")]
        Мощность_КВт,

        [DefaultLocalizeValue("Регистр")]
        Регистр,

        [DefaultLocalizeValue("Радиатор секционный")]
        РадиаторСекционный,

        [DefaultLocalizeValue("Радиаторы секционные")]
        РадиаторыСекционные,

        /// <summary>
        /// There are three placeholders: count, length in metres and diameter in millimetres. 2,
        /// 1.5 and 76 give «N = 2 шт, L = 1.5 м, диам = 76 мм».
        /// </summary>
        [DefaultLocalizeValue("N = {0} шт, L = {1} м, диам = {2} мм")]
        N__0_Шт_L__1_М_Диам__2_Мм,

        /// <summary>
        /// These validation messages have no placeholders, so they do not name the section or the
        /// values involved.
        /// </summary>
        [DefaultLocalizeValue("Скорость движения теплоносителя не попадает в интервал допустимых скоростей")]
        СкоростьДвиженияТеплоносителяНеПопадаетВИнтервалДопустимыхСкоростей,

        [DefaultLocalizeValue("Реальный диаметр не совпадает с рассчитанным")]
        РеальныйДиаметрНеСовпадаетСРассчитанным,

        [DefaultLocalizeValue("Рассчитанное регулировочное давление не совпадает с реальным")]
        РассчитанноеРегулировочноеДавлениеНеСовпадаетСРеальным,

        [DefaultLocalizeValue("Рассчитанная характеристика пропускной способности клапана не совпадает с реальной")]
        РассчитаннаяХарактеристикаПропускнойСпособностиКлапанаНеСовпадаетСРеальной,

        [DefaultLocalizeValue("Рассчитанное регулировочное давление не попадает в допустимый диапазон")]
        РассчитанноеРегулировочноеДавлениеНеПопадаетВДопустимыйДиапазон,

        /// <summary>
        /// This is only a text. Nothing in this enum checks the range of 1 to 50 that it states.
        /// </summary>
        [DefaultLocalizeValue("Значение от 1 до 50")]
        ЗначениеОт1До50,

        [DefaultLocalizeValue("Параметры источника тепла")]
        ПараметрыИсточникаТепла,

        /// <summary>
        /// These are labels for the heat-source parameters. Each ends with a symbol and a unit,
        /// pascals or litres, inside the text.
        /// </summary>
        [DefaultLocalizeValue("Гидравлическое сопротивление оборудования и источника тепла dPо, Па")]
        ГидравлическоеСопротивлениеОборудованияИИсточникаТеплаdPо_Па,

        [DefaultLocalizeValue("Минимальное сопротивление участка с отопительными приборами dPgmin, Па")]
        МинимальноеСопротивлениеУчасткаСОтопительнымиПриборамиdPgmin_Па,

        [DefaultLocalizeValue("Полная емкость оборудования Vо, л")]
        ПолнаяЕмкостьОборудованияVо_л,

        [DefaultLocalizeValue("Давление насоса, Па")]
        ДавлениеНасоса_Па,

        [DefaultLocalizeValue("Подача насоса, кг/ч")]
        ПодачаНасоса_кг_ч,

        /// <summary>
        /// These are pump messages: no pump set on the inlet, not enough pressure, and not enough
        /// flow. None takes placeholders.
        /// </summary>
        [DefaultLocalizeValue("На вводе не задан насос")]
        НаВводеНеЗаданНасос,

        [DefaultLocalizeValue("Давления насоса недостаточно")]
        ДавленияНасосаНедостаточно,

        [DefaultLocalizeValue("Подачи насоса недостаточно")]
        ПодачиНасосаНедостаточно,

        [DefaultLocalizeValue("Полный расход воды в оборудовании Gо, кг/ч")]
        ПолныйРасходВодыВОборудованииGо_кг_ч,

        [DefaultLocalizeValue("Полная мощность, выделяемая оборудованием Qпол, Вт")]
        ПолнаяМощностьВыделяемаяОборудованиемQпол_Вт,

        [DefaultLocalizeValue("Кран Маевского")]
        КранМаевского,

        [DefaultLocalizeValue("Тип подбора регистра")]
        ТипПодбораРегистра,

        [DefaultLocalizeValue("Подбирать приборы отопления")]
        ПодбиратьПриборыОтопления,

        [DefaultLocalizeValue("Подбирать количество секций/размер радиатора или регистра при расчете сети отопления")]
        ПодбиратьКоличествоСекцийИлиРазмерРадиатораПриРасчетеСетиОтопления,

        /// <summary>
        /// Unlike most members, the name here is an English identifier while the default text stays
        /// Russian. Code therefore refers to this key by a name that does not mirror its text.
        /// </summary>
        [DefaultLocalizeValue("Данные помещения (Отопление)")]//Нельзя изменять, так как ссылка идет на шаблон
        HeatingRoomData,

        [DefaultLocalizeValue("Выводить подсеть в аксонометрию")]
        ВыводитьПодсетьВАксонометрию,

        [DefaultLocalizeValue("Автоподбор прибора")]
        АвтоподборПрибора,
        /// <summary>
        /// From here on there is no blank line between members, and the default texts of this
        /// member and the next are English phrases.
        /// </summary>
        [DefaultLocalizeValue("Collector")]
        Collector,
        [DefaultLocalizeValue("Radiator kit location dict number")]
        RadiatorKitLocationDictNumber,
        [DefaultLocalizeValue("Вводимая тепловая нагрузка")]
        ВводимаяТепловаяНагрузка,
        [DefaultLocalizeValue("Вывод вывнутри дома")]
        ВыводВывнутриДома,
        /// <summary>
        /// This is a shorter label without a unit, alongside the earlier «Диаметр участка d, мм».
        /// They are different keys, so changing one leaves the other as it is.
        /// </summary>
        [DefaultLocalizeValue("Диаметр участка")]
        ДиаметрУчастка,
        [DefaultLocalizeValue("Минимальный напор для регулирующего почерка кольца")]
        МинимальныйНапорДляРегулирующегоПочеркаКольца,
        [DefaultLocalizeValue("Номер")]
        Номер,
        [DefaultLocalizeValue("Обозначение")]
        Обозначение,
        [DefaultLocalizeValue("Объем теплоносителя В системе")]
        ОбъемТеплоносителяВСистеме,
        [DefaultLocalizeValue("Отопление устройства отопления")]
        ОтоплениеУстройстваОтопления,
        [DefaultLocalizeValue("Показания высоты водяной столб")]
        ПоказанияВысотыВодянойСтолб,
        [DefaultLocalizeValue("Потеря давления В кольце")]
        ПотеряДавленияВКольце,
        [DefaultLocalizeValue("Потеря давления на местные сопротивления")]
        ПотеряДавленияНаМестныеСопротивления,
        [DefaultLocalizeValue("Потеря давления на трение")]
        ПотеряДавленияНаТрение,
        [DefaultLocalizeValue("Разность напоров присоединяемых коллекторов учетом тепловыделения приборов")]
        РазностьНапоровПрисоединяемыхКоллекторовУчетомТепловыделенияПриборов,
        [DefaultLocalizeValue("Располагаемый напор")]
        РасполагаемыйНапор,
        [DefaultLocalizeValue("Располагаемый напор на регулирующем клапане")]
        РасполагаемыйНапорНаРегулирующемКлапане,
        [DefaultLocalizeValue("Расход теплоносителя")]
        РасходТеплоносителя,
        [DefaultLocalizeValue("Расход теплоносителя 1")]
        РасходТеплоносителя1,
        [DefaultLocalizeValue("Расход теплоносителя В первом кольце")]
        РасходТеплоносителяВПервомКольце,
        [DefaultLocalizeValue("Расход теплоносителя на участке")]
        РасходТеплоносителяНаУчастке,
        [DefaultLocalizeValue("Расчетная площадь")]
        РасчетнаяПлощадь,
        [DefaultLocalizeValue("Расчетный размер")]
        РасчетныйРазмер,
        [DefaultLocalizeValue("Расчётная температура")]
        РасчётнаяТемпература,
        [DefaultLocalizeValue("Регулирующая арматура элемент")]
        РегулирующаяАрматураЭлемент,
        [DefaultLocalizeValue("Редактирование исходных сечений")]
        РедактированиеИсходныхСечений,
        [DefaultLocalizeValue("Редактирование цифровых оформлений")]
        РедактированиеЦифровыхОформлений,
        [DefaultLocalizeValue("Секция")]
        Секция,
        [DefaultLocalizeValue("Скорость теплоносителя")]
        СкоростьТеплоносителя,
        [DefaultLocalizeValue("Среднее удельное давление")]
        СреднееУдельноеДавление,
        [DefaultLocalizeValue("Средняя температура")]
        СредняяТемпература,
        [DefaultLocalizeValue("Сумма коэффициентов местных сопротивлений")]
        СуммаКоэффициентовМестныхСопротивлений,
        /// <summary>
        /// This is the plain counterpart of the Pa and kPa total-loss labels above, with no unit
        /// and no symbol in the text.
        /// </summary>
        [DefaultLocalizeValue("Суммарные потери давления")]
        СуммарныеПотериДавления,
        [DefaultLocalizeValue("Температура воздуха")]
        ТемператураВоздуха,
        [DefaultLocalizeValue("Температура подачи")]
        ТемператураПодачи,
        [DefaultLocalizeValue("Тепловая мощность")]
        ТепловаяМощность,
        [DefaultLocalizeValue("Тепловая мощность В первом кольце")]
        ТепловаяМощностьВПервомКольце,
        [DefaultLocalizeValue("Тепловая нагрузка участка")]
        ТепловаяНагрузкаУчастка,
        [DefaultLocalizeValue("Теплоотдача прибора")]
        ТеплоотдачаПрибора,
        [DefaultLocalizeValue("Теплопотребность помещения")]
        ТеплопотребностьПомещения,
        [DefaultLocalizeValue("Уголь открытия регулирующего клапана")]
        УгольОткрытияРегулирующегоКлапана,
        [DefaultLocalizeValue("Удельная потеря давления на трение")]
        УдельнаяПотеряДавленияНаТрение,
        /// <summary>
        /// This is the last member. Appending new members after it gives each the next number,
        /// without renumbering any existing member.
        /// </summary>
        [DefaultLocalizeValue("Участки кольца")]
        УчасткиКольца,
    }
}
