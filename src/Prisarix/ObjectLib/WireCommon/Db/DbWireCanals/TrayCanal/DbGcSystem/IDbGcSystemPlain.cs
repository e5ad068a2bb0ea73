/*
 * A tray-system kit item that reports whether it uses auto selection.
 */
using Prisarix.Data.Database_kits;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem
{
    public interface IDbGcSystemPlain : IDbKitItem
    {
        bool IsAutoSelection { get; }
    }
}
