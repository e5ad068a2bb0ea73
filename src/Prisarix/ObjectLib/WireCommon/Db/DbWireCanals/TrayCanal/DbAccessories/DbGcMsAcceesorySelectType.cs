namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories
{
    /// <summary>
    /// Which sizes pick an accessory of a tray mounting system: H height, W width, DEL a divider, PASS a passage; NO when it is not picked by size.
    /// </summary>
    public enum DbGcMsAcceesorySelectType
    {
        NO,
        SEL_H,
        SEL_W,
        SEL_H_W,
        SEL_DELW,
        SEL_DEL_H,
        SEL_DELH_W,
        SEL_DELW_H,
        SEL_H_DEL_W,
        SEL_PASS_W_DEL,
        SEL_DELPASS,
        SEL_W_BLIND_END
    }
}
