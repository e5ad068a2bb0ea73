namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    /// <summary>
    /// Kind of a utility unit of a cabinet (shell); OTHER for any unit not listed.
    /// </summary>
    public enum ScsShellUtilityTypeEnum
    {
        OTHER,
        DIN_RAIL,
        TS_HAT_RAIL,
        SHELL_DOOR,
        PANEL,
        LOCK,
        HEAD,
        SHELF,
        FAN_BLOCK,
        FOUNDATION,
        CABLE_DUCT,
        Rail,
        Duct
    }
}
