using Prisarix.NativeWrappersGenerator;
using Prisarix.Reflection;

namespace Prisarix.Acad.Interop.Enum
{
    /// <summary>
    /// Тип выноски
    /// </summary>
    [Enum(NoteModeType.MND_VIEW, PlatformLocalizationDictionary.NoteModeTypeMndView,
        NoteModeType.MLINE_VIEW, PlatformLocalizationDictionary.NoteModeTypeMlineView,
        NoteModeType.INCLINE_VIEW, PlatformLocalizationDictionary.NoteModeTypeInclineView)]
    [NativeAPI]
    public enum NoteModeType
    {
        /// <summary>
        /// тип выноски MND_VIEW
        /// </summary>
        MND_VIEW = 1, 
        /// <summary>
        /// тип выноски MLINE_VIEW 
        /// </summary>
        MLINE_VIEW, 
        /// <summary>
        /// тип выноски INCLINE_VIEW
        /// </summary>
        INCLINE_VIEW,

        // The callers' names for the same types.
        /// <summary>
        /// The type a new note takes (and a multi-line note without content falls back to): MND_VIEW.
        /// </summary>
        Default = MND_VIEW,
        /// <summary>
        /// The multi-line note: MLINE_VIEW.
        /// </summary>
        MultilineNoteAvailable = MLINE_VIEW,
        NOTE_MND = MND_VIEW,
        NOTE_MLINE = MLINE_VIEW
    }
}
