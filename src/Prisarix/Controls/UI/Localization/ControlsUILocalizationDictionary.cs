/*
 * Declares an enum whose members are the keys of a localization table named
 * "ControlsUILocalizationDictionary", each paired through an attribute with a default caption. The
 * captions cover list editing, clipboard actions, input errors, colour pickers, a collection
 * editor and a chart editor with axis, grid and point settings. Each member name is built from its
 * caption: spaces are dropped, every word starts with a capital, and characters not allowed in
 * identifiers become underscores. Up to the point-deletion key the defaults are Russian. After it
 * come an English run and then a Russian run, each sorted alphabetically by member name.
 */
using Prisarix.Platform.Localization;

#pragma warning disable IDE1006 // Именования стилей

namespace Prisarix.Controls.UI.Localization
{
    /// <summary>
    /// Keys of the localization table for these captions; each attribute holds the Russian text
    /// used when no translation exists.
    /// </summary>
    [LocalizationEnum("ControlsUILocalizationDictionary")]
    public enum ControlsUILocalizationDictionary
    {
        /// <summary>
        /// As the first member with no explicit value, this one has the integer value 0. So
        /// default(ControlsUILocalizationDictionary), or any uninitialised field of this type,
        /// reads as this key.
        /// </summary>
        [DefaultLocalizeValueAttribute("Переместить элемент вверх")]
        ПереместитьЭлементВверх,

        [DefaultLocalizeValueAttribute("Переместить элемент вниз")]
        ПереместитьЭлементВниз,

        /// <summary>
        /// This key and ВставитьИзБуфераОбмена further down are separate members with separate
        /// default texts. Editing one caption leaves the other unchanged.
        /// </summary>
        [DefaultLocalizeValueAttribute("Вставить из буфера")]
        ВставитьИзБуфера,

        [DefaultLocalizeValueAttribute("Удалить строку")]
        УдалитьСтроку,

        [DefaultLocalizeValueAttribute("Вставить строку")]
        ВставитьСтроку,

        [DefaultLocalizeValueAttribute("Копировать в буфер")]
        КопироватьВБуфер,

        /// <summary>
        /// Brackets and other symbols not valid in identifiers become underscores, as in
        /// _Различные_ for "*Различные*".
        /// </summary>
        [DefaultLocalizeValueAttribute("*Различные*")]
        _Различные_,

        [DefaultLocalizeValueAttribute("Дополнительные действия")]
        ДополнительныеДействия,

        /// <summary>
        /// This shows how a whole sentence becomes a name. "Введенное значение является
        /// недопустимым" loses its spaces and each word gets a capital letter, giving
        /// ВведенноеЗначениеЯвляетсяНедопустимым.
        /// </summary>
        [DefaultLocalizeValueAttribute("Введенное значение является недопустимым")]
        ВведенноеЗначениеЯвляетсяНедопустимым,

        [DefaultLocalizeValueAttribute("Ошибка ввода")]
        ОшибкаВвода,

        [DefaultLocalizeValueAttribute("Ок")]
        Ок,

        [DefaultLocalizeValueAttribute("Доступные цвета")]
        ДоступныеЦвета,

        [DefaultLocalizeValueAttribute("Стандартные цвета")]
        СтандартныеЦвета,

        [DefaultLocalizeValueAttribute("Последние цвета")]
        ПоследниеЦвета,

        [DefaultLocalizeValueAttribute("Расширенный")]
        Расширенный,

        [DefaultLocalizeValueAttribute("Стандартный")]
        Стандартный,

        [DefaultLocalizeValueAttribute("Редактор коллекций")]
        РедакторКоллекций,

        /// <summary>
        /// Words already in capitals, such as CTRL, keep their case. The one-letter word "и" is
        /// capitalised to И, so the name reads …НажмитеCTRLИЩелкните….
        /// </summary>
        [DefaultLocalizeValueAttribute("Для перехода нажмите CTRL и щелкните ссылку")]
        ДляПереходаНажмитеCTRLИЩелкнитеСсылку,

        [DefaultLocalizeValueAttribute("Вывести в файл")]
        ВывестиВФайл,

        [DefaultLocalizeValueAttribute("Обзор")]
        Обзор,

        [DefaultLocalizeValueAttribute("Свойства графика")]
        СвойстваГрафика,

        /// <summary>
        /// The caption "Ось абсцисс (X)" becomes ОсьАбсцисс_X_. The space before the bracket is
        /// dropped and each parenthesis turns into an underscore.
        /// </summary>
        [DefaultLocalizeValueAttribute("Ось абсцисс (X)")]
        ОсьАбсцисс_X_,

        [DefaultLocalizeValueAttribute("Свойства осей")]
        СвойстваОсей,

        [DefaultLocalizeValueAttribute("Ось ординат (Y)")]
        ОсьОрдинат_Y_,

        [DefaultLocalizeValueAttribute("Размер подписей осей")]
        РазмерПодписейОсей,

