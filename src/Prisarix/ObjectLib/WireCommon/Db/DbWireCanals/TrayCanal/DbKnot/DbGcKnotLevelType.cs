namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Kind of the level element of a tray knot (what carries the tray on one level); NO when the level has none.
    /// </summary>
    public enum DbGcKnotLevelType
    {
        NO,
        CONSOLE,
        PROFILE,
        CROSSBAR,
        CRAMP,
        C_BRACKET,
        L_BRACKET,
        CRONSH,
        GIRDER_BEAM_HANGING,
        GIRDER_BEAM_STANDING
    }
}
