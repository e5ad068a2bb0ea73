/*
 * Angle kinds for cable-canal joints; only INSIDE, OUTSIDE and PLAIN are listed with labels, and
 * Flat, Inside and Outside are aliases of those three.
 */
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits
{
    [Enum(ScsAngleType.INSIDE, WireCommonLocalizationDictionary.Внутренний,
        ScsAngleType.OUTSIDE, WireCommonLocalizationDictionary.Внешний,
        ScsAngleType.PLAIN, WireCommonLocalizationDictionary.Плоский)]
    public enum ScsAngleType
    {
        INSIDE = 0,
        OUTSIDE = 1,
        PLAIN = 2,

        // Members the callers name beyond the ones above.
        Flat = PLAIN,
        Inside = INSIDE,
        /// <summary>
        /// Left, Right, Straight and Vertical take the values 5 to 8, skipping 3 and 4, and are not
        /// listed for choice.
        /// </summary>
        Left = 5,
        Outside = OUTSIDE,
        Right = 6,
        Straight = 7,
        Vertical = 8,
    }
}
