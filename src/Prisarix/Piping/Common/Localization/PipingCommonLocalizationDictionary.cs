/*
 * Declares the piping module's text keys as a flat enum. Each member is one key, and the
 * DefaultLocalizeValue attribute on it holds that key's default text. Most texts are Russian and a
 * few are English. The LocalizationEnum attribute puts all members under one dictionary name. Both
 * attributes come from the namespace in the using directive, and the file holds data only, with no
 * logic. Texts that contain {n} markers are composite-format templates, so whoever turns one into
 * a message must supply the arguments. Members carry no explicit numbers, so their integer values
 * follow declaration order.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Localization
{
    /// <summary>
    /// nameof gives the enum's own name as a compile-time constant, so the dictionary name passed
    /// here is always the type name. A rename through the compiler updates both together. A
    /// hand-written string literal here would not follow such a rename.
    /// </summary>
    [LocalizationEnum(nameof(PipingCommonLocalizationDictionary))]
    public enum PipingCommonLocalizationDictionary
    {
        /// <summary>
        /// No member sets a value, so НеИзолирован is 0, Изолирован is 1, and each later member is
        /// one more than the member before it. Because 0 is also
        /// default(PipingCommonLocalizationDictionary), an unassigned field or a zero-initialised
        /// array element of this type reads as НеИзолирован. Inserting or removing a member
        /// anywhere but the end shifts the number of every member after it. Anything that stores
        /// the number rather than the name would then map to a different text.
        /// </summary>
        [DefaultLocalizeValue("Не изолирован")]
        НеИзолирован,
        [DefaultLocalizeValue("Изолирован")]
        Изолирован,
        [DefaultLocalizeValue("Структурная изоляция")]
        СтруктурнаяИзоляция,
        [DefaultLocalizeValue("Номер этажа в здании")]
        НомерЭтажаВЗдании,
        /// <summary>
        /// A slash cannot appear in a C# identifier, so the name has an underscore where the text
        /// has '/'. Member names are only keys and need not reproduce the text. Search by the
        /// attribute string when looking for a wording.
        /// </summary>
        [DefaultLocalizeValue("Перенести/Совместить стояки из этажа")]
        Перенести_СовместитьСтоякиИзЭтажа,
        [DefaultLocalizeValue("Узел трубопровода")]
        УзелТрубопровода,
        [DefaultLocalizeValue("Подключение")]
        Подключение,
        [DefaultLocalizeValue("Вертикальное подключение")]
        ВертикальноеПодключение,
        /// <summary>
        /// The hyphen and both parentheses of the text cannot appear in an identifier, so each
        /// becomes an underscore. That is why this name ends in one. The same conversion gives the
        /// trailing underscores on the other system-code members in this group.
        /// </summary>
        [DefaultLocalizeValue("В1 (хозяйственно-питьевой водопровод)")]
        В1_хозяйственно_питьевойВодопровод_,
        [DefaultLocalizeValue("В2 (противопожарный водопровод)")]
        В2_противопожарныйВодопровод_,
        [DefaultLocalizeValue("Т3 (подающий трубопровод горячей воды для горячего водоснабжения)")]
        Т3_подающийТрубопроводГорячейВодыДляГорячегоВодоснабжения_,
        [DefaultLocalizeValue("Т4 (циркуляционный трубопровод горячей воды для горячего водоснабжения)")]
        Т4_циркуляционныйТрубопроводГорячейВодыДляГорячегоВодоснабжения_,
        [DefaultLocalizeValue("К1 (бытовая каналазация)")]
        К1_бытоваяКаналазация_,
        [DefaultLocalizeValue("К2 (дождевая канализация)")]
        К2_дождеваяКанализация_,
        [DefaultLocalizeValue("Т0 Теплопровод общее обозначение")]
        Т0ТеплопроводОбщееОбозначение,
        /// <summary>
        /// However long the text is, it still maps to a single identifier. Commas, periods and
        /// parentheses in the text show up in the name as underscores. When changing the wording,
        /// only the string in the attribute needs editing; the identifier can stay as it is.
        /// </summary>
        [DefaultLocalizeValue("Т1 Подающий трубопровод горячей воды для отопления и вентиляции (в т.ч. кондиционирования), а также общий для отопления, вентиляции, горячего водоснабжения и технологических процессов")]
        Т1ПодающийТрубопроводГорячейВодыДляОтопленияИВентиляции_вТ_ч_Кондиционирования__АТакжеОбщийДляОтопления_Вентиляции_ГорячегоВодоснабженияИТехнологическихПроцессов,
        [DefaultLocalizeValue("Т2 Обратный трубопровод")]
        Т2ОбратныйТрубопровод,
        [DefaultLocalizeValue("Т5 Подающий трубопровод горячей воды для технологических процессов")]
        Т5ПодающийТрубопроводГорячейВодыДляТехнологическихПроцессов,
        [DefaultLocalizeValue("Т6 Обратный трубопровод горячей воды для технологических процессов")]
        Т6ОбратныйТрубопроводГорячейВодыДляТехнологическихПроцессов,
        [DefaultLocalizeValue("Т7 Трубопровод пара (паропровод)")]
        Т7ТрубопроводПара_паропровод_,
        [DefaultLocalizeValue("Т8 Трубопровод конденсата (конденсатопровод)")]
        Т8ТрубопроводКонденсата_конденсатопровод_,
        [DefaultLocalizeValue("Текстовый элемент (Трубы)")]
        Текстовый_элемент_Трубы_,
        [DefaultLocalizeValue("Вертикальный участок")]
        ВертикальныйУчасток,
        [DefaultLocalizeValue("Условное обозначение трубопровода")]
        УсловноеОбозначениеТрубопровода,
        /// <summary>
        /// {0} is a composite-format placeholder, so this key is not a drop-in for the plain
        /// УсловноеОбозначениеТрубопровода above. With the argument "Т1" it yields "Условное
        /// обозначение трубопровода: Т1". Showing it without formatting would display the braces
        /// literally.
        /// </summary>
        [DefaultLocalizeValue("Условное обозначение трубопровода: {0}")]
        УсловноеОбозначениеТрубопровода_0,
        [DefaultLocalizeValue("Подбирать диаметр")]
        ПодбиратьДиаметр,
        [DefaultLocalizeValue("Фиксировать диаметр веток")]
        ФиксироватьДиаметрВеток,
        [DefaultLocalizeValue("Подбирать диаметр труб")]
        ПодбиратьДиаметрТруб,
        [DefaultLocalizeValue("Циркуляционное кольцо для отчетов")]
        ЦиркуляционноеКольцоДляОтчетов,
        [DefaultLocalizeValue("Тип фитинга")]
        ТипФитинга,
        [DefaultLocalizeValue("Подбирать автоматически УО трубопровода")]
        ПодбиратьАвтоматическиУОТрубопровода,
        [DefaultLocalizeValue("Подбирать автоматически условное обозначение трубопровода")]
        ПодбиратьАвтоматическиУсловноеОбозначениеТрубопровода,
        [DefaultLocalizeValue("Удельная теплопотеря участка, Вт/м")]
        УдельнаяТеплопотеряУчастка_Вт_м,
        [DefaultLocalizeValue("Потери напора в местных сопротивлениях")]
        ПотериНапораВМестныхСопротивлениях,
        [DefaultLocalizeValue("Диаметр условного прохода")]
        ДиаметрУсловногоПрохода,
        /// <summary>
        /// \" puts a literal double quote into the string and \n a line feed. The result therefore
        /// spans four lines and needs five arguments, indices 0 to 4. For example, ("Стояк", "Ст.
        /// 1", 3000, 0, 50) gives 'Стояк "Ст. 1" ', then 'Высота верхней точки, мм 3000', 'Высота
        /// нижней точки, мм 0' and 'Диаметр, мм 50'. The first line keeps the space that comes
        /// before \n.
        /// </summary>
        [DefaultLocalizeValue("{0} \"{1}\" \nВысота верхней точки, мм {2}\nВысота нижней точки, мм {3}\nДиаметр, мм {4}")]
        _0___1__ВысотаВерхнейТочки_Мм_2_ВысотаНижнейТочки_Мм_3_Диаметр_Мм_4_,

        [DefaultLocalizeValue("Объект с вертикальной структурой")]
        ОбъектСВертикальнойСтруктурой,
        /// <summary>
        /// Same layout as the template above, but with a single height line, so it needs three
        /// arguments. ("Арматура", "A1", 1200) gives 'Арматура "A1" ' and then 'Высота установки
        /// 1200' on the next line.
        /// </summary>
        [DefaultLocalizeValue("{0} \"{1}\" \nВысота установки {2}")]
        _0___1__ВысотаУстановки_2_,
        [DefaultLocalizeValue("Стояки")]
        Стояки,
        [DefaultLocalizeValue("Проверки корректности стояков")]
        ПроверкиКорректностиСтояков,
        [DefaultLocalizeValue("Целостность стояка")]
        ЦелостностьСтояка,
        [DefaultLocalizeValue("Проверка целостности стояков")]
        ПроверкаЦелостностиСтояков,
        /// <summary>
        /// One placeholder after the colon. Whatever string the caller passes, for instance a
        /// comma-separated list such as "5, 6", is inserted unchanged at the end of the sentence.
        /// </summary>
        [DefaultLocalizeValue("Cтояк располагается на отсутвующих в проекте этажах: {0}")]
        CтоякРаспологаетсяНаОтсутвующихВПроектеЭтажах__0_,
        /// <summary>
        /// Three placeholders. {0} follows the colon, and {1} and {2} each sit inside square
        /// brackets before "мм". The arguments ("Ст. 1", 120, -40) give "...наложение: Ст. 1
        /// [120]мм [-40]мм". A negative number keeps its minus sign, since the template adds
        /// nothing around it.
        /// </summary>
        [DefaultLocalizeValue("Фрагменты стояка имеет разрыв или наложение: {0} [{1}]мм [{2}]мм")]
        CтоякИмеетРазрывИлиНаложение__0_1_2,
        [DefaultLocalizeValue("Ошибка размещения стояка по этажам: {0}")]
        ОшибкаРазмещенияСтоякаПоЭтажам__0_,
        [DefaultLocalizeValue("Наименование стояков")]
        НаименованиеСтояков,
        [DefaultLocalizeValue("Проверка наименования стояков")]
        ПроверкаНаименованияСтояков,
        [DefaultLocalizeValue("Недопустимое имя для стояка")]
        НедопустимоеИмяДляСтояка,
        [DefaultLocalizeValue("Привязка труб стояков")]
        ПривязкаТрубСтояков,
        [DefaultLocalizeValue("Проверка, что у стояков задана привязка труб к БД")]
        Проверка_ЧтоУСтояковЗаданаПривязкаТрубКБД,
        [DefaultLocalizeValue("Не выбрана привязка труб к БД")]
        НеВыбранаПривязкаТрубКБД,
        [DefaultLocalizeValue("Уникальность наименования стояков")]
        УникальностьНаименованияСтояков,
        [DefaultLocalizeValue("Проверка уникальности наименования стояков в рамках этажа")]
        ПроверкаУникальностиНаименованияСтояковВРамкахЭтажа,
        /// <summary>
        /// The single placeholder receives the duplicate name. "Ст. 2" gives the message ending in
        /// ": Ст. 2".
        /// </summary>
        [DefaultLocalizeValue("Cтояк с таким именем уже присутвует: {0}")]
        CтоякСТакимИменемУжеПрисутвует__0_,
        [DefaultLocalizeValue("Этаж № {0}")]
        Этаж__0_,
        /// <summary>
        /// Placeholders are bound by index, not by position in the text, and here {2} is written
        /// before {1}. The arguments ("Т1", "ПП", 20) give "Т1: [ 20мм ] ПП". The member name lists
        /// the indices in ascending order, which does not match the text's order.
        /// </summary>
        [DefaultLocalizeValue("{0}: [ {2}мм ] {1}")]
        _0___1___2_мм_,
        /// <summary>
        /// Unlike the template above, the indices appear in ascending order. ("Т1", "ПП", 20, "x2")
        /// gives "Т1: ПП [ 20мм ] x2". Four arguments are needed.
        /// </summary>
        [DefaultLocalizeValue("{0}: {1} [ {2}мм ] {3}")]
        _0___1___2_мм_3,
        [DefaultLocalizeValue("Тип арматуры")]
        ТипАрматуры,
        [DefaultLocalizeValue("УГО на схеме")]
        УГОНаСхеме,
        [DefaultLocalizeValue("Нет привязки к БД")]
        НетПривязкиКБД,
        /// <summary>
        /// Fixed text with a dash where Система__0_ below fills in the system name from {0}. This
        /// key takes no arguments.
        /// </summary>
        [DefaultLocalizeValue("Система: -")]
        Система__,
        [DefaultLocalizeValue("Система: {0}")]
        Система__0_,
        [DefaultLocalizeValue("Закрыто")]
        Закрыто,
        [DefaultLocalizeValue("Открыто")]
        Открыто,
        [DefaultLocalizeValue("Положение задвижки")]
        ПоложениеЗадвижки,
        [DefaultLocalizeValue("Настройки проекта")]
        НастройкиПроекта,

        [DefaultLocalizeValue("Информация о нижнем этаже отсутствует")]
        ИнформацияОНижнемЭтажеОтсутствует,
        [DefaultLocalizeValue("Информация о верхнем этаже отсутствует")]
        ИнформацияОВерхнемЭтажеОтсутствует,
        /// <summary>
        /// {0} is filled with whatever source the caller names. The template adds no quotes or
        /// brackets around it.
        /// </summary>
        [DefaultLocalizeValue("Информация о стояках будет взята из {0}")]
        ИнформацияОСтоякахБудетВзятаИз_0_,
        /// <summary>
        /// The single argument appears inside parentheses. "Этаж 1" gives "Свойства конструктива
        /// (Этаж 1)".
        /// </summary>
        [DefaultLocalizeValue("Свойства конструктива ({0})")]
        СвойстваКонструктива__0__,
        [DefaultLocalizeValue("Элемент (Модель)")]
        Элемент_Модель_,
        [DefaultLocalizeValue("Оборудование (3D модель)")]
        Оборудование_3DМодель_,
        [DefaultLocalizeValue("Арматура (Модель)")]
        Арматура_Модель_,
        [DefaultLocalizeValue("Арматура (3D модель)")]
        Арматура_3DМодель_,
        [DefaultLocalizeValue("Труба (3D модель)")]
        Труба_3DМодель_,

        [DefaultLocalizeValue("Условный диаметр")]
        УсловныйДиаметр,

        [DefaultLocalizeValue("Горизонтальная труба")]
        ГоризонтальнаяТруба,

        [DefaultLocalizeValue("Не найдено выделенных объектов")]
        НеНайденоВыделенныхОбъектов,
        [DefaultLocalizeValue("УГО арматуры")]
        УГОАрматуры,
        /// <summary>
        /// Two full sentences with no placeholders, so the text can be shown without formatting.
        /// The unit stated in it is part of the wording only; nothing in this enum converts or
        /// checks a distance.
        /// </summary>
        [DefaultLocalizeValue("Расстояние задается в мм бумажного пространства. После изменения параметра необходимо выполнить Обновление Модели.")]
        РасстояниеЗадаетсяВМмБумажногоПространства_ПослеИзмененияПараметраНеобходимоВыполнитьОбновлениеМодели_,
        [DefaultLocalizeValue("Расстояние между трубами, мм")]
        РасстояниеМеждуТрубами_Мм,
        [DefaultLocalizeValue("Двухтрубный стояк")]
        ДвухтрубныйСтояк,
        [DefaultLocalizeValue("Значение по умолчанию при создании двухтрубного стояка")]
        ЗначениеПоУмолчаниюПриСозданииДвухтрубногоСтояка,
        [DefaultLocalizeValue("Создание двухтрубного стояка")]
        СозданиеДвухтрубногоСтояка,
        [DefaultLocalizeValue("Укажите стояки")]
        УкажитеСтояки,
        [DefaultLocalizeValue("Выберите точку для установки стояка")]
        ВыберитеТочкуДляУстановкиСтояка,
        [DefaultLocalizeValue("Выберите направление")]
        ВыберитеНаправление,
        /// <summary>
        /// Ст_ is the bare prefix, and Ст__0_ below appends the number through {0}. So Ст__0_ with
        /// 3 gives "Ст. 3", while Ст_ alone gives "Ст.".
        /// </summary>
        [DefaultLocalizeValue("Ст.")]
        Ст_,
        /// <summary>
        /// Этаж__0_ and this member have different texts, "Этаж № {0}" and "Этаж: {0}". Identifiers
        /// must be unique, so this one ends in an extra 0. That 0 is not a placeholder index, and
        /// the text still has only {0}.
        /// </summary>
        [DefaultLocalizeValue("Этаж: {0}")]
        Этаж__0_0,
        [DefaultLocalizeValue("Укажите последовательность стояков для их автоматического именования")]
        УкажитеПоследовательностьСтояковДляИхАвтоматическогоИменования,
        [DefaultLocalizeValue("Ст. {0}")]
        Ст__0_,
        [DefaultLocalizeValue("Высота этажа по умолчанию")]
        ВысотаЭтажаПоУмолчанию,

        [DefaultLocalizeValue("Выводить арматуру в аксонометрии")]
        ВыводитьАрматуруВАксонометрии,
        [DefaultLocalizeValue("В зависимости от значения параметра игнорирует арматуру при построении аксонометрии")]
        ВзависимостиОтЗначенияПараметраИгнорируетАрматуруПриПостроенииАксонометрии,
        [DefaultLocalizeValue("Видимость слоя помещений в 3D модели")]
        ВидимостьСлояПомещенийВ3DМодели,
        /// <summary>
        /// The "%" is plain text here. Composite formatting treats only braces as special, so a
        /// percent sign never needs escaping in these strings.
        /// </summary>
        [DefaultLocalizeValue("Запас труб, %")]
        ЗапасТруб__,
        [DefaultLocalizeValue("Запас труб в спецификации, %")]
        ЗапасТрубВСпецификации__,
        [DefaultLocalizeValue("Условное обозначение трубопровода 2-й трубы")]
        УсловноеОбозначениеТрубопровода2_йТрубы,
        [DefaultLocalizeValue("Конфигурация трубопровода 2-й трубы")]
        КонфигурацияТрубопровода2_йТрубы,
        [DefaultLocalizeValue("Конфигурация трубопровода 1-й трубы")]
        КонфигурацияТрубопровода1_йТрубы,
        [DefaultLocalizeValue("Условное обозначение трубопровода 1-й трубы")]
        УсловноеОбозначениеТрубопровода1_йТрубы,
        [DefaultLocalizeValue("Привязка 2-й трубы к БД")]
        Привязка2_йТрубыКБД,
        [DefaultLocalizeValue("Привязка 1-й трубы к БД")]
        Привязка1_йТрубыКБД,
        [DefaultLocalizeValue("Количество труб")]
        КоличествоТруб,
        [DefaultLocalizeValue("Обозначение стояка")]
        ОбозначениеСтояка,
        [DefaultLocalizeValue("Обозначенеие стояка на планах и схемах")]
        ОбозначенеиеСтоякаНаПланахИСхемах,
        [DefaultLocalizeValue("Обновить 2D/3D вид")]
        Обновить2D_3DВид,

        [DefaultLocalizeValue("Подрезать сверху")]
        ПодрезатьСверху,
        [DefaultLocalizeValue("Подрезать снизу")]
        ПодрезатьСнизу,
        [DefaultLocalizeValue("Расположение двойных труб")]
        РасположениеДвойныхТруб,
        [DefaultLocalizeValue("Условное обозначение трубопровода обеих труб")]
        УсловноеОбозначениеТрубопроводаОбеихТруб,
        [DefaultLocalizeValue("Толщина изоляционного слоя, мм")]
        ТолщинаИзоляционногоСлоя_Мм,
        [DefaultLocalizeValue("Привязка к БД (Изоляция)")]
        ПривязкаКБД_Изоляция_,
        /// <summary>
        /// \" escapes the inner double quotes. The displayed text contains the quoted table name
        /// exactly as written between them.
        /// </summary>
        [DefaultLocalizeValue("Номер записи в таблице \"Изоляционный материал\"  из базы данных проекта.")]
        НомерЗаписиВТаблице_ИзоляционныйМатериал_ИзБазыДанныхПроекта_,
        [DefaultLocalizeValue("Участок магистрали")]
        УчастокМагистрали,
        [DefaultLocalizeValue("Магистраль")]
        Магистраль,
        [DefaultLocalizeValue("Является ли данный участок фрагментом магистрали?")]
        ЯвляетсяЛиДанныйУчастокФрагментомМагистрали_,
        [DefaultLocalizeValue("Имя магистрали")]
        ИмяМагистрали,
        [DefaultLocalizeValue("Уклон трубопровода")]
        УклонТрубопровода,
        /// <summary>
        /// The text differs from УклонТрубопровода above only by its final period. That period maps
        /// to an underscore, which is all that keeps the two identifiers apart.
        /// </summary>
        [DefaultLocalizeValue("Уклон трубопровода.")]
        УклонТрубопровода_,
        /// <summary>
        /// Lower-case variant. The capitalised "Не задана" is a separate member, НеЗадана0, further
        /// down. The 0 only keeps the identifiers unique and is not a placeholder.
        /// </summary>
        [DefaultLocalizeValue("не задана")]
        НеЗадана,
        [DefaultLocalizeValue("Экспортировать данные в трассу")]
        ЭкспортироватьДанныеВТрассу,

        [DefaultLocalizeValue("Поменять местами трубы в 3D")]
        ПоменятьМестамиТрубыВ3D,

        [DefaultLocalizeValue("Вертикальное")]
        Вертикальное,

        [DefaultLocalizeValue("Горизонтальное")]
        Горизонтальное,

        /// <summary>
        /// This text is close to, but not the same string as, the one on
        /// ОбозначенеиеСтоякаНаПланахИСхемах above. They are separate keys, so editing one text
        /// leaves the other unchanged.
        /// </summary>
        [DefaultLocalizeValue("Обозначение стояка на планах и схемах")]
        ОбозначениеСтоякаНаПланахИСхемах,

        [DefaultLocalizeValue("п")]
        П,
        [DefaultLocalizeValue("о")]
        О,
        [DefaultLocalizeValue("Точка подключения (Двухтрубный стояк)")]
        ТочкаПодключения_ДвухтрубныйСтояк_,
        [DefaultLocalizeValue("Укажите участок трассы")]
        УкажитеУчастокТрассы,
        [DefaultLocalizeValue("Имя системы")]
        ИмяСистемы,
        [DefaultLocalizeValue("Название конфигурации")]
        НазваниеКонфигурации,
        [DefaultLocalizeValue("Выноска системы")]
        ВыноскаСистемы,
        [DefaultLocalizeValue("Текст выноски системы")]
        ТекстВыноскиСистемы,
        [DefaultLocalizeValue("Цвет слоя")]
        ЦветСлоя,
        [DefaultLocalizeValue("Раздел в спецификации")]
        РазделВСпецификации,
        [DefaultLocalizeValue("Добавить систему")]
        ДобавитьСистему,
        [DefaultLocalizeValue("Удалить систему")]
        УдалитьСистему,
        [DefaultLocalizeValue("Системы")]
        Системы,
        /// <summary>
        /// The single quotes around {0} are literal characters. With "Т1" the question reads
        /// "...удалить систему 'Т1'?".
        /// </summary>
        [DefaultLocalizeValue("Вы действительно хотите удалить систему '{0}'?")]
        ВыДействительноХотитеУдалитьСистему__0___,
        [DefaultLocalizeValue("Добавить конфигурацию")]
        ДобавитьКонфигурацию,
        [DefaultLocalizeValue("Удалить конфигурацию")]
        УдалитьКонфигурацию,
        [DefaultLocalizeValue("Конфигурации трубопровода")]
        КонфигурацииТрубопровода,
        /// <summary>
        /// The text has no placeholder even though the name ends in 0. If it is formatted with
        /// arguments, string.Format ignores extra ones, so a passed system name would not appear.
        /// </summary>
        [DefaultLocalizeValue("Вы действительно хотите удалить конфигурацию системы?")]
        ВыДействительноХотитеУдалитьКонфигурациюСистему0,
        [DefaultLocalizeValue("Подтверждение")]
        Подтверждение,
        [DefaultLocalizeValue("Системы трубопроводов")]
        СистемыТрубопроводов,
        [DefaultLocalizeValue("Система трубопровода")]
        СистемаТрубопровода,
        [DefaultLocalizeValue("Система не найдена")]
        СистемаНеНайдена,
        [DefaultLocalizeValue("Т1 Подающий трубопровод отопления и вентиляции")]
        Т1ПодающийТрубопроводОтопленияИВентиляции,
        /// <summary>
        /// Underscores inside this text are literal characters. Only braces mark placeholders, so
        /// "Т1_Отопление" is displayed exactly as written.
        /// </summary>
        [DefaultLocalizeValue("Т1_Отопление")]
        Т1_Отопление,
        [DefaultLocalizeValue("Т1")]
        Т1,
        [DefaultLocalizeValue("Т2 Обратный трубопровод отопления и вентиляции")]
        Т2ОбратныйТрубопроводОтопленияИВентиляции,
        [DefaultLocalizeValue("Т2_Отопление")]
        Т2_Отопление,
        [DefaultLocalizeValue("Т2")]
        Т2,
        [DefaultLocalizeValue("Т3")]
        Т3,
        /// <summary>
        /// Each short code such as Т3 is followed by a member whose text adds a "ВК_" prefix to the
        /// same code. They are separate keys with separate strings, so changing one does not change
        /// its pair.
        /// </summary>
        [DefaultLocalizeValue("ВК_Т3")]
        ВК_Т3,
        [DefaultLocalizeValue("Т4")]
        Т4,
        [DefaultLocalizeValue("ВК_Т4")]
        ВК_Т4,
        [DefaultLocalizeValue("В1")]
        В1,
        [DefaultLocalizeValue("ВК_В1")]
        ВК_В1,
        [DefaultLocalizeValue("В2")]
        В2,
        [DefaultLocalizeValue("ВК_В2")]
        ВК_В2,
        [DefaultLocalizeValue("К1")]
        К1,
        [DefaultLocalizeValue("ВК_К1")]
        ВК_К1,
        [DefaultLocalizeValue("К2")]
        К2,
        [DefaultLocalizeValue("ВК_К2")]
        ВК_К2,
        [DefaultLocalizeValue("Т0")]
        Т0,
        [DefaultLocalizeValue("Т5")]
        Т5,
        [DefaultLocalizeValue("Т6")]
        Т6,
        [DefaultLocalizeValue("Т7")]
        Т7,
        [DefaultLocalizeValue("Т8")]
        Т8,
        [DefaultLocalizeValue("Настройки УГО арматуры")]
        НастройкиУГОАрматуры,
        [DefaultLocalizeValue("Перенос/Совмещение стояков между этажами")]
        Перенос_СовмещениеСтояковМеждуЭтажами,
        [DefaultLocalizeValue("Режим")]
        Режим,
        [DefaultLocalizeValue("Совмещать")]
        Совмещать,
        [DefaultLocalizeValue("Переносить")]
        Переносить,
        [DefaultLocalizeValue("Копировать конструктив")]
        КопироватьКонструктив,
        [DefaultLocalizeValue("Настройки трубопровода")]
        НастройкиТрубопровода,
        [DefaultLocalizeValue("Получить параметры из объекта на плане")]
        ПолучитьПараметрыИзОбъектаНаПлане,
        [DefaultLocalizeValue("Необходимо указать в дереве участок трубопровода или верхнюю/нижнюю точку.")]
        НеобходимоУказатьВДеревеУчастокТрубопровода_,
        [DefaultLocalizeValue("Добавление элемента")]
        ДобавлениеЭлемента,
        /// <summary>
        /// Three placeholders. ("Т1", 3000, "ПП 20") gives "Система: Т1; Высота: 3000 мм Труба: ПП
        /// 20". The template puts no separator between "мм" and "Труба".
        /// </summary>
        [DefaultLocalizeValue("Система: {0}; Высота: {1} мм Труба: {2}")]
        Система__0__Высота__1_МмТруба__2_,
        [DefaultLocalizeValue("Не задана")]
        НеЗадана0,
        /// <summary>
        /// ("Т1", 3000, 20) gives "Т1 (H = 3000 мм, D = 20 мм)". H takes index 1 and D index 2.
        /// </summary>
        [DefaultLocalizeValue("{0} (H = {1} мм, D = {2} мм)")]
        _0__H__1_Мм_D__2_Мм_,
        /// <summary>
        /// The \n escapes split the text into lines: the definition, the source paragraph, then one
        /// line per coefficient. The values such as "0,2" are literal text with a comma decimal
        /// separator and are never parsed. The identifier spells them with underscores.
        /// </summary>
        [DefaultLocalizeValue("Коэффициент, учитывающий потери напора в местных сопротивлениях для систем с учетом зарастания труб.\nОпределяется по п. 8.3 СНиП 2.04.01-85\n0,2 — для подающих и циркуляционных распределительных трубопроводов;\n0,5 — для трубопроводов в пределах тепловых пунктов, а также для трубопроводов водоразборных стояков с полотенцесушителями;\n0,1 — для трубопроводов водоразборных стояков без полотенцесушителей и циркуляционных стояков.")]
        Коэффициент_УчитывающийПотериНапораВМестныхСопротивленияхДляСистемСУчетомЗарастанияТруб_ОпределяетсяПоП_8_3СНиП2_04_01_850_2_ДляПодающихИЦиркуляционныхРаспределительныхТрубопроводов_0_5_ДляТрубопроводовВПределахТепловыхПунктов_АТакжеДляТрубопроводовВодоразборныхСтояковСПолотенцесушителями_0_1_ДляТрубопроводовВодоразборныхСтояковБезПолотенцесушителейИЦиркуляционныхСтояков_,
        [DefaultLocalizeValue("Привязка к БД изоляции 2-й трубы")]
        ПривязкаКБДИзоляции2_йТрубы,
        [DefaultLocalizeValue("Толщина изоляции 2-й трубы")]
        ТолщинаИзоляции2_йТрубы,
        [DefaultLocalizeValue("Привязка к БД изоляции 1-й трубы")]
        ПривязкаКБДИзоляции1_йТрубы,
        [DefaultLocalizeValue("Толщина изоляции 1-й трубы")]
        ТолщинаИзоляции1_йТрубы,
        [DefaultLocalizeValue("Высотная отметка")]
        ВысотнаяОтметка,
        [DefaultLocalizeValue("Копировать данные")]
        КопироватьДанные,
        [DefaultLocalizeValue("Копировать параметры труб")]
        КопироватьПараметрыТруб,
        [DefaultLocalizeValue("Копировать данные (Потребителей)")]
        КопироватьДанные__Потребителей_,
        [DefaultLocalizeValue("Копировать данные подводки")]
        КопироватьДанныеПодводки,
        [DefaultLocalizeValue("Укажите стояк для копирования данных")]
        УкажитеСтоякДляКопированияДанных,
        [DefaultLocalizeValue("Укажите объект для копирования данных")]
        УкажитеОбъектДляКопированияДанных,
        [DefaultLocalizeValue("Укажите объект для вставки параметров трубы")]
        УкажитеОбъектДляВставкиПараметровТрубы,
        [DefaultLocalizeValue("Перенос данных доступен между стояками только одной системы")]
        ПереносДанныхДоступенМеждуСтоякамиОднойСистемы,
        [DefaultLocalizeValue("Перенос данных доступен между объектами только одной системы")]
        ПереносДанныхДоступенМеждуОбъектамиТолькоОднойСистемы,
        [DefaultLocalizeValue("Сдвиг труб от осевой линии, мм")]
        СдвигТрубОтОсевойЛинии_Мм,
        [DefaultLocalizeValue("Добавить точку подключения")]
        ДобавитьТочкуПодключения,
        [DefaultLocalizeValue("Удалить точку подключения")]
        УдалитьТочкуПодключения,
        [DefaultLocalizeValue("Выберите точку подключения для удаления")]
        ВыберитеТочкуПодключенияДляУдаления,
        [DefaultLocalizeValue("Расстояние от трубы до стены, мм")]
        РасстояниеОтТрубыДоСтены_Мм,
        [DefaultLocalizeValue("Получить параметры из потребителя")]
        ПолучитьПараметрыИзПотребителя,
        [DefaultLocalizeValue("Получить параметры из арматуры")]
        ПолучитьПараметрыИзАрматуры,
        [DefaultLocalizeValue("Настройки потребителя")]
        НастройкиПотребителя,
        [DefaultLocalizeValue("Настройки арматуры")]
        НастройкиАрматуры,
        [DefaultLocalizeValue("Высота: {0} мм")]
        Высота__0_мм,
        [DefaultLocalizeValue("По оси трассы")]
        ПоОсиТрассы,
        [DefaultLocalizeValue("Без сдвига от оси")]
        БезСдвигаОтОси,
        /// <summary>
        /// The name says ТрубаОсновная but the text is "Труба (первая)". Match by the key when
        /// coding and by the text when looking for what a user sees.
        /// </summary>
        [DefaultLocalizeValue("Труба (первая)")]
        ТрубаОсновная,
        [DefaultLocalizeValue("Труба (вторая)")]
        ТрубаВторая,
        [DefaultLocalizeValue("ВнешнийДиаметр_x_ТолщинаСтенки,")]
        ВнешнийДиаметр_ТолщинаСтенки,
        [DefaultLocalizeValue("Гидравлический расчет")]
        ГидравлическийРасчет,
        [DefaultLocalizeValue("Максимально допустимая скорость движения теплоносителя Vmax, м/c")]
        МаксимальноДопустимаяСкоростьТеплоноситетяVmaxМс,
        [DefaultLocalizeValue("Минимальный диаметр труб Dmin, мм")]
        МинимальныйДиаметрТрубdminМм,
        [DefaultLocalizeValue("Рекомендуемый диаметр труб разводки, мм")]
        РекоменуемыйДиаметрТрубdminМм,
        [DefaultLocalizeValue("Автоматически считать удельную теплопотерю участка")]
        АвтоматическиСчитатьУдельнуюТеплопотерюУчастка,
        [DefaultLocalizeValue("Наличие регулировки")]
        НаличиеРегулировки,
        [DefaultLocalizeValue("Регулировочное сопротивление, кПа")]
        РегулировочноеСопротивление,
        [DefaultLocalizeValue("Рассчитанное регулировочное сопротивление, кПа")]
        РассчитанноеРегулировочноеСопротивление,
        [DefaultLocalizeValue("Примечание регулировки")]
        ПримечаниеРегулировки,
        [DefaultLocalizeValue("Подбирать диаметры трубопроводов и арматуры")]
        ПодбиратьДиаметрыТрубопроводовИАрматуры,
        [DefaultLocalizeValue("Рассчитанный диаметр, мм")]
        РассчитанныйДиаметр,
        [DefaultLocalizeValue("Рассчитанный условный диаметр, мм")]
        РассчитанныйУсловныйДиаметр1,
        [DefaultLocalizeValue("Рассчитанный условный диаметр (min), мм")]
        РассчитанныйУсловныйДиаметр2,
        /// <summary>
        /// This text has no colon, unlike Система__0_ above ("Система: {0}"). The identifiers
        /// differ by a single underscore, so choose by the string in the attribute.
        /// </summary>
        [DefaultLocalizeValue("Система {0}")]
        Система_0_,
        /// <summary>
        /// One argument, followed by a fixed bracketed suffix. "Т1" gives "Т1 [Не задано]".
        /// </summary>
        [DefaultLocalizeValue("{0} [Не задано]")]
        _0__НеЗадано_,
        /// <summary>
        /// Two arguments. ("Т1", 20) gives "Т1 Ду20"; no space is inserted between "Ду" and the
        /// number.
        /// </summary>
        [DefaultLocalizeValue("{0} Ду{1}")]
        _0_Ду_1_,
        /// <summary>
        /// Three arguments. ("Т1", 20, 15) gives "Т1 Ду20 Ду15".
        /// </summary>
        [DefaultLocalizeValue("{0} Ду{1} Ду{2}")]
        _0_Ду_1_Ду_2_,
        [DefaultLocalizeValue("м.")]
        М_,
        [DefaultLocalizeValue("Результаты расчета")]
        РезультатыРасчета,
        /// <summary>
        /// {0} and {1} sit either side of a literal "x" inside the parentheses, and {2} follows.
        /// (20, 2.8, "ПП") gives "(Ду20x2.8) ПП". If numbers are formatted under the current
        /// culture, 2.8 may appear as "2,8".
        /// </summary>
        [DefaultLocalizeValue("(Ду{0}x{1}) {2}")]
        _Ду_0__1_,
        /// <summary>
        /// Two arguments. ("Минвата", 9) gives "Минвата, 9 мм.", and the trailing period is part of
        /// the template.
        /// </summary>
        [DefaultLocalizeValue("{0}, {1} мм.")]
        _изоляцияБд_мм,

        [DefaultLocalizeValue("Редактировать конфигурацию")]
        РедактироватьКонфигурацию,
        [DefaultLocalizeValue("Труба по умолчанию")]
        ТрубаПоУмолчанию,
        [DefaultLocalizeValue("Информация по вводу")]
        ИнформацияПоВводу,
        [DefaultLocalizeValue("Пересчитать")]
        Пересчитать,
        [DefaultLocalizeValue("Показать сеть")]
        ПоказатьСеть,
        [DefaultLocalizeValue("Модель здания")]
        МодельЗдания,
        [DefaultLocalizeValue("Проверки корректности модели здания")]
        ПроверкиКорректностиМоделиЗдания,
        [DefaultLocalizeValue("Наличие маркеров совмещения")]
        НаличиеМаркеровСовмещения,
        [DefaultLocalizeValue("Проверка, что у этажей заданы маркеры совмещения")]
        Проверка_ЧтоУЭтажейЗаданыМаркерыСовмещения,
        /// <summary>
        /// {0} takes the building and {1} the floor. ("Корпус 1", 3) gives "...здание - Корпус 1,
        /// этаж - 3".
        /// </summary>
        [DefaultLocalizeValue("Не задан маркер совмещения: здание - {0}, этаж - {1}")]
        НеЗаданМаркерСовмещения_Здание__0__Этаж__1_,
        [DefaultLocalizeValue("Максимально допустимая разница потерь давления, %")]
        МаксимальноДопустимаяРазницаПотерьДавления,
        [DefaultLocalizeValue("Максимально допустимая разница потерь давления между главным и малым циркуляционными кольцами")]
        МаксимальноДопустимаяРазницаПотерьДавленияМеждуГлавнымИМалымЦиркуляционнымиКольцами,
        [DefaultLocalizeValue("Установка КМС для арматуры в БД")]
        УстановкаКМСДляАрматурыВБД,
        [DefaultLocalizeValue("Проверка соответствия Ду изоляции трубопровода")]
        ПроверкаСоответствияДуИзоляцииТрубопровода,
        [DefaultLocalizeValue("Проверка соответствия Ду изоляции для установленного на план трубопровода")]
        ПроверкаСоответствияДуИзоляцииДляУстановленногоНаПланТрубопровода,
        /// <summary>
        /// The single quotes are literal. (20, 25) gives "Внутренний диаметр изоляции '20 мм' не
        /// соответствует внешнему диаметру трубопровода '25 мм'".
        /// </summary>
        [DefaultLocalizeValue("Внутренний диаметр изоляции '{0} мм' не соответствует внешнему диаметру трубопровода '{1} мм'")]
        ВнутреннийДиаметрИзоляции__0_ммНеСоответствуетВнешнемуДиаметруТрубопроводу__1_мм,
        [DefaultLocalizeValue("Проверка задания КМС в базе данных для установленной на план арматуры")]
        ПроверкаЗаданияКМСВБазеДанныхДляУстановленнойНаПланАрматуры,
        /// <summary>
        /// This message and the two below each take a single argument, placed inside single quotes
        /// at the end. "Кран" yields "...для 'Кран'".
        /// </summary>
        [DefaultLocalizeValue("Не задан коэффициент местного сопротивления для '{0}'")]
        НеЗаданКоэффициентМестногоСопротивленияДля__0__,
        [DefaultLocalizeValue("Не задано значение Kvs для '{0}'")]
        НеЗаданоЗначениеKvsДля__0__,
        [DefaultLocalizeValue("Не задано значение Kv для '{0}'")]
        НеЗаданоЗначениеKvДля__0__,
        [DefaultLocalizeValue("Характеристика пропускной способности клапана, Kv")]
        ХарактеристикаПропускнойСпособностиКлапана_Kv,
        [DefaultLocalizeValue("Рассчитанная характеристика пропускной способности клапана, Kv")]
        РассчитаннаяХарактеристикаПропускнойСпособностиКлапана_Kv,

        [DefaultLocalizeValue("Водонагреватель")]
        Водонагреватель,
        [DefaultLocalizeValue("Тепловая станция")]
        ТепловаяСтанция,
        [DefaultLocalizeValue("Котлы")]
        Котлы,
        [DefaultLocalizeValue("Тип прибора")]
        ТипПрибора,
        [DefaultLocalizeValue("Счетчик воды (вертикальный)")]
        СчетчикВоды_Вертикальный_,
        [DefaultLocalizeValue("Счетчик воды для настройки 3D (вертикальный)")]
        СчетчикВодыДляНастройки3D_Вертикальный_,
        /// <summary>
        /// The leading single quotes are literal text, not a placeholder or escape. The string is
        /// shown with them as written.
        /// </summary>
        [DefaultLocalizeValue("'Да' если водомерный узел имеет обводную линию на случай пожара.")]
        _Да_ЕслиВодомерныйУзелИмеетОбводнуюЛиниюНаСлучайПожара_,
        [DefaultLocalizeValue("Обводная линия")]
        ОбводнаяЛиния,
        [DefaultLocalizeValue("Максимально допустимая потеря напора при пожаротушении, м")]
        МаксимальноДопустимаяПотеряНапораПриПожаротушении_М,
        [DefaultLocalizeValue("Максимально допустимая потеря напора, м")]
        МаксимальноДопустимаяПотеряНапора_М,
        [DefaultLocalizeValue("Вертикальная ревизия")]
        ВертикальнаяРевизия,
        [DefaultLocalizeValue("Расчетный напор, м")]
        РасчетныйНапор_М,
        [DefaultLocalizeValue("Гарантированный напор, м")]
        ГарантированныйНапор_М,
        [DefaultLocalizeValue("Требуемый дополнительный напор, м")]
        ТребуемыйДополнительныйНапор_М,
        [DefaultLocalizeValue("Номинальный напор насоса, м")]
        НасосныйНапор_М,
        /// <summary>
        /// "³" and "/" cannot appear in an identifier, so the name has only Расход_М_ч. The
        /// attribute string keeps the superscript character and depends on the file being saved in
        /// an encoding that preserves it.
        /// </summary>
        [DefaultLocalizeValue("Расход, м³/ч")]
        Расход_М_ч,
        [DefaultLocalizeValue("Номинальный расход насоса, м³/ч")]
        РасходНасоса_М_ч,
        [DefaultLocalizeValue("Коэффициет запаса доп. напора, %")]
        Коэффициет_запаса_напора_насоса,
        [DefaultLocalizeValue("Спецоборудование")]
        Спецоборудование,
        [DefaultLocalizeValue("Хозяйственно-питьевой водопровод")]
        ТрубопроводХолодногоВодоснабжения,
        [DefaultLocalizeValue("Противопожарный водопровод")]
        ТрубопроводПротивопожарный,
        [DefaultLocalizeValue("Трубопровод горячего водоснабжения")]
        ТрубопроводГорячегоВодоснабжения,
        [DefaultLocalizeValue("Трубопровод горячего водоснабжения циркуляционный")]
        ТрубопроводГорячегоВодоснабженияЦиркуляционный,
        [DefaultLocalizeValue("Канализация бытовая")]
        КанализацияБытовая,
        [DefaultLocalizeValue("Канализация дождевая")]
        КанализацияДождевая,
        [DefaultLocalizeValue("Теплопровод")]
        Теплопровод,
        [DefaultLocalizeValue("Обратный трубопровод")]
        ОбратныйТрубопровод,
        [DefaultLocalizeValue("Подающий теплопровод горячей воды для технологических процессов")]
        ПодающийТеплопроводГорячейВодыДляТехнологическихПроцессов,
        [DefaultLocalizeValue("Обратный теплопровод горячей воды для технологических процессов")]
        ОбратныйТеплопроводГорячейВодыДляТехнологическихПроцессов,
        [DefaultLocalizeValue("Трубопровод пара (парапровод)")]
        ТрубопроводПарапровод,
        [DefaultLocalizeValue("Трубопровод конденсата (конденсатопровод)")]
        ТрубопроводКонденсата,
        /// <summary>
        /// The identifier is English while the text is Russian. Code refers to the key and users
        /// see the text, so the two need not be in the same language.
        /// </summary>
        [DefaultLocalizeValue("УГО вертикального перепада трубопровода не содержит точки подключения")]
        NoCpPointPosition,
        [DefaultLocalizeValue("Ошибка подключения")]
        ConnectionError,
        [DefaultLocalizeValue("Корректность построения сети")]
        КорректностьПостроенияСети,
        [DefaultLocalizeValue("Проверки корректности построения сети на плане")]
        ПроверкиКорректностиПостроенияСетиНаПлане,
        [DefaultLocalizeValue("Проверка высот трасс")]
        ПроверкаВысотТрасс,
        [DefaultLocalizeValue("Проверка наличия вертикального участка в точке соединения трасс на разной высоте, а также попадания трассы в диапазон высот стояка")]
        ПроверкаНаличияВертикальногоУчасткаВТочкеСоединенияТрассНаРазнойВысотеАТакжеПопаданияТрассыВДиапазонВысотСтояка,
        [DefaultLocalizeValue("Трассы не соединены вертикальным участком/стояком")]
        ТрассыНеСоединеныВертикальнымУчастком_Стояком,
        [DefaultLocalizeValue("Высота трассы не попадает в диапазон высоты стояка")]
        ВысотаТрассыНеПопадаетВДиапазонВысотыСтояка,
        [DefaultLocalizeValue("Связанность объектов сети")]
        СвязанностьОбъектовСети,
        [DefaultLocalizeValue("Проверка что все объекты сети подключены к вводам/стоякам/подсетям")]
        ПроверкаЧтоВсеОбъектыСетиПодключеныКВводам_стоякам_подсетям,
        [DefaultLocalizeValue("Привязка к БД подводящих участков труб")]
        ПривязкаКБДПодводящихУчастковТруб,
        [DefaultLocalizeValue("Скорость воды, м/с")]
        СкоростьВоды_М_с,
        [DefaultLocalizeValue("Расход, л/c")]
        Расход_Л_с,
        [DefaultLocalizeValue("Напор, м")]
        Напор_м,
        [DefaultLocalizeValue("Потеря напора, м")]
        ПотеряНапора_М,
        /// <summary>
        /// Four placeholders, indices 0 to 3, although the digits in the member name run from 1 to
        /// 4 and do not match them. (1.2, 25, 0.4, 0.9) gives "Q = 1.2 л/c; P = 25 м; ΔP = 0.4 м; v
        /// = 0.9 м/c". The decimal separator depends on the culture used to format the numbers.
        /// </summary>
        [DefaultLocalizeValue("Q = {0} л/c; P = {1} м; ΔP = {2} м; v = {3} м/c")]
        Расход_1_Напор_2_Потеря_3_Скорость_4,
        [DefaultLocalizeValue("Связанность по высоте")]
        СвязанностьПоВысоте,
        [DefaultLocalizeValue("Проверка высот на отсутствие разрывов и наложений")]
        ПроверкаОтсутствияРазрывовИНаложений,
        [DefaultLocalizeValue("Автоподбор диаметра")]
        АвтоподборДиаметраУГО,
        [DefaultLocalizeValue("Диаметр/мин. диаметр, мм")]
        РазмерМинРазмерУГО,

        [DefaultLocalizeValue("Мастер соединений")]
        МастерСоединений,
        [DefaultLocalizeValue("Соединение")]
        Соединение,
        [DefaultLocalizeValue("Соединения")]
        Соединения,
        [DefaultLocalizeValue("Конфигурация соединений")]
        КонфигурацияСоединений,
        [DefaultLocalizeValue("Первая ветка")]
        ПерваяВетка,
        [DefaultLocalizeValue("Вторая ветка")]
        ВтораяВетка,
        [DefaultLocalizeValue("Количество элементов")]
        КоличествоЭлементов,
        /// <summary>
        /// {0} is the object count. 12 gives "Данные установлены для 12 объектов в проекте". The
        /// template always uses the same plural word, whatever the number.
        /// </summary>
        [DefaultLocalizeValue("Данные установлены для {0} объектов в проекте")]
        ДанныеУстановленыДля_0_ОбъектовВПроекте,
        [DefaultLocalizeValue("Произведена автоориентация для {0} объектов в проекте")]
        ПроизведенаАвтоориентацияДля_0_ОбъектовВПроекте,
        [DefaultLocalizeValue("Привязка элементов")]
        ПривязкаЭлементов,
        [DefaultLocalizeValue("Автоориентация")]
        Автоориентация,
        [DefaultLocalizeValue("Категория")]
        Категория,
        [DefaultLocalizeValue("Сбросить привязку")]
        СброситьПривязку,
        /// <summary>
        /// Two sentences with no placeholders. The question is followed by the statement of what
        /// will be reset, all in one string.
        /// </summary>
        [DefaultLocalizeValue("Вы уверены что хотите продолжить? Все текущие привязки соединительных элементов будут сброшены.")]
        ВыУвереныЧтоХотитеПродолжить_ВсеТекущиеПривязкиСоединительныхЭлементовБудутСброшены_,

        [DefaultLocalizeValue("Минимальная ширина УГО отопительных приборов на плане, мм")]
        МинимальнаяШиринаУгоОтопительныхПриборовНаПлане,
        [DefaultLocalizeValue("Отопительные приборы")]
        ОтопительныеПриборы,
        /// <summary>
        /// The limit of 20 appears here only as wording. This enum carries the text and checks no
        /// value against it.
        /// </summary>
        [DefaultLocalizeValue("Минимальная ширина УГО отопительных приборов на плане, мм. Результирующее значение ширины УГО зависит от глубины радиатор и не может быть менее 20.")]
        МинимальнаяШиринаУгоОтопительныхПриборовНаПлане_Описание,

        [DefaultLocalizeValue("Высота установки радиатора, мм")]
        ВысотаУстановкиРадиатора_Мм,
        [DefaultLocalizeValue("Длина отвода штуцеров радиатора, мм")]
        ДлинаОтводаШтуцеровРадиатора_Мм,
        [DefaultLocalizeValue("Отображение сдвоенных штуцеров радиатора на схеме")]
        ОтображениеСдвоенныхШтуцеровРадиатораНаСхеме,
        [DefaultLocalizeValue("Высота установки конвектора, мм")]
        ВысотаУстановкиКонвектора_Мм,
        [DefaultLocalizeValue("Длина отвода штуцеров конвектора, мм")]
        ДлинаОтводаШтуцеровКонвектора_Мм,
        [DefaultLocalizeValue("Отображение сдвоенных штуцеров конвекторов на схеме")]
        ОтображениеСдвоенныхШтуцеровКонвекторовНаСхеме,
        [DefaultLocalizeValue("Высота установки коллектора, мм")]
        ВысотаУстановкиКоллектора_Ммм,

        [DefaultLocalizeValue("Однотрубная система")]
        ОднотрубнаяСистема,
        [DefaultLocalizeValue("Двухтрубная система")]
        ДвухтрубнаяСистема,
        [DefaultLocalizeValue("Расцвечивать по диаметрам трубопроводов")]
        РасцвечиватьПоДиаметрамТрубопроводов,
        [DefaultLocalizeValue("Цвет трубы")]
        ЦветТрубы,
        [DefaultLocalizeValue("Обновить конфигурации")]
        ОбновитьКонфигурации,

        [DefaultLocalizeValue("Труба")]
        Труба,

        /// <summary>
        /// One argument placed before the word. "Т1" gives "Т1 Труба".
        /// </summary>
        [DefaultLocalizeValue("{0} Труба")]
        _0_Труба,
        /// <summary>
        /// From here several default texts are English phrases. They are stored and used as plain
        /// strings just like the Russian ones, and nothing in this enum translates them.
        /// </summary>
        [DefaultLocalizeValue("Auto allocation")]
        AutoAllocation,
        [DefaultLocalizeValue("Auto allocation all pipeline vertical sounding description")]
        AutoAllocationAllPipelineVerticalSoundingDescription,
        [DefaultLocalizeValue("Balancing clamp is balancing ring property label")]
        BalancingClamp_IsBalancingRingPropertyLabel,
        [DefaultLocalizeValue("Building designations heating device UGO full name")]
        Building_Designations_HeatingDevice_UGO_Full_Name,
        [DefaultLocalizeValue("Calculated kv")]
        CalculatedKv,
        [DefaultLocalizeValue("Context menu building model heating device")]
        ContextMenu_BuildingModel_HeatingDevice,
        [DefaultLocalizeValue("Ht pipe integrity check")]
        HtPipeIntegrityCheck,
        [DefaultLocalizeValue("Ht trunks integrity check")]
        HtTrunksIntegrityCheck,
        [DefaultLocalizeValue("Kv расч")]
        KvРасч,
        [DefaultLocalizeValue("Kvфакт")]
        Kvфакт,
        [DefaultLocalizeValue("Real kv")]
        RealKv,
        [DefaultLocalizeValue("Real pressure loss")]
        RealPressureLoss,
        [DefaultLocalizeValue("Three way tap scheme ugo name")]
        ThreeWayTapSchemeUgoName,
        /// <summary>
        /// An identifier cannot start with a digit or contain a space. So each key in this group
        /// starts with an underscore and drops the spaces of its text, while the attribute keeps
        /// the string exactly as written.
        /// </summary>
        [DefaultLocalizeValue("000019")]
        _000019,
        [DefaultLocalizeValue("000027 л")]
        _000027л,
        [DefaultLocalizeValue("000039")]
        _000039,
        [DefaultLocalizeValue("00003 A")]
        _00003A,
        [DefaultLocalizeValue("0000 DB")]
        _0000DB,
        [DefaultLocalizeValue("0000 DC")]
        _0000DC,
        [DefaultLocalizeValue("0000 DE")]
        _0000DE,
        [DefaultLocalizeValue("0000 FF")]
        _0000FF,
        [DefaultLocalizeValue("Автоматический выбор")]
        АвтоматическийВыбор,
        [DefaultLocalizeValue("Автоматический подбор")]
        АвтоматическийПодбор,
        [DefaultLocalizeValue("Балансировочный клапан")]
        БалансировочныйКлапан,
        [DefaultLocalizeValue("Изменить трассы отображенияна схеме")]
        ИзменитьТрассыОтображениянаСхеме,
        [DefaultLocalizeValue("КМС")]
        КМС,
        [DefaultLocalizeValue("Комментарии")]
        Комментарии,
        [DefaultLocalizeValue("Котел")]
        Котел,
        [DefaultLocalizeValue("Коэффициенты местных сопротивлений")]
        КоэффициентыМестныхСопротивлений,
        [DefaultLocalizeValue("Не задан коэффициент сопротивления")]
        НеЗаданКоэффициентСопротивления,
        [DefaultLocalizeValue("Не задан максимальный коэффициент регулирования расхода для '{0}'")]
        НеЗаданМаксимальныйКоэффициентРегулированияРасхода__0__,
        [DefaultLocalizeValue("Не задан расход при указанном перепаде давления для '{0}'")]
        НеЗаданРасходПриУказанномПерепадеДавления__0__,
        [DefaultLocalizeValue("Несколько измерений диаметра образует несколько измерений модели")]
        НесколькоИзмеренийДиаметраОбразуетНесколькоИзмеренийМодели,
        [DefaultLocalizeValue("ОС обратка")]
        ОС_Обратка,
        [DefaultLocalizeValue("ОС подача")]
        ОС_Подача,
        [DefaultLocalizeValue("Обратный")]
        Обратный,
        [DefaultLocalizeValue("Отопление обратка")]
        ОтоплениеОбратка,
        [DefaultLocalizeValue("Отопление подача")]
        ОтоплениеПодача,
        [DefaultLocalizeValue("Подающий")]
        Подающий,
        [DefaultLocalizeValue("Подбирать диаметры подключений")]
        ПодбиратьДиаметрыПодключений,
        [DefaultLocalizeValue("Подбирать диаметры труб на этом участке при расчете сети отопления")]
        ПодбиратьДиаметрыТрубНаЭтомУчасткеПриРасчетеСетиОтопления,
        [DefaultLocalizeValue("Потери давления на регуляторе")]
        ПотериДавленияНаРегуляторе,
        [DefaultLocalizeValue("Проверка коэффициентов местных сопротивлений")]
        ПроверкаКоэффициентовМестныхСопротивлений,
        [DefaultLocalizeValue("Р рег расчетное")]
        РРегРасчетное,
        [DefaultLocalizeValue("Р рег реальное")]
        РРегРеальное,
        [DefaultLocalizeValue("Расчетный диаметр прохода мм")]
        РасчетныйДиаметрПроходаМм,
        [DefaultLocalizeValue("Регистр без КМС")]
        РегистрБезКМС,
        [DefaultLocalizeValue("Сalculated diameter")]
        СalculatedDiameter,
        [DefaultLocalizeValue("Сalculated pressure loss")]
        СalculatedPressureLoss,
        [DefaultLocalizeValue("Свойства")]
        Свойства,
        [DefaultLocalizeValue("Система")]
        Система,
        [DefaultLocalizeValue("Стояк")]
        Стояк,
        /// <summary>
        /// Two placeholders separated by a space. ("А", "12") gives "Тип трубопроводной арматуры
        /// шифр А 12".
        /// </summary>
        [DefaultLocalizeValue("Тип трубопроводной арматуры шифр {0} {1}")]
        ТипТрубопроводнойАрматурыШифр,
        [DefaultLocalizeValue("Трубопроводная арматура {0}")]
        ТрубопроводнаяАрматура,
        [DefaultLocalizeValue("Трубопроводы отопления")]
        ТрубопроводыОтопления,
        [DefaultLocalizeValue("УГО крана")]
        УГО_крана,
        [DefaultLocalizeValue("Целостность магистралей отопления")]
        Целостность_магистралей_отопления,
        [DefaultLocalizeValue("Целостность сети отопления")]
        Целостность_сети_отопления,
        /// <summary>
        /// C# identifiers are case-sensitive, so this lower-case key does not collide with
        /// upper-case М members such as М_. The text stored for it is the upper-case letter.
        /// </summary>
        [DefaultLocalizeValue("М")]
        м,
        /// <summary>
        /// Last member. C# allows the trailing comma, so a new key can be added below without
        /// editing this line. Adding at the end is the only change that leaves every existing
        /// member's numeric value as it is.
        /// </summary>
        [DefaultLocalizeValue("Подающий теплопровод")]
        ПодающийТеплопровод,
    }
}
