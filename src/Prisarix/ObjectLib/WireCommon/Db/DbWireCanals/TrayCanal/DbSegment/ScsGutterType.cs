namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment
{
    /// <summary>
    /// Construction of a cable tray segment; UNKNOWN when it is not given.
    /// </summary>
    public enum ScsGutterType
    {
        UNKNOWN,
        PERFO,
        NOT_PERFO,
        WIRED,
        LADDER
    }
}
