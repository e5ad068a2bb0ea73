namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Angle range of a vertical tray bend; OTHER for any bend not listed.
    /// </summary>
    public enum ScsVerticalBendTypeEnum
    {
        OTHER,
        ANGLE_90,
        ANGLE_45,
        ANGLE_0_90
    }
}
