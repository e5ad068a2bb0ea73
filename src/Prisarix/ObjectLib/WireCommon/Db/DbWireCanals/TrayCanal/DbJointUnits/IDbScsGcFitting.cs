/*
 * Read-only description of a tray fitting: its fitting type, bend type, vertical bend type and
 * universal vertical bend type.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits
{
    public interface IDbScsGcFitting
    {
        ScsGutterFittingTypeEnum FittingType { get; }
        ScsBendTypeEnum BendType { get; }
        ScsVerticalBendTypeEnum VerticalBendType { get; }
        ScsVerticalUniversalBendTypeEnum VerticalUniversalBendType { get; }
    }
}
