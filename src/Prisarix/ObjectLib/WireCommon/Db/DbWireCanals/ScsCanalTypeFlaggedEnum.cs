/*
 * Bit flags for how cable runs: in a gutter, a box or a tube, or with no canal. Values combine;
 * for example, GUTTER with TUBE gives 5.
 */
using System;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    [Enum(ScsCanalTypeFlaggedEnum.GUTTER, WireCommonLocalizationDictionary.ВЛотке,
        ScsCanalTypeFlaggedEnum.CABLE, WireCommonLocalizationDictionary.ВКоробе,
        ScsCanalTypeFlaggedEnum.TUBE, WireCommonLocalizationDictionary.ВТрубе,
        ScsCanalTypeFlaggedEnum.NONE, WireCommonLocalizationDictionary.БезКНС)]
    [Flags]
    public enum ScsCanalTypeFlaggedEnum
    {
        GUTTER = 0x1,
        CABLE = 0x2,
        TUBE = 0x4,
        /// <summary>
        /// NONE has its own bit, 8, rather than zero, so it can combine with the other flags.
        /// </summary>
        NONE = 0x8,

        // Members the callers name beyond the ones above.
        UnderFloor = 16
    }
}
