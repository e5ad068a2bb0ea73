/*
 * Supplies the base view converter with a panel's back views, looked up by the panel's
 * BackBlockFileName.
 */
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public sealed class BackViewValuesConverter : ViewValuesConverter
    {
        protected override List<string> GetViews(IDbScsPanel objects)
        {
            return DbScsPanel.ShellPanelViewManager.GetBackViews(objects.BackBlockFileName);
        }
    }
}
