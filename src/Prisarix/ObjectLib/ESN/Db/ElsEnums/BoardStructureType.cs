using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы конструктива
    /// </summary>
    [EnumAttribute(BoardStructureType.GANGED, ElsLocalizationDictionary.Комплектный,
        BoardStructureType.NOT_GANGED, ElsLocalizationDictionary.Некомплектный)]
    public enum BoardStructureType
    {
        /// <summary>
        /// Комплектный
        /// </summary>
        GANGED,

        /// <summary>
        /// Некомплектный
        /// </summary>
        NOT_GANGED,

        // Members the callers name beyond the ones above.
        OneDbPerElBoard,
        SINGLE_LINE_DIAGRAM,
        DBusBoard
    }
}
