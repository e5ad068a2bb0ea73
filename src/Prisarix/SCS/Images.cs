namespace Prisarix.SCS
{
    /// <summary>
    /// Member names are lower-case. Renaming one changes the text its ToString() returns.
    /// </summary>
    public enum Images
    {
        scsimportdata,
        scsaddwp,
        scsautotrace,
        scsmarkmng,
        wsprj,
        wsprj16,
        scsdb,

        // Images the SCS objects and option pages name beyond the ones above.
        hgw_commands_current,
        design_db_dbvalue,
        utp_panel_16,
        StoragePoint,
        ScsPortObject,
        SCS_PORT_JACK_OK,
        PortConnect,
        DeviceRack,
    }
}
