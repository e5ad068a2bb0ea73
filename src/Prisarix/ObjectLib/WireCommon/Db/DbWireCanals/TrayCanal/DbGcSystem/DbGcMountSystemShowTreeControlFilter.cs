/*
 * Registers the standard tree filter for DbGcMountSystem by passing that type to the base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;

[ShowControlFilter]
public sealed class DbGcMountSystemShowTreeControlFilter : ShowTreeControlFilter
{
    public DbGcMountSystemShowTreeControlFilter() : base(typeof(DbGcMountSystem))
    {
    }
}
