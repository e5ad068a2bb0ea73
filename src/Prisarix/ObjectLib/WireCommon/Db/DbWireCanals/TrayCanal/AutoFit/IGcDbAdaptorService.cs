/*
 * Links a tray mount system to the database tray data, and returns a gutter bolting for a given
 * gutter, seria and knot level type.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.AutoFit
{
    public interface IGcDbAdaptorService
    {
        void LinkToDbGc(DbGcMountSystem mountSystem);
        DbScsGutterBolting LinkShelf(DbGcSystemGutter gutter, string seria, DbGcKnotLevelType type);
    }
}
