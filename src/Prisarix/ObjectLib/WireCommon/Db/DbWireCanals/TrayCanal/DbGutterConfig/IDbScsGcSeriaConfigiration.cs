/*
 * Gets or sets whether a tray seria's configuration shows visible fittings.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    public interface IDbScsGcSeriaConfigiration
    {
        bool IsShowVisibleFittings { get; set; }
    }
}
