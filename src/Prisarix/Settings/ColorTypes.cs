using Prisarix.Reflection;

namespace Prisarix.Settings
{
    /// <summary>
    /// The colours of the settings colour table; each member is a record keyed by its name and
    /// titled by its <see cref="EnumValueAttribute"/>.
    /// </summary>
    [Enum]
    public enum ColorTypes
    {
        [EnumValue("Основной")] MAIN,
        [EnumValue("Дружественный")] FRIEND,
        [EnumValue("Красный")] RED,
        [EnumValue("Зелёный")] GREEN,
        [EnumValue("Основной зелёный")] MainGreen,
        [EnumValue("Основной оранжевый")] MainOrange,
        [EnumValue("Электротехнические объекты")] ET,
        [EnumValue("Объекты контуров")] ContourObjects,
        [EnumValue("Подсветка")] HighlightColor,
        [EnumValue("Подсвеченные объекты")] HighlightedObjects,
        [EnumValue("Ошибочные объекты")] Incorrectly,
        [EnumValue("Результат")] Result,
        [EnumValue("Рабочий")] Working,
        [EnumValue("Выбранная труба (фоновый поток)")] SelectedPipeFromBackgroundThread,
        [EnumValue("Выбранная труба: выбранная точка")] SelectedPipeSelectedPoint,
        [EnumValue("Выбранная труба: невыбранная точка")] SelectedPipeUnselectedPoint,
        [EnumValue("Основные объекты подсветки")] MAIN_OBJS,
        [EnumValue("Дружественные объекты подсветки")] FRIEND_OBJS,
        [EnumValue("Ошибочные объекты подсветки")] RED_ERR_OBJS,
        [EnumValue("Зелёные объекты подсветки")] GREEN_OBJS,
        [EnumValue("Подсветка объектов модели здания")] ET_MODEL_HL_OBJECTS,
    }
}
