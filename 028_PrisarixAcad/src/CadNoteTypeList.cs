using Prisarix.Reflection;

namespace Prisarix.Acad;

/// <summary>
/// Тип выноски.
/// </summary>
[Enum(CadNoteTypeList.UP_LINE_TYPE, PlatformLocalizationDictionary.CAD_NOTE_INSERT_TYPE_UP_LINE,
        CadNoteTypeList.DBL_TYPE, PlatformLocalizationDictionary.CAD_NOTE_INSERT_TYPE_DBL,
        CadNoteTypeList.FULL_TYPE, PlatformLocalizationDictionary.CAD_NOTE_INSERT_TYPE_FULL,
        CadNoteTypeList.MLIST_TYPE, PlatformLocalizationDictionary.CAD_NOTE_INSERT_TYPE_MLIST,
        CadNoteTypeList.INCLINE_TYPE, PlatformLocalizationDictionary.CAD_NOTE_INSERT_TYPE_INCLINE,
        CadNoteTypeList.INLINE_TEXT_TYPE, PlatformLocalizationDictionary.CAD_NOTE_INSERT_TYPE_INLINE_TEXT)]
public enum CadNoteTypeList
{
    /// <summary>
    /// Линия вверху, строка текста горизонтально.
    /// </summary>
    UP_LINE_TYPE = 1,

    /// <summary>
    /// Линия подчеркнута, текст сох горизонтально.
    /// </summary>
    DBL_TYPE = 2,

    /// <summary>
    /// Линия знизу, строки текста.
    /// </summary>
    FULL_TYPE = 3,

    /// <summary>
    /// Многострочный текст.
    /// </summary>
    MLIST_TYPE = 4,

    /// <summary>
    /// Линия подчеркнута, текст уходит вверх под углом.
    /// </summary>
    INCLINE_TYPE = 5,

    /// <summary>
    /// Линия подчеркнута, текст уходит вверх за линией.
    /// </summary>
    INLINE_TEXT_TYPE = 6,

    /// <summary>
    /// Текст без рамки.
    /// </summary>
    TextNoBorder = 7,

    /// <summary>
    /// Текст в рамке.
    /// </summary>
    TextWithBorder = 8
}
