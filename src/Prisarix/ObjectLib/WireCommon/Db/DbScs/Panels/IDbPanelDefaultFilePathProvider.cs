/*
 * Supplies a default directory path for panel files.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public interface IDbPanelDefaultFilePathProvider
    {
        string GetDirectory();
    }
}