        /// <summary>
        /// Names keep the exact letters of their captions, so this one spells Решётки with ё.
        /// ЦветРешетки below spells it with е, as its caption does.
        /// </summary>
        [DefaultLocalizeValueAttribute("Шаг решётки X")]
        ШагРешёткиX,

        [DefaultLocalizeValueAttribute("Шаг решётки Y")]
        ШагРешёткиY,

        [DefaultLocalizeValueAttribute("Цвет решетки")]
        ЦветРешетки,

        [DefaultLocalizeValueAttribute("Толщина сетки")]
        ТолщинаСетки,

        [DefaultLocalizeValueAttribute("Размер подписей значений на осях")]
        РазмерПодписейЗначенийНаОсях,

        [DefaultLocalizeValueAttribute("Цвет оси X")]
        ЦветОсиX,

        [DefaultLocalizeValueAttribute("Цвет оси Y")]
        ЦветОсиY,

        [DefaultLocalizeValueAttribute("Толщина оси X")]
        ТолщинаОсиX,

        [DefaultLocalizeValueAttribute("Толщина оси Y")]
        ТолщинаОсиY,

        [DefaultLocalizeValueAttribute("Размер подписи наименования")]
        РазмерПодписиНаименования,

        [DefaultLocalizeValueAttribute("Тип шкалы X")]
        ТипШкалыX,

        [DefaultLocalizeValueAttribute("Тип шкалы Y")]
        ТипШкалыY,

        [DefaultLocalizeValueAttribute("Интерполяция графика")]
        ИнтерполяцияГрафика,

        [DefaultLocalizeValueAttribute("Минимальное значение X")]
        МинимальноеЗначениеX,

        [DefaultLocalizeValueAttribute("Минимальное значение Y")]
        МинимальноеЗначениеY,

        [DefaultLocalizeValueAttribute("Максимальное значение X")]
        МаксимальноеЗначениеX,

        [DefaultLocalizeValueAttribute("Максимальное значение Y")]
        МаксимальноеЗначениеY,

        [DefaultLocalizeValueAttribute("Выставлять X в ноль")]
        ВыставлятьXВНоль,

        [DefaultLocalizeValueAttribute("Выставлять Y в ноль")]
        ВыставлятьYВНоль,

        [DefaultLocalizeValueAttribute("Начинать ось X со значения")]
        НачинатьОсьXСоЗначения,

        [DefaultLocalizeValueAttribute("Начинать ось Y со значения")]
        НачинатьОсьYСоЗначения,

        /// <summary>
        /// The trailing double underscore stands for the ", %" part of the caption.
        /// </summary>
        [DefaultLocalizeValueAttribute("Отступ от оси Y, %")]
        ОтступОтОсиY__,

        /// <summary>
        /// This is the X-axis counterpart of the key above. It uses the same trailing-underscore
        /// pattern for ", %".
        /// </summary>
        [DefaultLocalizeValueAttribute("Отступ от оси X, %")]
        ОтступОтОсиX__,

        [DefaultLocalizeValueAttribute("Цвет графика")]
        ЦветГрафика,

        [DefaultLocalizeValueAttribute("Толщина линии графика")]
        ТолщинаЛинииГрафика,

        [DefaultLocalizeValueAttribute("Цвет точек")]
        ЦветТочек,

        [DefaultLocalizeValueAttribute("Относительная толщина точки")]
        ОтносительнаяТолщинаТочки,

        [DefaultLocalizeValueAttribute("Линейная")]
        Линейная,

        [DefaultLocalizeValueAttribute("Логарифмическая")]
        Логарифмическая,

        [DefaultLocalizeValueAttribute("Координаты точки")]
        КоординатыТочки,

        [DefaultLocalizeValueAttribute("Редактор графиков")]
        РедакторГрафиков,

        [DefaultLocalizeValueAttribute("Добавить точку")]
        ДобавитьТочку,

