using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    [Enum(ScsCanalTypeEnum.NONE, PlatformLocalizationDictionary.Отсутствует,
        ScsCanalTypeEnum.CABLE, WireCommonLocalizationDictionary.Короб,
        ScsCanalTypeEnum.GUTTER, WireCommonLocalizationDictionary.Лоток,
        ScsCanalTypeEnum.TUBE, WireCommonLocalizationDictionary.Труба)]
    public enum ScsCanalTypeEnum
    {
        /// <summary>
        /// NONE is 0, so an unset canal type reads as none. These values do not match
        /// ScsCanalTypeFlaggedEnum.
        /// </summary>
        NONE = 0,
        CABLE = 1,
        GUTTER = 2,
        TUBE = 3,

        // Members the callers name beyond the ones above.
        Trough = 4,
        Space = 5,
        NotSet = 6,
        PIPE = 7,
        GAS = 8
    }
}
