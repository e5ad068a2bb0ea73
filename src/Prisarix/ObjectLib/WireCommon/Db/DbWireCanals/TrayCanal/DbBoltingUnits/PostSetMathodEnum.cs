/*
 * Whether posts are set automatically or by hand; only AUTO and MANUAL are listed for choice.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    [Enum(PostSetMathodEnum.AUTO, WireCommonLocalizationDictionary.Auto, PostSetMathodEnum.MANUAL, WireCommonLocalizationDictionary.Manual)]
    public enum PostSetMathodEnum
    {
        AUTO = 0,
        MANUAL = 1,

        // Members the callers name beyond the ones above.
        ExtraGutter = 2,
        /// <summary>
        /// ExtraGutter (2) and MainGutter (3) continue the numbering but are not listed.
        /// </summary>
        MainGutter = 3,
    }
}
