namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Values of <see cref="DbGcCross.CrossType"/> (stored as an int): 0 is the U cross, the one
    /// with a tray width change; any other value counts as the Y cross.
    /// </summary>
    public static class ScsGcCrossType
    {
        public const int CROSSE_U = 0;
        public const int CROSSE_Y = 1;
    }

    /// <summary>
    /// The same cross values named by view, as the old-configuration converter uses them: the
    /// top view is the U cross and the side view the Y cross.
    /// </summary>
    public static class CrossType
    {
        public const int TOP_VIEW = ScsGcCrossType.CROSSE_U;
        public const int SIDE_VIEW = ScsGcCrossType.CROSSE_Y;
    }
}
