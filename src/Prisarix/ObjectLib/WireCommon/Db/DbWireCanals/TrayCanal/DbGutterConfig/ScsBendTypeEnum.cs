namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Angle or form of a horizontal tray bend; OTHER for any bend not listed.
    /// </summary>
    public enum ScsBendTypeEnum
    {
        OTHER,
        DIRECT,
        ANGLE,
        ANGLE_45,
        OPTIONAL,
        OPTIONAL_0_45,
        A90,
        A60_N,
        A45,
        A30,
        IN,
        OUT,
        IN45,
        OUT45
    }
}
