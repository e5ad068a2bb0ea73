using Prisarix.Reflection;

namespace Prisarix.Acad;

/// <summary>
/// Тип стрелки для линии выноски.
/// </summary>
[Enum(AcadNoteLineArrow.SIMPLE_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_SIMPLE,
        AcadNoteLineArrow.ARROW_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_ARROW,
        AcadNoteLineArrow.CLOSE_ARROW_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_CLOSELARROW,
        AcadNoteLineArrow.HALF_ARROW_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_HALF_ARROW,
        AcadNoteLineArrow.NOTCH_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_NOTCH,
        AcadNoteLineArrow.POINT_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_POINT,
        AcadNoteLineArrow.LEVEL_LINE, PlatformLocalizationDictionary.ACAD_NOTE_LINE_ARROW_TYPE_LEVEL)]
public enum AcadNoteLineArrow
{
    /// <summary>
    /// No leader line; this value is absent from the Enum attribute list.
    /// </summary>
    NO_LINE = -1,

    /// <summary>
    /// Простая линия выноски.
    /// </summary>
    SIMPLE_LINE = 0,

    /// <summary>
    /// Полусрелочка.
    /// </summary>
    HALF_ARROW_LINE = 1,

    /// <summary>
    /// Стрелочка.
    /// </summary>
    ARROW_LINE = 2,

    /// <summary>
    /// Level mark.
    /// </summary>
    LEVEL_LINE = 3,

    /// <summary>
    /// Закрытая стрелочка.
    /// </summary>
    CLOSE_ARROW_LINE = 4,

    /// <summary>
    /// Зарубка.
    /// </summary>
    NOTCH_LINE = 5,  // архитектурная "зарубка"

    /// <summary>
    /// Values are not in the order of the Enum attribute list, so keep numbers and list in step
    /// separately.
    /// </summary>
    POINT_LINE = 6,   // отметка "точка-кружок"

    /// <summary>
    /// Другое имя <see cref="NO_LINE"/>.
    /// </summary>
    No = NO_LINE,

    // The CAE note settings' names: no arrow (a note without a frame) and the closed arrow.
    NoUse = NO_LINE,
    NONE = NO_LINE,
    Closed = CLOSE_ARROW_LINE
}
