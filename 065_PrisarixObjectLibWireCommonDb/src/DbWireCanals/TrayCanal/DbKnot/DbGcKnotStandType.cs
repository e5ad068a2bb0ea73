namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Kind of the stand a tray knot is mounted on; NO when the knot has none.
    /// </summary>
    public enum DbGcKnotStandType
    {
        NO,
        POST,
        STUD,
        SUPPORT,
        PROFILE,
        PERFOTAPE,
        PLATE_FC,
        Wall,
        Rack,
        RackPost,
        Post,
        CustomRack,
        CustomPost
    }
}
