/*
 * Holds a single member, DefaultUgoFile, whose value is zero.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public enum PanelConstants
    {
        DefaultUgoFile
    }
}
