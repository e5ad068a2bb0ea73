namespace Prisarix.ObjectLib.SCS.Db.DbPorts
{
    /// <summary>
    /// Kind of a UTP socket unit; OTHER for any unit not listed.
    /// </summary>
    public enum ScsUtpSocketTypeEnum
    {
        OTHER,
        MODUL,
        SUPPORT,
        PRE_ASSEMBLED_WORK_PLACE,
        FRAME,
        ADAPTER,
        SUB_SOCKET,
        Module,
        Preassembled
    }
}
