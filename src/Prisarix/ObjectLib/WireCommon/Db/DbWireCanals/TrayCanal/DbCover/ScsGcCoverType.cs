namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover
{
    /// <summary>
    /// The tray element a cover is made for; NONE when the cover is not tied to one.
    /// </summary>
    public enum ScsGcCoverType
    {
        NONE,
        STRIGHT,
        BEND,
        VERTICAL_BEND_INNER,
        VERTICAL_BEND_OUTER,
        TRIPLE,
        CROSS,
        HORIZONTAL_PASSAGE,
        VERTICAL_PASSAGE
    }
}
