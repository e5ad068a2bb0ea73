/*
 * Defines three table alignments, each tied to a localized label by the attribute, plus two alias
 * names for existing members.
 */
using Prisarix.Kit.Localization;
using Prisarix.Reflection;

namespace Prisarix.Studio
{
    /// <summary>
    /// Only the three base members are paired with labels here; the aliases share their numeric
    /// values.
    /// </summary>
    [EnumAttribute(AcadTableAligment.CENTER_ALIGMENT, KitLocalizationDictionary.ПОЦЕНТРУ
                 , AcadTableAligment.LEFT_ALIGMENT, KitLocalizationDictionary.ПОЛЕВОМУКРАЮ
                 , AcadTableAligment.RIGHT_ALIGMENT, KitLocalizationDictionary.ПОПРАВОМУКРАЮ)]
    public enum AcadTableAligment
    {
        CENTER_ALIGMENT,
        LEFT_ALIGMENT,
        RIGHT_ALIGMENT,

        // The callers' names for the same alignments.
        ByCenter = CENTER_ALIGMENT,
        /// <summary>
        /// Aliases take their target's value, so ByCenter is 0 and ByLeftSide is 1, the same as
        /// LEFT_ALIGMENT; RIGHT_ALIGMENT, at 2, has no alias.
        /// </summary>
        ByLeftSide = LEFT_ALIGMENT
    }
}
