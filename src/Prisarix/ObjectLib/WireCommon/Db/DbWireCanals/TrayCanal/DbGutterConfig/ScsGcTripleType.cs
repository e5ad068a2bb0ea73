namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Values of <see cref="DbGcTriple.TripleType"/> (stored as an int): 0 is the U tee, the one
    /// with a tray width change; any other value counts as the Y tee.
    /// </summary>
    public static class ScsGcTripleType
    {
        public const int TRIPLE_U = 0;
        public const int TRIPLE_Y = 1;
    }

    /// <summary>
    /// The same tee values named by view, as the old-configuration converter uses them: the top
    /// view is the U tee and the side view the Y tee.
    /// </summary>
    public static class TripleType
    {
        public const int TOP_VIEW = ScsGcTripleType.TRIPLE_U;
        public const int SIDE_VIEW = ScsGcTripleType.TRIPLE_Y;
    }
}
