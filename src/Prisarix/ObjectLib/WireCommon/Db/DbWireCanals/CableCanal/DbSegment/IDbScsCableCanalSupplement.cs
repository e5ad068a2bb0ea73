/*
 * Gets or sets a cable canal's supplement kind, which is an enum from the old tray-canal tables.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment
{
    public interface IDbScsCableCanalSupplement
    {
        ScsCanalSupplementEnum CanalSupplement { get; set; }
    }
}
