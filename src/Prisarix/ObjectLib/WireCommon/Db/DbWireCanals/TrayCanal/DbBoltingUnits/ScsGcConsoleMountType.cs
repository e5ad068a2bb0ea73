/*
 * Mount types for tray consoles, stored as 0 to 4 and listed with labels: post, wall, universal,
 * C-bracket and L-bracket.
 */
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    [Enum(ScsGcConsoleMountType.POST, WireCommonLocalizationDictionary.PostMountType,
        ScsGcConsoleMountType.WALL, WireCommonLocalizationDictionary.WallMountType,
        ScsGcConsoleMountType.UNIVERSAL, WireCommonLocalizationDictionary.UniversalMountType,
        ScsGcConsoleMountType.CELL, WireCommonLocalizationDictionary.CBracket,
        ScsGcConsoleMountType.L_WALL, WireCommonLocalizationDictionary.LBracket)]
    public enum ScsGcConsoleMountType
    {
        POST = 0,
        WALL = 1,
        UNIVERSAL = 2,
        /// <summary>
        /// CELL uses the C-bracket label and L_WALL uses the L-bracket label.
        /// </summary>
        CELL = 3,
        L_WALL = 4,

        // Members the callers name beyond the ones above.
        FLOOR = 5,
        /// <summary>
        /// FLOOR (5) and T_EDGE (6) are left out of the list, so they are not offered for choice.
        /// </summary>
        T_EDGE = 6,
    }
}
