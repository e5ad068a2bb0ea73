/*
 * Maps the three angle kinds onto the matching angle values of the fitting type enum, so an angle
 * can be turned into a fitting type.
 */
using System;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;

public static class ScsAngleTypeExtensions
{
    public static ScsCableFittingTypeEnum GetFittingType(this ScsAngleType angleType)
    {
        switch (angleType)
        {
            case ScsAngleType.INSIDE:
            {
                return ScsCableFittingTypeEnum.INSIDE_ANGLE;
            }
            case ScsAngleType.OUTSIDE:
            {
                return ScsCableFittingTypeEnum.OUTSIDE_ANGLE;
            }
            case ScsAngleType.PLAIN:
            {
                return ScsCableFittingTypeEnum.PLAIN_ANGLE;
            }
            default:
            {
                // Any other value, including one cast from an unlisted number, throws instead of
                // returning a default type.
                throw new ArgumentOutOfRangeException(nameof(angleType));
            }
        }
    }
}
