/*
 * Defines a public enum whose members are localization keys for CAD-side interface texts. Each
 * member gets its default string from a DefaultLocalizeValue attribute, and the LocalizationEnum
 * attribute on the type names the dictionary the keys belong to. Both attribute types come from
 * the Prisarix.Platform.Localization namespace imported here. No member has an explicit number, so
 * each value is the member's position: the first is 0 and the last is 429. Several defaults
 * contain composite-format items such as {0} and {1}, so code that formats them must supply one
 * argument per index used.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Localization;

/// <summary>
/// Registers the enum under the literal dictionary name "CadToolwareLocalizationDictionary", which
/// is typed separately from the enum's own name. Renaming the type does not change this string, so
/// both must be edited together to keep them matching. Because values are implicit, inserting a
/// member anywhere above the end shifts every later value up by one.
/// </summary>
[LocalizationEnum("CadToolwareLocalizationDictionary")]
public enum CadToolwareLocalizationDictionary
{
    /// <summary>
    /// Value 0, and one of several two-argument texts: {0} and {1} are composite-format items.
    /// Formatting it with string.Format and only one argument throws FormatException, while a third
    /// argument is ignored. The trailing underscore in the name carries no index, so the argument
    /// count has to be read from the text.
    /// </summary>
    [DefaultLocalizeValue("Соответствие файлов doi версий {0} и {1}")]
    СоответствиеФайловВерсийУГО_,
    [DefaultLocalizeValue("Фильтровать УГО по параметрам устройства в БД")]
    ФильтроватьУГОПоПараметрамУстройстваВБД,
    [DefaultLocalizeValue("Действия")]
    Действия,
    [DefaultLocalizeValue("План")]
    План,
    /// <summary>
    /// The room, route and equipment labels put a qualifier in parentheses. The names turn each
    /// parenthesis into an underscore because C# identifiers allow only letters, digits and
    /// underscores, though Cyrillic letters count as letters.
    /// </summary>
    [DefaultLocalizeValue("Комната (Модель здания)")]
    Комната_МодельЗдания_,
    [DefaultLocalizeValue("Трасса (Модель здания)")]
    Трасса_МодельЗдания_,
    [DefaultLocalizeValue("Оборудование (Модель здания)")]
    Оборудование_МодельЗдания_,
    [DefaultLocalizeValue("Фитинг (Модель)")]
    Фитинг_модель_,
    [DefaultLocalizeValue("Точка соединения")]
    ТочкаСоединения,
    [DefaultLocalizeValue("Маркер совмещения")]
    МаркерСовмещения,
    [DefaultLocalizeValue("Обозначение маркера")]
    ОбозначениеМаркера,
    /// <summary>
    /// The unit suffix ", мм" becomes _Мм in the name. The comma and space have no identifier form,
    /// so the text cannot be rebuilt from the member name alone.
    /// </summary>
    [DefaultLocalizeValue("Нулевая отметка, мм")]
    НулеваяОтметка_Мм,
    [DefaultLocalizeValue("Связанный контур")]
    СвязанныйКонтур,
    [DefaultLocalizeValue("В случае отсутствия явной привязки принадлежность маркера будет определяться геометрически")]
    ВСлучаеОтсутствияЯвнойПривязкиПринадлежностьМаркераБудетОпределятьсяГеометрически,
    /// <summary>
    /// Value 14. Composite formatting matches arguments by index, not by meaning: the first
    /// argument lands after Этаж and the second after Здание, so swapping them at a call site swaps
    /// them in the output.
    /// </summary>
    [DefaultLocalizeValue("Этаж {0} / Здание {1}")]
    Этаж_0__Здание_1_,
    [DefaultLocalizeValue("Маркер совмещения не связан с контуром")]
    МаркерСовмещенияНеСвязанСКонтуром,
    /// <summary>
    /// The degree sign follows the format item directly, so an argument of 90 yields "Угол поворота
    /// вокруг Z: 90°".
    /// </summary>
    [DefaultLocalizeValue("Угол поворота вокруг Z: {0}°")]
    УголПоворотаВокругZ__0_,
    [DefaultLocalizeValue("Угол поворота УГО, °")]
    УголПоворотаУГО_Градусы,
    [DefaultLocalizeValue("Основной маркер")]
    ОсновнойМаркер,
    /// <summary>
    /// Plural counterpart of НаЭтаже_0__1_ further down. Both take two arguments with the same
    /// layout, so they differ only in the leading phrase.
    /// </summary>
    [DefaultLocalizeValue("На этажах {0} {1}")]
    НаЭтажах_0__1_,
    [DefaultLocalizeValue("не задан маркер совмещения")]
    НеЗаданМаркерСовмещения_,
    [DefaultLocalizeValue("Ошибка построения модели")]
    ОшибкаПостроенияМодели,
    /// <summary>
    /// The slash in "чтение/запись" has no identifier form and becomes an underscore in the name,
    /// as parentheses and commas do elsewhere in the list.
    /// </summary>
    [DefaultLocalizeValue("Свойство недоступно на чтение/запись")]
    СвойствоНедоступноНаЧтение_запись,
    [DefaultLocalizeValue("Имя канала [Выноска]")]
    ИмяКанала_Выноска_,
    [DefaultLocalizeValue("Система канала [Выноска]")]
    СистемаКанала_Выноска_,
    /// <summary>
    /// Value 25. The name is English while the default text is Russian, so searching by name and by
    /// text finds it under different spellings.
    /// </summary>
    [DefaultLocalizeValue("Высота канала, мм")]
    HeightOfCanalInMm,
    [DefaultLocalizeValue("Список основных УГО равен null")]
    СписокОсновныхУГОРавенNull,
    /// <summary>
    /// {0} sits between the dash and the rest of the sentence, so the argument A gives "УГО - A не
    /// найдено".
    /// </summary>
    [DefaultLocalizeValue("УГО - {0} не найдено")]
    УГО__0_НеНайдено,
    [DefaultLocalizeValue("Проверено {0} типов")]
    Проверено_0_Типов,
    /// <summary>
    /// The name begins with an underscore because an identifier cannot start with a brace or a
    /// digit. The text begins with the format item, so the argument comes first in the output.
    /// </summary>
    [DefaultLocalizeValue("{0}: Не совпадают версии в типе и в атрибуте")]
    _0__НеСовпадаютВерсииВТипеИВАтрибуте,
    [DefaultLocalizeValue("{0}: Версия выше версии в базовом классе")]
    _0__ВерсияВышеВерсииВБазовомКлассе,
    /// <summary>
    /// Value 31. The numbers 1. to 4. in this text and the next three belong to the default strings
    /// themselves. Reordering these members changes their numeric values but not the numbering
    /// shown in the texts.
    /// </summary>
    [DefaultLocalizeValue("1. Имя слоя")]
    _1_ИмяСлоя,
    [DefaultLocalizeValue("2. Цвет")]
    _2_Цвет,
    [DefaultLocalizeValue("3. Выводить на печать")]
    _3_ВыводитьНаПечать,
    [DefaultLocalizeValue("4. Толщина линий")]
    _4_ТолщинаЛиний,
    /// <summary>
    /// Value 35, paired with value 36 just below. The two keys differ only by a trailing colon in
    /// the text and a trailing underscore in the name, yet they are separate values.
    /// </summary>
    [DefaultLocalizeValue("Выберите объект:")]
    ВыберитеОбъект_,
    [DefaultLocalizeValue("Выберите объект")]
    ВыберитеОбъект,
    [DefaultLocalizeValue("Выбрать объект на плане")]
    ВыбратьОбъектНаПлане,
    /// <summary>
    /// Value 38. Each \" in the literal puts a double quote into the text. The default therefore
    /// reads: a colon, a space, a double quote, another space, the argument, a closing double quote
    /// and a trailing space.
    /// </summary>
    [DefaultLocalizeValue("Активна команда на другом плане: \" {0}\" ")]
    АктивнаКомандаНаДругомПлане___0__,
    [DefaultLocalizeValue("Поворот")]
    Поворот,
    [DefaultLocalizeValue("Для продолжения нажмите <Enter>")]
    ДляПродолженияНажмите_Enter_,
    [DefaultLocalizeValue("Добавить в выбор")]
    ДобавитьВВыбор,
    [DefaultLocalizeValue("Проверка завершена. Ошибки не найдены.")]
    ПроверкаЗавершена_ОшибкиНеНайдены_,
    /// <summary>
    /// Takes one count argument. The default text has a single fixed word form, so 3 gives
    /// "Проверка завершена. Обнаружено и исправлено 3 ошибок." and the noun does not change with
    /// the number.
    /// </summary>
    [DefaultLocalizeValue("Проверка завершена. Обнаружено и исправлено {0} ошибок.")]
    ПроверкаЗавершена_ОбнаруженоИИсправлено_0_Ошибок_,
    [DefaultLocalizeValue("Энейблер")]
    Энейблер,
    [DefaultLocalizeValue("Вертикальные участки трасс")]
    ВертикальныеУчасткиТрасс,
    [DefaultLocalizeValue("Канал (Короб/Лотки/Труба) [Выноска]")]
    Канал_Короб_Лотки_Труба__Выноска_,
    /// <summary>
    /// The eight height labels that start here keep metre and millimetre variants of one quantity
    /// as separate keys, so choosing the unit means choosing the member. None of them has a format
    /// item, so formatting cannot insert a number into these texts.
    /// </summary>
    [DefaultLocalizeValue("Высота от пола нижней точки, м [Выноска]")]
    ВысотаОтПолаНижнейТочки_М_Выноска_,
    [DefaultLocalizeValue("Высота от пола нижней точки, мм [Выноска]")]
    ВысотаОтПолаНижнейТочки_Мм_Выноска_,
    [DefaultLocalizeValue("Высотная отметка нижней точки [Выноска]")]
    ВысотнаяОтметкаНижнейТочки_Выноска_,
    [DefaultLocalizeValue("Высота нижней точки, мм [Выноска]")]
    ВысотаНижнейТочки_Мм_Выноска_,
    [DefaultLocalizeValue("Высота от пола верхней точки, м [Выноска]")]
    ВысотаОтПолаВерхнейТочки_М_Выноска_,
    [DefaultLocalizeValue("Высота от пола верхней точки, мм [Выноска]")]
    ВысотаОтПолаВерхнейТочки_Мм_Выноска_,
    [DefaultLocalizeValue("Высотная отметка верхней точки [Выноска]")]
    ВысотнаяОтметкаВерхнейТочки_Выноска_,
    [DefaultLocalizeValue("Высота верхней точки, мм [Выноска]")]
    ВысотаВерхнейТочки_Мм_Выноска_,
    [DefaultLocalizeValue("Сквозной переход")]
    СквознойПереход,
    [DefaultLocalizeValue("Обозначение. Маркировка. [Выноска]")]
    Обозначение_Маркировка__Выноска_,
    [DefaultLocalizeValue("Наименование. [Выноска]")]
    Наименование__Выноска_,
    [DefaultLocalizeValue("Высота установки, м [Выноска]")]
    ВысотаУстановки_М_Выноска_,
    [DefaultLocalizeValue("Высота установки, мм [Выноска]")]
    ВысотаУстановки_Мм_Выноска_,
    [DefaultLocalizeValue("Высотная отметка, м [Выноска]")]
    ВысотнаяОтметка_М_Выноска_,
    [DefaultLocalizeValue("Объект разрушен: {0}")]
    ОбъектРазрушен__0_,
    /// <summary>
    /// Value 62. The text holds {0}, but unlike ОбъектРазрушен__0_ just above, the name carries no
    /// placeholder marker. Whether a key needs arguments must be read from the attribute, not the
    /// name.
    /// </summary>
    [DefaultLocalizeValue("Нет данных УГО для объекта: {0}")]
    НетДанныхУго,
    [DefaultLocalizeValue("Укажите объект сети")]
    УкажитеОбъектСети,
    [DefaultLocalizeValue("Узлы:")]
    Узлы_,
    [DefaultLocalizeValue("шт")]
    Шт,
    [DefaultLocalizeValue("Удалить элемент {0}?")]
    УдалитьЭлемент_0__,
    /// <summary>
    /// Текст (value 67) is a separate key from Text further down, whose default is English. The two
    /// cannot be swapped without changing the language of the output.
    /// </summary>
    [DefaultLocalizeValue("Текст")]
    Текст,
    [DefaultLocalizeValue("Слой контура")]
    СлойКонтура,
    [DefaultLocalizeValue("Параметры контура")]
    ПараметрыКонтура,
    [DefaultLocalizeValue("Отображать прямоугольные области")]
    ОтображатьПрямоугольныеОбласти,
    [DefaultLocalizeValue("Печатать контур")]
    ПечататьКонтур,
    [DefaultLocalizeValue("Отображать круговую выноску")]
    ОтображатьКруговуюВыноску,
    [DefaultLocalizeValue("Параметры круговой выноски")]
    ПараметрыКруговойВыноски,
    [DefaultLocalizeValue("Высота текста, мм")]
    ВысотаТекста_Мм,
    [DefaultLocalizeValue("Диаметр окружности, мм")]
    ДиаметрОкружности_Мм,
    [DefaultLocalizeValue("Диаметр круговой выноски, мм")]
    ДиаметрКруговойВыноски_Мм,
    [DefaultLocalizeValue("Слой круговой выноски")]
    СлойКруговойВыноски,
    [DefaultLocalizeValue("Автономность объекта")]
    АвтономностьОбъекта,
    [DefaultLocalizeValue("Объект")]
    Объект,
    [DefaultLocalizeValue("Уровень [Выноска]")]
    Уровень_Выноска_,
    /// <summary>
    /// Value 81. The \\ in the literal is an escaped backslash, so the text holds one backslash
    /// between Маркировка and Обозначение.
    /// </summary>
    [DefaultLocalizeValue("Маркировка\\Обозначение [Выноска]")]
    Маркировка_Обозначение_Выноска_,
    [DefaultLocalizeValue("Заменить УГО")]
    ЗаменитьУГО,
    [DefaultLocalizeValue("Передвинуть к стене")]
    Передвинуть_к_Стене,
    [DefaultLocalizeValue("Титульное имя. Обозначение.[Выноска]")]
    ТитульноеИмя_Обозначение__Выноска_,
    [DefaultLocalizeValue("Без имени")]
    БезИмени,
    [DefaultLocalizeValue("Главный объект")]
    ГлавныйОбъект,
    [DefaultLocalizeValue("неизвестный план")]
    НеизвестныйПлан,
    [DefaultLocalizeValue("Объект схемы УГО - элемент")]
    ОбъектСхемыУГО_Элемент,
    [DefaultLocalizeValue("Объект схемы УГО - трасса")]
    ОбъектСхемыУГО_Трасса,
    /// <summary>
    /// Value 90. \n is a newline escape, so the formatted result has two lines: the label on the
    /// first and the argument on the second.
    /// </summary>
    [DefaultLocalizeValue("Текстовый элемент:\n{0}")]
    ТекстовыйЭлемент__0_,
    [DefaultLocalizeValue("Характеристики текста")]
    ХарактеристикиТекста,
    [DefaultLocalizeValue("Перевернуть текст")]
    ПеревернутьТекст,
    [DefaultLocalizeValue("Горизонтальный режим")]
    ГоризонтальныйРежим,
    [DefaultLocalizeValue("Расчетный параметер")]
    РасчетныйПараметер,
    [DefaultLocalizeValue("Расчетное значение")]
    РасчетноеЗначение,
    [DefaultLocalizeValue("Корректное значение")]
    КорректноеЗначение,
    [DefaultLocalizeValue("Корректировать значение")]
    КорректироватьЗначение,
    [DefaultLocalizeValue("Выноска уровня")]
    ВыноскаУровня,
    [DefaultLocalizeValue("Диаметр")]
    Диаметр,
    [DefaultLocalizeValue("Обозначение на плане/высота установки")]
    ОбозначениеНаПлане_высотаУстановки,
    [DefaultLocalizeValue("Обозначение объекта на плане")]
    ОбозначениеОбъектаНаПлане,
    [DefaultLocalizeValue("База УГО")]
    БазаУГО,
    [DefaultLocalizeValue("Базы УГО")]
    БазыУГО,
    [DefaultLocalizeValue("Список файлов")]
    СписокФайлов,
    [DefaultLocalizeValue("Подключить файл базы УГО")]
    ПодключитьФайлБазыУГО,
    [DefaultLocalizeValue("Отключить файл базы УГО")]
    ОтключитьФайлБазыУГО,
    [DefaultLocalizeValue("Управление файлами баз УГО")]
    УправлениеФайламиБазУГО,
    [DefaultLocalizeValue("Последние использовавшиеся УГО")]
    ПоследниеИспользуемыеУГО,
    [DefaultLocalizeValue("Блок")]
    Блок,
    [DefaultLocalizeValue("Линия")]
    Линия,
    [DefaultLocalizeValue("Вид")]
    Вид,
    [DefaultLocalizeValue("Условно-графические обозначения")]
    Условно_графическиеОбозначения,
    [DefaultLocalizeValue("Графический объект")]
    ГрафическийОбъект,
    /// <summary>
    /// Value 114. Here the format item comes first and a newline follows it, so the argument sits
    /// on its own line above the message.
    /// </summary>
    [DefaultLocalizeValue("{0}\nФайл уже используется в УГО базе")]
    _0_ФайлУжеИспользуетсяВУГОБазе,
    [DefaultLocalizeValue("Укажите блок УГО")]
    УкажитеБлокУГО,
    [DefaultLocalizeValue("Неизвестный тип редактора УГО")]
    НеИзвестныТипРедактораУГО,
    [DefaultLocalizeValue("Назад")]
    Назад,
    [DefaultLocalizeValue("Изменились настройки сортировки. Перестроить отображение?")]
    ИзменилисьНастройкиСортировки_ПерестроитьОтображение_,
    [DefaultLocalizeValue("Сортировка")]
    Сортировка,
    [DefaultLocalizeValue("УГО: Оборудование")]
    УГО_Оборудование,
    [DefaultLocalizeValue("УГО: Графика")]
    УГО_Графика,
    [DefaultLocalizeValue("УГО: Комплексы")]
    УГО_Комплексы,
    [DefaultLocalizeValue("УГО - Комплекс (Комплекс из связанных объектов)")]
    УГО_Комплекс_КомплексИзСвязанныхОбъектов_,
    [DefaultLocalizeValue("Класс УГО")]
    КлассУГО,
    [DefaultLocalizeValue("УГО - Линии (Встраивается в линию)")]
    УГО_Линии_ВстраиваетсяВЛинию_,
    [DefaultLocalizeValue("УГО схемы")]
    УГОСхемы,
    [DefaultLocalizeValue("Привязка УГО схемы")]
    ПривязкаУГОСхемы,
    [DefaultLocalizeValue("Параметры УГО")]
    ПараметрыУГО,
    [DefaultLocalizeValue("Установка свойств УГО")]
    УстановкаСвойствУГО,
    [DefaultLocalizeValue("Нет привязки к схеме")]
    НетПривязкиКСхеме,
    [DefaultLocalizeValue("Привязка к базе аппаратов")]
    ПривязкаКБазеАппаратов,
    [DefaultLocalizeValue("Подстройка размеров")]
    ПодстройкаРазмеров,
    [DefaultLocalizeValue("Подгонять размер")]
    ПодгонятьРазмер,
    [DefaultLocalizeValue("Нет описания")]
    НетОписания,
    [DefaultLocalizeValue("Введите новое имя стояка")]
    ВведитеНовоеИмяСтояка,
    [DefaultLocalizeValue("Ошибка при конвертировании дальних связей проекта")]
    ОшибкаПриКонвертированииДальнихСвязейПроекта,
    [DefaultLocalizeValue("Стояк")]
    Стояк,
    [DefaultLocalizeValue("Показать на плане")]
    ПоказатьНаПлане,
    [DefaultLocalizeValue("Переименовать стояк")]
    ПереименоватьСтояк,
    /// <summary>
    /// Value 140. The number sign sits directly before {0}, so an argument of 5 gives "Здание №5".
    /// </summary>
    [DefaultLocalizeValue("Здание №{0}")]
    Здание__0_,
    /// <summary>
    /// Singular form of НаЭтажах_0__1_ above, with the same two-argument layout.
    /// </summary>
    [DefaultLocalizeValue("На этаже {0} {1}")]
    НаЭтаже_0__1_,
    [DefaultLocalizeValue("Ошибки целостности сети")]
    ОшибкиЦелостностиСети,
    [DefaultLocalizeValue("Показать все на плане")]
    ПоказатьВсеНаПлане,
    [DefaultLocalizeValue("Исправить")]
    Исправить,
    [DefaultLocalizeValue("Больше не показывать")]
    БольшеНеПоказывать,
    [DefaultLocalizeValue("Обновить базу УГО")]
    ОбновитьБазуУГО,
    [DefaultLocalizeValue("Обновить все УГО на плане")]
    ОбновитьВсеУГОНаПлане,
    [DefaultLocalizeValue("Сортировать категории УГО")]
    СортироватьКатегорииУГО,
    [DefaultLocalizeValue("Мастер межэтажных соединений")]
    МастерМежэтажныхСоединений,
    /// <summary>
    /// Value 150. With the argument 2.5, string.Format gives "2.5 м" under a culture that uses a
    /// period as decimal separator, because numbers are formatted with the current culture unless a
    /// provider is passed.
    /// </summary>
    [DefaultLocalizeValue("{0} м")]
    _0_м,
    /// <summary>
    /// Value 151. There is no format item, and the leading space belongs to the value. Trimming it
    /// would join the unit to any number this text is placed after.
    /// </summary>
    [DefaultLocalizeValue(" м")]
    _м,
    /// <summary>
    /// Value 152, the millimetre counterpart of _0_м: 40 gives "40 мм".
    /// </summary>
    [DefaultLocalizeValue("{0} мм")]
    _0_мм,
    /// <summary>
    /// Room_0 and Floor_0 have English names and Russian one-argument texts. Floor_0 and the later
    /// Floor are distinct keys with different defaults.
    /// </summary>
    [DefaultLocalizeValue("Помещение {0}")]
    Room_0,
    [DefaultLocalizeValue("Этаж {0}")]
    Floor_0,
    [DefaultLocalizeValue("Удалить из списка")]
    УдалитьИзСписка,
    [DefaultLocalizeValue("Блок с параметрами")]
    БлокСПараметрами,
    [DefaultLocalizeValue("Рамка со штампом")]
    РамкаСоШтампом,
    [DefaultLocalizeValue("Заменить рамку")]
    ЗаменитьРамку,
    [DefaultLocalizeValue("Настройки рамки")]
    НастройкиРамки,
    [DefaultLocalizeValue("Режим отображения на плане")]
    РежимОтображенияНаПлане,
    [DefaultLocalizeValue("Расстояние между трубами на схеме, мм")]
    РасстояниеМеждуТрубамиНаСхеме_Мм,
    [DefaultLocalizeValue("Высота начальной точки, мм")]
    ВысотаНачальнойТочки_Мм,
    [DefaultLocalizeValue("Высота, мм")]
    Высота_Мм,
    [DefaultLocalizeValue("Выводить систему после коллектора в аксонометрию")]
    ВыводитьСистемуПослеКоллектораВАксонометрию,
    [DefaultLocalizeValue("Геометрия")]
    Геометрия,
    [DefaultLocalizeValue("Высота конечной точки, мм")]
    ВысотаКонечнойТочки_Мм,
    [DefaultLocalizeValue("Одна линия")]
    ОднаЛиния,
    [DefaultLocalizeValue("Две линии")]
    ДвеЛинии,
    [DefaultLocalizeValue("Способ прокладки (Горизонтально, Уклон)")]
    Способпрокладки_Горизонтально_Уклон,
    [DefaultLocalizeValue("Горизонтально")]
    Горизонтально,
    [DefaultLocalizeValue("Уклон")]
    Уклон,
    [DefaultLocalizeValue("Пересечение трасс")]
    ПересечениеТрасс,
    [DefaultLocalizeValue("Направление уклона")]
    НаправлениеУклона,
    [DefaultLocalizeValue("Показать страницу свойств")]
    ПоказатьСтраницуСвойств,
    [DefaultLocalizeValue("Стояк с таким именем уже существует. Вы действительно хотите объединить их?")]
    СтоякСТакимИменемУжеСуществует_ВыДействительноХотитеОбъединитьИх_,
    [DefaultLocalizeValue("Форма 3 (ГОСТ Р 21.101-2026)")]
    Форма3_ГОСТР21_101_2026_,
    [DefaultLocalizeValue("Форма 5 (ГОСТ Р 21.101-2026)")]
    Форма5_ГОСТР21_101_2026_,
    [DefaultLocalizeValue("Форма 6 (ГОСТ Р 21.101-2026)")]
    Форма6_ГОСТР21_101_2026_,
    [DefaultLocalizeValue("Одиночный")]
    Одиночный,
    [DefaultLocalizeValue("Ошибки в топологии модели")]
    ОшибкиВТопологииМодели,
    [DefaultLocalizeValue("Маркеры")]
    Маркеры,
    [DefaultLocalizeValue("Маркер")]
    Маркер,
    /// <summary>
    /// The texts that start here put {0} directly before мм with no space, so 150 renders as
    /// "Подключение [ 150мм ]". The unbracketed members between them hold the same words without
    /// any value.
    /// </summary>
    [DefaultLocalizeValue("Подключение [ {0}мм ]")]
    Подключение__0_мм_,
    [DefaultLocalizeValue("Верхняя точка [ {0}мм ]")]
    ВерхняяТочка__0_мм_,
    [DefaultLocalizeValue("Нижняя точка [ {0}мм ]")]
    НижняяТочка__0_мм_,
    [DefaultLocalizeValue("Подключение")]
    Подключение,
    [DefaultLocalizeValue("Прибор [ {0}мм ]")]
    Прибор__0_мм_,
    [DefaultLocalizeValue("Прибор")]
    Прибор,
    [DefaultLocalizeValue("Участок")]
    Участок,
    /// <summary>
    /// SegmentWithCanal (value 190) keeps the bracket layout above but has no unit, so the argument
    /// appears exactly as formatted.
    /// </summary>
    [DefaultLocalizeValue("Участок [ {0} ]")]
    SegmentWithCanal,
    [DefaultLocalizeValue("Закрепить объекты комплекса")]
    ЗакрепитьОбъектыКомплекса,
    [DefaultLocalizeValue("Открепить объекты комплекса")]
    ОткрепитьОбъектыКомплекса,
    [DefaultLocalizeValue("Автоматическое обновление")]
    АвтоматическоеОбновление,
    /// <summary>
    /// The sign and angle appear only in the texts. Both names turn "(-90)" and "(+90)" into __90_,
    /// so ПовернутьВлево__90_ and ПовернутьВправо__90_ differ only in the direction word.
    /// </summary>
    [DefaultLocalizeValue("Повернуть Влево (-90)")]
    ПовернутьВлево__90_,
    [DefaultLocalizeValue("Повернуть Вправо (+90)")]
    ПовернутьВправо__90_,
    [DefaultLocalizeValue("Перевернуть (180)")]
    Перевернуть_180_,
    [DefaultLocalizeValue("Укажите блок-референс для извлечения графики")]
    Укажите_блок_референс_для_извлечения_графики,
    [DefaultLocalizeValue("Отразить сверху вниз")]
    ОтразитьСверхуВниз,
    [DefaultLocalizeValue("Отразить слева направо")]
    ОтразитьСлеваНаправо,
    [DefaultLocalizeValue("Повернуть: Вокруг оси X")]
    Повернуть_ВокругОсиX,
    [DefaultLocalizeValue("Повернуть: Вокруг оси Y")]
    Повернуть_ВокругОсиY,
    [DefaultLocalizeValue("Повернуть: Вокруг оси Z")]
    Повернуть_ВокругОсиZ,
    /// <summary>
    /// Model3D (value 203) and Model3DDesc are separate from MODEL3D (value 290) and
    /// MODEL3DDESCRIPTION further down. C# names are case-sensitive, so these are four keys with
    /// four different default texts.
    /// </summary>
    [DefaultLocalizeValue("3D Модель")]
    Model3D,
    [DefaultLocalizeValue("Документ для построения 3D Модели и генерации IFC")]
    Model3DDesc,
    [DefaultLocalizeValue("Ориентация")]
    Ориентация,
    [DefaultLocalizeValue("Поворот вокруг оси")]
    Поворот_вокруг_оси,
    [DefaultLocalizeValue("Поворот в вертикальной плоскости")]
    Поворот_в_вертикальной_плоскости,
    [DefaultLocalizeValue("Сменить направление")]
    Сменить_направление,
    [DefaultLocalizeValue("Плоскость крепления")]
    Плоскость_крепления,
    [DefaultLocalizeValue("Матрица трансформации")]
    МатрицаТрансформации,
    [DefaultLocalizeValue("Укажите набор объектов")]
    УкажитеНаборОбъектов,
    [DefaultLocalizeValue("Укажите объект")]
    УкажитеОбъект,
    [DefaultLocalizeValue("Файл уго базы поврежден")]
    ФайлУгоБазыПоврежден,
    [DefaultLocalizeValue("Ошибка загрузки файла УГО базы")]
    ОшибкаЗагрузкиФайлаУгоБазы,
    [DefaultLocalizeValue("Выделить ОКЛ в отдельный раздел")]
    ОКЛ_раздел,
    [DefaultLocalizeValue("Точность вывода длин в ОКЛ")]
    ОКЛ_точность,
    [DefaultLocalizeValue("Формат округления для КНС и кабелей")]
    ОКЛ_точность_описание,
    [DefaultLocalizeValue("Зона неправильной формы.")]
    ЗонаНеправильнойФормы_,
    [DefaultLocalizeValue("Ошибка построения зоны для расчета")]
    ОшибкаПостроенияЗоныДляРасчета,
    [DefaultLocalizeValue("Автоориентация")]
    Автоориентация,
    [DefaultLocalizeValue("Пустой участок")]
    ПустойУчасток,
    [DefaultLocalizeValue("Длина")]
    Длина,
    [DefaultLocalizeValue("Элементы базы данных")]
    ЭлементыБазыДанных,
    [DefaultLocalizeValue("Без уклона")]
    БезУклона,
    [DefaultLocalizeValue("По углу и начальной точке")]
    ПоУглуИНачальноТочке,
    [DefaultLocalizeValue("По начальной и конечной точкам")]
    ПоНачальнойИКонечнойТочкам,
    [DefaultLocalizeValue("По углу и обеим точкам")]
    ПоУглуИОбоимТочкам,
    [DefaultLocalizeValue("Режим задания уклона")]
    РежимЗаданияУклона,
    [DefaultLocalizeValue("Уклон в градусах (долях)")]
    УклонВГрадусах_долях,
    [DefaultLocalizeValue("Условный уклон")]
    УсловныйУклон,
    [DefaultLocalizeValue("Уклон в градусах")]
    УклонВГрадусах,
    [DefaultLocalizeValue("Уклон в долях")]
    УклонВДолях,
    /// <summary>
    /// Длина_м_ and Длина_м differ by one trailing underscore, and their texts differ only in
    /// punctuation: "Длина (м)" against "Длина, м". Длина_мм and the later Длина_мм_ differ the
    /// same way, so picking the wrong one changes only the punctuation shown.
    /// </summary>
    [DefaultLocalizeValue("Длина (м)")]
    Длина_м_,
    [DefaultLocalizeValue("Длина, м")]
    Длина_м,
    [DefaultLocalizeValue("Длина, мм")]
    Длина_мм,
    [DefaultLocalizeValue("Заменить все УГО данного типа")]
    ЗаменитьВсеУГОДанногоТипа,
    [DefaultLocalizeValue("Ошибка нумерации помещений")]
    ОшибкаНумерацииПомещений,
    [DefaultLocalizeValue("Разместить на плане")]
    РазместитьНаПлане,
    /// <summary>
    /// Идентификатор (value 239) and the later ИДЕНТИФИКАТОР (value 365) share the same default
    /// text but stay separate values. Editing one default leaves the other unchanged.
    /// </summary>
    [DefaultLocalizeValue("Идентификатор")]
    Идентификатор,
    [DefaultLocalizeValue("Наименование")]
    Наименование,
    [DefaultLocalizeValue("Прозрачность (видеонаблюдение)")]
    Прозрачность_Видеонаблюдение_,
    [DefaultLocalizeValue("Прозрачность (звуковое оповещение)")]
    Прозрачность_ЗвуковоеОповещение_,
    [DefaultLocalizeValue("Видеокамеры видят сквозь такой контур без формирования препятствия и обрезки зоны видимости")]
    ВидеокамерыВидятСквозьТакойКонтурБезФормированияПрепятствияИОбрезкиЗоныВидимости,
    /// <summary>
    /// Only the sound member of the three transparency descriptions has an English name. The video
    /// and light ones keep Cyrillic names, so sorting keys by name does not place the three
    /// together.
    /// </summary>
    [DefaultLocalizeValue("Звук проходит сквозь такой контур без формирования препятствия и обрезки карты УЗД")]
    SoundPassesThroughSuchContourWithoutFormingAnObstacleOrCuttingSoundLevelMap,
    [DefaultLocalizeValue("Прозрачность (освещение)")]
    Прозрачность_Освещение_,
    [DefaultLocalizeValue("Свет проходит сквозь такой контур без формирования препятствия и обрезки расчёта освещённости")]
    СветПроходитСквозьТакойКонтурБезФормированияПрепятствияИОбрезкиРасчётаОсвещённости,
    [DefaultLocalizeValue("Вертикальный участок")]
    ВертикальныйУчасток,
    /// <summary>
    /// From here on, most default texts repeat the member name split into words, for example
    /// IsRectOnPlan with "Is rect on plan". Each default is its own literal, so renaming a member
    /// does not update its text.
    /// </summary>
    [DefaultLocalizeValue("Abs отметка")]
    Abs_отметка,
    [DefaultLocalizeValue("Acad independent")]
    Acad_Independent,
    [DefaultLocalizeValue("Acad label none")]
    Acad_LabelNone,
    [DefaultLocalizeValue("Acad mounting height note")]
    Acad_MountingHeightNote,
    [DefaultLocalizeValue("Acad utilities")]
    Acad_Utilities,
    [DefaultLocalizeValue("Adjustment")]
    Adjustment,
    [DefaultLocalizeValue("Angle")]
    Angle,
    [DefaultLocalizeValue("Bound box width or height equal zero")]
    BoundBoxWidthOrHeightEqualZero,
    /// <summary>
    /// BuildingNodeItemText, LotyFormat, StoreyFormat, Text_Height and VerticalStrSegment take
    /// format arguments without showing it in the name. StoreyFormat needs two arguments and the
    /// others one.
    /// </summary>
    [DefaultLocalizeValue("Building node item text {0}")]
    BuildingNodeItemText,
    [DefaultLocalizeValue("Command view network on the plan")]
    CommandViewNetworkOnThePlan,
    [DefaultLocalizeValue("Common")]
    Common,
    [DefaultLocalizeValue("Component count")]
    ComponentCount,
    [DefaultLocalizeValue("Connecting")]
    Connecting,
    [DefaultLocalizeValue("Create grid field error message")]
    CreateGridFieldErrorMessage,
    [DefaultLocalizeValue("Desc snap dims")]
    DescSnapDims,
    [DefaultLocalizeValue("Diameter")]
    Diameter,
    [DefaultLocalizeValue("Ds tm showonplan")]
    Ds_tm_showonplan,
    [DefaultLocalizeValue("ET mark collection")]
    ET_MarkCollection,
    [DefaultLocalizeValue("Ed cable to board obj params board")]
    EdCableToBoard_ObjParamsBoard,
    [DefaultLocalizeValue("Equipment on plan setting")]
    EquipmentOnPlanSetting,
    [DefaultLocalizeValue("Fire proof systems")]
    FireProofSystems,
    [DefaultLocalizeValue("Floor")]
    Floor,
    [DefaultLocalizeValue("Geometry")]
    Geometry,
    [DefaultLocalizeValue("Graph not broken")]
    GraphNotBroken,
    [DefaultLocalizeValue("Graph was broken message")]
    GraphWasBrokenMessage,
    [DefaultLocalizeValue("Graphic editor")]
    GraphicEditor,
    [DefaultLocalizeValue("Group place")]
    GroupPlace,
    [DefaultLocalizeValue("Height")]
    Height,
    [DefaultLocalizeValue("Height M")]
    HeightM,
    [DefaultLocalizeValue("Height mm")]
    HeightMm,
    [DefaultLocalizeValue("Independent object t")]
    IndependentObject_t,
    [DefaultLocalizeValue("Inscription")]
    Inscription,
    [DefaultLocalizeValue("Installing in plate")]
    InstallingInPlate,
    [DefaultLocalizeValue("Invert orientation")]
    InvertOrientation,
    [DefaultLocalizeValue("Is auto oriented")]
    IsAutoOriented,
    [DefaultLocalizeValue("Is rect on plan")]
    IsRectOnPlan,
    [DefaultLocalizeValue("Is rect on plan category")]
    IsRectOnPlan_Category,
    [DefaultLocalizeValue("Level")]
    Level,
    [DefaultLocalizeValue("Lines")]
    Lines,
    [DefaultLocalizeValue("Loty format {0}")]
    LotyFormat,
    [DefaultLocalizeValue("Ls object mount plane")]
    LsObjectMountPlane,
    [DefaultLocalizeValue("Lspga")]
    Lspga,
    [DefaultLocalizeValue("Model 3 D")]
    MODEL3D,
    [DefaultLocalizeValue("Model 3 ddescription")]
    MODEL3DDESCRIPTION,
    [DefaultLocalizeValue("Main axe rotation")]
    MainAxeRotation,
    [DefaultLocalizeValue("Men show on plan")]
    MenShowOnPlan,
    [DefaultLocalizeValue("Mount height text")]
    MountHeightText,
    [DefaultLocalizeValue("Mounting height")]
    MountingHeight,
    [DefaultLocalizeValue("Mounting height mm")]
    MountingHeightMm,
    [DefaultLocalizeValue("NEW plan")]
    NEW_PLAN,
    [DefaultLocalizeValue("Name")]
    Name,
    [DefaultLocalizeValue("Note")]
    Note,
    [DefaultLocalizeValue("Note level field t")]
    NoteLevelField_t,
    [DefaultLocalizeValue("Object label")]
    ObjectLabel,
    [DefaultLocalizeValue("Object mount")]
    ObjectMount,
    [DefaultLocalizeValue("Output")]
    Output,
    [DefaultLocalizeValue("Param D")]
    PARAM_D,
    [DefaultLocalizeValue("Prop slope degree")]
    PROP_SLOPE_DEGREE,
    [DefaultLocalizeValue("Plane mount type")]
    PlaneMountType,
    [DefaultLocalizeValue("Please select object from tree")]
    PleaseSelectObjectFromTree,
    [DefaultLocalizeValue("Plint")]
    Plint,
    [DefaultLocalizeValue("Prop absolut level")]
    PropAbsolutLevel,
    [DefaultLocalizeValue("Property category geometry")]
    PropertyCategoryGeometry,
    [DefaultLocalizeValue("Property grid dialog control name property grid column header")]
    PropertyGridDialogControlNamePropertyGridColumnHeader,
    [DefaultLocalizeValue("Remove ALL traces")]
    REMOVE_ALL_TRACES,
    [DefaultLocalizeValue("Rect on plan")]
    RectOnPlan,
    [DefaultLocalizeValue("Room floor")]
    RoomFloor,
    [DefaultLocalizeValue("Rotate by X")]
    Rotate_by_X,
    [DefaultLocalizeValue("Rotate by Y")]
    Rotate_by_Y,
    [DefaultLocalizeValue("Selected items")]
    SelectedItems,
    [DefaultLocalizeValue("Show object on plan")]
    ShowObjectOnPlan,
    [DefaultLocalizeValue("Show on plan")]
    ShowOnPlan,
    [DefaultLocalizeValue("Show on plan menu")]
    ShowOnPlanMenu,
    [DefaultLocalizeValue("Sorting")]
    Sorting,
    [DefaultLocalizeValue("Storey format {0} {1}")]
    StoreyFormat,
    /// <summary>
    /// Text is value 323. Enum.ToString returns the declared name, so Text and Текст give different
    /// strings even where their meanings coincide.
    /// </summary>
    [DefaultLocalizeValue("Text")]
    Text,
    [DefaultLocalizeValue("Text height {0}")]
    Text_Height,
    [DefaultLocalizeValue("Title")]
    Title,
    [DefaultLocalizeValue("Transverse header default text")]
    TransverseHeaderDefaultText,
    [DefaultLocalizeValue("Ugo type name")]
    UgoTypeName,
    [DefaultLocalizeValue("Ugos")]
    Ugos,
    [DefaultLocalizeValue("Uxrfs")]
    Uxrfs,
    [DefaultLocalizeValue("Vertical str segment {0}")]
    VerticalStrSegment,
    /// <summary>
    /// Values 331 to 333 for this member and the next two. Each name begins with an underscore
    /// because an identifier cannot start with a digit.
    /// </summary>
    [DefaultLocalizeValue("0000 C 5")]
    _0000C5,
    [DefaultLocalizeValue("0000 C 6")]
    _0000C6,
    [DefaultLocalizeValue("0000 C 8")]
    _0000C8,
    /// <summary>
    /// dwgTypeDisplayName and element_fields begin in lower case. Enum.ToString returns that
    /// spelling, and a case-sensitive Enum.Parse needs it exactly.
    /// </summary>
    [DefaultLocalizeValue("Dwg type display name")]
    dwgTypeDisplayName,
    [DefaultLocalizeValue("Element fields")]
    element_fields,
    [DefaultLocalizeValue("Автоориентация группа")]
    АвтоориентацияГруппа,
    [DefaultLocalizeValue("Автоориентация объекта")]
    АвтоориентацияОбъекта,
    [DefaultLocalizeValue("Автоориентированная")]
    Автоориентированная,
    [DefaultLocalizeValue("Адресный")]
    Адресный,
    [DefaultLocalizeValue("Атрибутированный")]
    Атрибутированный,
    [DefaultLocalizeValue("Вертикальныйучастоктрубопровода")]
    Вертикальныйучастоктрубопровода,
    [DefaultLocalizeValue("Визуализация на схеме")]
    ВизуализацияНаСхеме,
    [DefaultLocalizeValue("Внешний вид")]
    ВнешнийВид,
    [DefaultLocalizeValue("Внешний контур")]
    ВнешнийКонтур,
    /// <summary>
    /// Takes one argument, as НомерЗданияX further down does. Neither name marks the format item.
    /// </summary>
    [DefaultLocalizeValue("Вним ание 2 {0}")]
    ВнимАние2,
    [DefaultLocalizeValue("Внимание")]
    Внимание,
    [DefaultLocalizeValue("Внимание сообщения")]
    ВниманиеСообщения,
    [DefaultLocalizeValue("Вопрос")]
    Вопрос,
    [DefaultLocalizeValue("Выделите узел")]
    ВыделитеУзел,
    [DefaultLocalizeValue("Выносная линейка")]
    ВыноснаяЛинейка,
    [DefaultLocalizeValue("Выносная линия")]
    ВыноснаяЛиния,
    [DefaultLocalizeValue("Высота окончания сдвига")]
    ВысотаОкончанияСдвига,
    [DefaultLocalizeValue("Высота первой точки")]
    ВысотаПервойТочки,
    [DefaultLocalizeValue("Высота стояка")]
    ВысотаСтояка,
    [DefaultLocalizeValue("Высота установки крана М")]
    ВысотаУстановкиКрана_М,
    [DefaultLocalizeValue("Геометрические параметры")]
    Геометрические_параметры,
    [DefaultLocalizeValue("Дополнительно")]
    ДОПОЛНИТЕЛЬНО,
    [DefaultLocalizeValue("Дерево проекта")]
    ДеревоПроекта,
    [DefaultLocalizeValue("Длина 0")]
    Длина0,
    [DefaultLocalizeValue("Длина мм")]
    Длина_мм_,
    [DefaultLocalizeValue("Длина В мм")]
    ДлинаВ_мм,
    [DefaultLocalizeValue("Закрашенная область")]
    ЗакрашеннаяОбласть,
    [DefaultLocalizeValue("Зд экспл")]
    Зд_Экспл,
    /// <summary>
    /// Value 364. The text is "Здание {0}" while Здание__0_ reads "Здание №{0}", so the argument 5
    /// gives "Здание 5" here and "Здание №5" there.
    /// </summary>
    [DefaultLocalizeValue("Здание {0}")]
    Здание_0,
    [DefaultLocalizeValue("Идентификатор")]
    ИДЕНТИФИКАТОР,
    [DefaultLocalizeValue("Имя")]
    Имя,
    [DefaultLocalizeValue("Инвертировать ориентацию")]
    ИнвертироватьОриентацию,
    [DefaultLocalizeValue("Использовать противопожариректа нд испестации для")]
    ИспользоватьПротивопожариректаНдИспестацииДля,
    [DefaultLocalizeValue("Использовать фильтры базы данных")]
    ИспользоватьФильтрыБазыДанных,
    [DefaultLocalizeValue("Каркас")]
    Каркас,
    [DefaultLocalizeValue("Квадрат меню свойства")]
    КвадратМеню_Свойства,
    [DefaultLocalizeValue("Количество букв")]
    КоличествоБукв,
    [DefaultLocalizeValue("Конструктор")]
    Конструктор,
    [DefaultLocalizeValue("Маркеры фильтрации")]
    МаркерыФильтрации,
    [DefaultLocalizeValue("Маркировки")]
    Маркировки,
    [DefaultLocalizeValue("Метки")]
    Метки,
    [DefaultLocalizeValue("Многострочная блок")]
    МногострочнаяБлок,
    [DefaultLocalizeValue("Название И зданию")]
    НазваниеИЗданию,
    [DefaultLocalizeValue("Направление уклона tb")]
    НаправлениеУклонаTb,
    [DefaultLocalizeValue("Номер здания X {0}")]
    НомерЗданияX,
    [DefaultLocalizeValue("Общие")]
    ОБЩИЕ,
    [DefaultLocalizeValue("Обозначение стояка")]
    ОбозначениеСтояка,
    [DefaultLocalizeValue("Округлять числовые значения В противопожарных спецификациях до")]
    ОкруглятьЧисловыеЗначенияВПротивопожарныхСпецификацияхДо,
    [DefaultLocalizeValue("Округлять числовые значения проектных сведений В противопожарной спецификации до")]
    ОкруглятьЧисловыеЗначенияПроектныхСведенийВПротивопожарнойСпецификацииДо,
    [DefaultLocalizeValue("Осевой угол")]
    ОсевойУгол,
    [DefaultLocalizeValue("Основные")]
    Основные,
    [DefaultLocalizeValue("Отметка")]
    Отметка,
    [DefaultLocalizeValue("Отображаемые маркеры В спецификации")]
    ОтображаемыеМаркерыВСпецификации,
    [DefaultLocalizeValue("Отображать прямоугольники размещения идентификационных узлов")]
    ОтображатьПрямоугольникиРазмещенияИдентификационныхУзлов,
    [DefaultLocalizeValue("Отразить по X")]
    Отразить_по_X,
    [DefaultLocalizeValue("Отразить по Y")]
    Отразить_по_Y,
    [DefaultLocalizeValue("Ошибка")]
    Ошибка,
    [DefaultLocalizeValue("Перемещение")]
    Перемещение,
    [DefaultLocalizeValue("Перпендикулярный угол")]
    ПерпендикулярныйУгол,
    [DefaultLocalizeValue("Положение надписи")]
    ПоложениеНадписи,
    [DefaultLocalizeValue("Положение наполки")]
    ПоложениеНаполки,
    [DefaultLocalizeValue("Порядок сортировки")]
    ПорядокСортировки,
    [DefaultLocalizeValue("После коллектора отображать систему В 3 d")]
    ПослеКоллектораОтображатьСистемуВ3d,
    [DefaultLocalizeValue("Правило размещения В слое маркере")]
    ПравилоРазмещенияВСлоеМаркере,
    [DefaultLocalizeValue("Правило размещения В слое маркере discription")]
    ПравилоРазмещенияВСлоеМаркере_Discription,
    [DefaultLocalizeValue("Приборная оснастка")]
    ПриборнаяОснастка,
    [DefaultLocalizeValue("Примечания")]
    Примечания,
    [DefaultLocalizeValue("Проектная длина")]
    ПроектнаяДлина,
    /// <summary>
    /// Each of the three transparency labels appears twice: once under a plain name and once with a
    /// double-underscore suffix, covering values 404 to 409. Each pair has identical defaults but
    /// separate keys, so changing one default leaves its twin unchanged.
    /// </summary>
    [DefaultLocalizeValue("Прозрачна для звука")]
    ПрозрачнаДляЗвука,
    [DefaultLocalizeValue("Прозрачна для звука")]
    ПрозрачнаДляЗвука__,
    [DefaultLocalizeValue("Прозрачна для света")]
    ПрозрачнаДляСвета,
    [DefaultLocalizeValue("Прозрачна для света")]
    ПрозрачнаДляСвета__,
    [DefaultLocalizeValue("Прозрачна для телевидения")]
    ПрозрачнаДляТелевидения,
    [DefaultLocalizeValue("Прозрачна для телевидения")]
    ПрозрачнаДляТелевидения__,
    [DefaultLocalizeValue("Прочее")]
    Прочее,
    [DefaultLocalizeValue("Прямоугольник на плане")]
    ПрямоугольникНаПлане,
    [DefaultLocalizeValue("Прямоугольник С планом")]
    ПрямоугольникСПланом,
    [DefaultLocalizeValue("Развернуть")]
    Развернуть,
    [DefaultLocalizeValue("Размер идентификационного узла")]
    РазмерИдентификационногоУзла,
    [DefaultLocalizeValue("Расстояние между подающим стояком И обратным на схеме")]
    РасстояниеМеждуПодающимСтоякомИОбратнымНаСхеме,
    [DefaultLocalizeValue("Сдвиг текста над полкой")]
    СдвигТекстаНадПолкой,
    [DefaultLocalizeValue("Смена рамки")]
    СменаРамки,
    [DefaultLocalizeValue("Спецификация")]
    Спецификация,
    [DefaultLocalizeValue("Способ расположения возвышения")]
    Способ_расположения_возвышения,
    [DefaultLocalizeValue("Стиль шрифта")]
    СтильШрифта,
    [DefaultLocalizeValue("Текстовый блок")]
    ТекстовыйБлок,
    [DefaultLocalizeValue("Тип сортировки")]
    ТипСортировки,
    [DefaultLocalizeValue("Укажите один итолько один объект который нужно отобразить")]
    УкажитеОдинИтолькоОдинОбъектКоторыйНужноОтобразить,
    [DefaultLocalizeValue("Уникальный идентификатор")]
    УникальныйИдентификатор,
    [DefaultLocalizeValue("Уровень")]
    Уровень,
    [DefaultLocalizeValue("Условное обозначение труб")]
    Условное_обозначение_труб,
    [DefaultLocalizeValue("Формат")]
    Формат,
    [DefaultLocalizeValue("Штамп чертежа")]
    ШтампЧертежа,
    /// <summary>
    /// Value 429, the last member. A member appended after it takes 430 and shifts nothing. One
    /// inserted above moves every later value up by one, which matters wherever these values are
    /// stored or compared as integers.
    /// </summary>
    [DefaultLocalizeValue("Элемет картограммы или диаграммы")]
    ЭлеметКартограммыИлиДиаграммы,
}
