/*
 * Exposes the read-only select type and accessory type of a tray accessory unit.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories
{
    public interface IDbScsGcAccessoryUnit
    {
        DbGcMsAcceesorySelectType AccessorySelectType { get; }
        DbGcMsAccesoryType AccessoryType { get; }
    }
}
