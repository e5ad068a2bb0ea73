/*
 * Whether a tray stand is one-sided or two-sided; Left, stored as 2, is not listed for choice.
 */
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    [Enum(ScsGcStandType.ONE_SIDE, WireCommonLocalizationDictionary.OneSide, 
        ScsGcStandType.TWO_SIDE, WireCommonLocalizationDictionary.TwoSide)]
    public enum ScsGcStandType
    {
        ONE_SIDE = 0,
        TWO_SIDE = 1,

        // Members the callers name beyond the ones above.
        Left = 2,
    }
}
