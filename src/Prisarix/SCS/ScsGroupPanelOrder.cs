using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Порядок панелей в группе
    /// </summary>
    [Enum(START, ObjectLibScsLocalizationDictionary.BeginsFirstInTheGroup,
        MIDDLE, ObjectLibScsLocalizationDictionary.MiddleInTheGroup,
        END, ObjectLibScsLocalizationDictionary.EndsFirstInTheGroup)]
    public enum ScsGroupPanelOrder
    {
        /// <summary>
        /// Первая в группе
        /// </summary>
        START,
        /// <summary>
        /// Остальные в группе
        /// </summary>
        MIDDLE,
        /// <summary>
        /// Последняя в группе, но если в группе операторские панели, то последняя из них
        /// </summary>
        END,

        // Members the callers name beyond the ones above.
        Bottom2Up,
        LetterNumber,
        NumberLetter,
        NumberTLetter,
    }
}
