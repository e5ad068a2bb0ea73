namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Kind of an accessory of a tray mounting system; OTHER for any accessory not listed.
    /// </summary>
    public enum DbGcMsAccesoryType
    {
        OTHER,
        PLAIN_JOINT,
        PLAIN_RIGED,
        SWIVEL_H,
        SWIVEL_V,
        PASS_H,
        PASS_V,
        BRANCH_U,
        FOOT_ANGLE
    }
}
