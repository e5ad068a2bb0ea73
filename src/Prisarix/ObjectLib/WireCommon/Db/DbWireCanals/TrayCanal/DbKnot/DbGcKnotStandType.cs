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
        CustomRack = 11,
        CustomPost,

        // The post under the bill of materials' name: a stand of posts (POST, as the catalogue and the stand converter set
        // it) takes its boltings by the post's height.
        Post = POST
    }
}
