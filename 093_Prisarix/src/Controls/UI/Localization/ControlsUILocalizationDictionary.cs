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
        [DefaultLocalizeValueAttribute("Переместить элемент вверх")]
        ПереместитьЭлементВверх,

        [DefaultLocalizeValueAttribute("Переместить элемент вниз")]
        ПереместитьЭлементВниз,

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

        [DefaultLocalizeValueAttribute("Для перехода нажмите CTRL и щелкните ссылку")]
        ДляПереходаНажмитеCTRLИЩелкнитеСсылку,

        [DefaultLocalizeValueAttribute("Вывести в файл")]
        ВывестиВФайл,

        [DefaultLocalizeValueAttribute("Обзор")]
        Обзор,

        [DefaultLocalizeValueAttribute("Свойства графика")]
        СвойстваГрафика,

        [DefaultLocalizeValueAttribute("Ось абсцисс (X)")]
        ОсьАбсцисс_X_,

        [DefaultLocalizeValueAttribute("Свойства осей")]
        СвойстваОсей,

        [DefaultLocalizeValueAttribute("Ось ординат (Y)")]
        ОсьОрдинат_Y_,

        [DefaultLocalizeValueAttribute("Размер подписей осей")]
        РазмерПодписейОсей,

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
        УдалитьТочку
    }
}
