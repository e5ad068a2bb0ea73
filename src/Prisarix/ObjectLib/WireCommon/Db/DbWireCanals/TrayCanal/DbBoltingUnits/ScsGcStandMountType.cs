/*
 * Mount types for tray stands, stored as 0 to 3. The list shows them in the order cell, wall,
 * floor, universal, so FLOOR (3) is displayed before UNIVERSAL (2).
 */
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    [Enum(ScsGcStandMountType.CELL, WireCommonLocalizationDictionary.CellMountType,
        ScsGcStandMountType.WALL, WireCommonLocalizationDictionary.WallMountType,
        ScsGcStandMountType.FLOOR, WireCommonLocalizationDictionary.FloorMountType,
        ScsGcStandMountType.UNIVERSAL, WireCommonLocalizationDictionary.UniversalMountType)]
    public enum ScsGcStandMountType
    {
        CELL = 0,
        WALL = 1,
        UNIVERSAL = 2,
        FLOOR = 3,
    }
}
