/*
 * Returns lists of the front and back view names for a given file name.
 */
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public interface IShellPanelViewManager
    {
        List<string> GetFrontViews(string fileName);
        List<string> GetBackViews(string fileName);
    }
}