        [DefaultLocalizeValueAttribute("Удалить точку")]
        УдалитьТочку,
        /// <summary>
        /// From here the members are sorted alphabetically by name, and each default text is the
        /// name split at its capitals. For example, CaptionSizeGridProperty gives "Caption size
        /// grid property" and TextYProperty gives "Text Y property". Enum values follow declaration
        /// order, so inserting a member inside this sorted run shifts the integer value of every
        /// member after it.
        /// </summary>
        [DefaultLocalizeValueAttribute("Bottom hint key")]
        BottomHintKey,
        [DefaultLocalizeValueAttribute("Caption size grid property")]
        CaptionSizeGridProperty,
        [DefaultLocalizeValueAttribute("Category axis properties")]
        CategoryAxisProperties,
        [DefaultLocalizeValueAttribute("Category point")]
        CategoryPoint,
        [DefaultLocalizeValueAttribute("Category table properties")]
        CategoryTableProperties,
        [DefaultLocalizeValueAttribute("Color point text")]
        ColorPointText,
        [DefaultLocalizeValueAttribute("Color X property")]
        ColorXProperty,
        [DefaultLocalizeValueAttribute("Color Y property")]
        ColorYProperty,
        [DefaultLocalizeValueAttribute("Graph color")]
        GraphColor,
        [DefaultLocalizeValueAttribute("Graph line thickness")]
        GraphLineThickness,
        [DefaultLocalizeValueAttribute("Grid color property")]
        GridColorProperty,
        [DefaultLocalizeValueAttribute("Is interpolate property")]
        IsInterpolateProperty,
        [DefaultLocalizeValueAttribute("Max X")]
        MaxX,
        [DefaultLocalizeValueAttribute("Max Y")]
        MaxY,
        [DefaultLocalizeValueAttribute("Min X")]
        MinX,
        [DefaultLocalizeValueAttribute("Min Y")]
        MinY,
        [DefaultLocalizeValueAttribute("Point thickness text")]
        PointThicknessText,
        [DefaultLocalizeValueAttribute("Scale type X property")]
        ScaleTypeXProperty,
        [DefaultLocalizeValueAttribute("Scale type Y property")]
        ScaleTypeYProperty,
        [DefaultLocalizeValueAttribute("Step X property")]
        StepXProperty,
        [DefaultLocalizeValueAttribute("Step Y property")]
        StepYProperty,
        [DefaultLocalizeValueAttribute("Text property")]
        TextProperty,
        [DefaultLocalizeValueAttribute("Text size axis property")]
        TextSizeAxisProperty,
        [DefaultLocalizeValueAttribute("Text size name property")]
        TextSizeNameProperty,
        [DefaultLocalizeValueAttribute("Text size X property")]
        TextSizeXProperty,
        [DefaultLocalizeValueAttribute("Text size Y property")]
        TextSizeYProperty,
        [DefaultLocalizeValueAttribute("Text Y property")]
        TextYProperty,
        [DefaultLocalizeValueAttribute("Thickness grid property")]
        ThicknessGridProperty,
        [DefaultLocalizeValueAttribute("Thickness X property")]
        ThicknessXProperty,
        [DefaultLocalizeValueAttribute("Thickness Y property")]
        ThicknessYProperty,
        [DefaultLocalizeValueAttribute("Top hint key")]
        TopHintKey,
        [DefaultLocalizeValueAttribute("X begin value")]
        XBeginValue,
        /// <summary>
        /// The name and the caption share the spelling "zerro". Renaming the member changes the
        /// identifier every reference to it uses, while changing only the attribute text alters
        /// just the default caption.
        /// </summary>
        [DefaultLocalizeValueAttribute("X in zerro")]
        XInZerro,
        [DefaultLocalizeValueAttribute("Y begin value")]
        YBeginValue,
        [DefaultLocalizeValueAttribute("Y in zerro")]
        YInZerro,
        /// <summary>
        /// A second alphabetical run begins here, with Russian defaults. It uses the same
        /// name-building rule as the members before the English run.
        /// </summary>
        [DefaultLocalizeValueAttribute("Без масштаба")]
        БезМасштаба,
        [DefaultLocalizeValueAttribute("Вверх")]
        Вверх,
        /// <summary>
        /// The Latin word "studio" inside a Russian caption is also capitalised, giving
        /// ВверхStudio.
        /// </summary>
        [DefaultLocalizeValueAttribute("Вверх studio")]
        ВверхStudio,
        [DefaultLocalizeValueAttribute("Вверх на один элемент")]
        ВверхНаОдинЭлемент,
        [DefaultLocalizeValueAttribute("Вверх по списку")]
        ВверхПоСписку,
        [DefaultLocalizeValueAttribute("Вниз")]
        Вниз,
        [DefaultLocalizeValueAttribute("Вниз studio")]
        ВнизStudio,
        [DefaultLocalizeValueAttribute("Вниз на один элемент")]
        ВнизНаОдинЭлемент,
        [DefaultLocalizeValueAttribute("Вниз по списку")]
        ВнизПоСписку,
        [DefaultLocalizeValueAttribute("Вставить")]
        Вставить,
        [DefaultLocalizeValueAttribute("Вставить из буфера обмена")]
        ВставитьИзБуфераОбмена,
        [DefaultLocalizeValueAttribute("Копировать")]
        Копировать,
        /// <summary>
        /// The capital В in the caption is kept as is. This yields КопироватьВБуферОбмена, the same
        /// shape the lowercase rule would produce.
        /// </summary>
        [DefaultLocalizeValueAttribute("Копировать В буфер обмена")]
        КопироватьВБуферОбмена,
        /// <summary>
        /// The name copies the caption's spelling "Логорифмический" letter for letter.
        /// </summary>
        [DefaultLocalizeValueAttribute("Логорифмический масштаб")]
        ЛогорифмическийМасштаб,
        /// <summary>
        /// This is the last member. A new key appended after it leaves the integer value of every
        /// existing member unchanged, unlike an insertion into one of the sorted runs above.
        /// </summary>
        [DefaultLocalizeValueAttribute("Удалить")]
        Удалить,
    }
}
