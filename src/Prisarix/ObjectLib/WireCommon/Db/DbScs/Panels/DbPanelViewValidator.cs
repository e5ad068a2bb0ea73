/*
 * Validation here only resets a panel's BlockName and BackBlockName to empty strings; nothing is
 * checked or reported.
 */
using Prisarix.Kit;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    [Utils.Component]
    public sealed class DbPanelViewValidator : IDbPanelViewValidator
    {
        public void Validate(IDbScsPanel dbScsPanel)
        {
            dbScsPanel.BlockName     = "";
            dbScsPanel.BackBlockName = "";
        }
    }
}
