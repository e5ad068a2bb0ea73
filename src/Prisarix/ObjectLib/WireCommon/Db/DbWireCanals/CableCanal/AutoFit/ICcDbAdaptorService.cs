/*
 * Links a cable-canal mount system to the database cable-canal data.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit
{
    public interface ICcDbAdaptorService
    {
        void LinkToDbCc(DbCcMountSystem mountSystem);
    }
}
