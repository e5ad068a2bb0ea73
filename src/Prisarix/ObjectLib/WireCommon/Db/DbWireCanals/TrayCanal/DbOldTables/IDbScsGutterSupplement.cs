using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables
{
    /// <summary>
    /// A tray supplement of the old tables as the property filters see it: whether it is a cover or
    /// a partition (through ICanalSupplementProvider), and for a cover the tray element it is made for
    /// (through ICoverTypeProvider).
    /// </summary>
    public interface IDbScsGutterSupplement : ICanalSupplementProvider, ICoverTypeProvider
    {
    }
}
