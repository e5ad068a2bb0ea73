namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    /// <summary>
    /// Kind of a tray bolting (mounting) unit; OTHER for any unit not listed.
    /// </summary>
    public enum ScsGutterBoltingTypeEnum
    {
        OTHER,
        CONSOLE,
        PROFILE,
        POST,
        CROSSBAR,
        CRAMP,
        STUD,
        SUPPORT,
        CRONSH,
        HUNGER,
        CONNECTOR,
        BOULT
    }
}
