namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    /// <summary>
    /// Fire behaviour class of a cable sheath.
    /// </summary>
    public enum ElWireShellFireEnum
    {
        FIRE_SAFE_BUNCH
    }
}
