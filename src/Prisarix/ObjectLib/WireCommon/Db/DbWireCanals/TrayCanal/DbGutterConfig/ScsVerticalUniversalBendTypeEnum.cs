/*
 * Angle of a universal vertical tray bend: either plus or minus 90 degrees, stored as 0, or
 * another angle, stored as 1.
 */
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    [Enum(ScsVerticalUniversalBendTypeEnum.ANGLE_90, "+/-90",
        ScsVerticalUniversalBendTypeEnum.OTHER, WireCommonLocalizationDictionary.___Другой)]
    public enum ScsVerticalUniversalBendTypeEnum
    {
        ANGLE_90 = 0,
        OTHER  = 1
    }
}
