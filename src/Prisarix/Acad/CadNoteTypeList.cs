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
    TextWithBorder = 8,
    // The CAE note settings' names for the same layouts: one row above the line, two rows, the leader with
    // three rows, the list from the database, the multiline text and the slope (limit) note; the pipe
    // hangers' view and the single-line view it turns into; the horizontal slope tag; and the names of the
    // layouts that may have an outline.
    Line = UP_LINE_TYPE,
    TwoLine = DBL_TYPE,
    LiderLineTree = FULL_TYPE,
    MList = MLIST_TYPE,
    MText = INLINE_TEXT_TYPE,
    Limit = INCLINE_TYPE,
    HKW_NOTE_VIEW_HANGERS = FULL_TYPE,
    HKW_NOTE_VIEW_SINGLE_LINE = UP_LINE_TYPE,
    HKW_NOTA_VIEW_DVL_HORIZ_TAG = INCLINE_TYPE,
    MtextPart = DBL_TYPE,
    Mleader = FULL_TYPE,
    Mtext = INLINE_TEXT_TYPE,
    MlistType = MLIST_TYPE,
    Number = INCLINE_TYPE
}
