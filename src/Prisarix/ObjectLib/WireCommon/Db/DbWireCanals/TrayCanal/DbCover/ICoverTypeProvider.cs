/*
 * Gets or sets the cover type of a tray item.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover
{
    public interface ICoverTypeProvider
    {
        ScsGcCoverType CoverType { get; set; }
    }
}
